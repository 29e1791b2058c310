/*
 * Prepares a print run, and the caller reads the resulting ticket and flags once the dialog
 * closes. The user picks a printer, manual or automatic duplex, which page sides to print and
 * whether backsides are reversed. The selected printer lives in the shared CPrintModel. Each
 * change of printer resets the duplex choices, takes the printer's default ticket and loads that
 * printer's adjustment. Save only writes the duplex mode into the ticket and sets m_bPrint. The
 * advanced command sets m_bPrintAdvanced before running the normal OK path.
 */
using IxtaVia.Helpers;
using IxtaVia.Models.Print;
using IxtaVia.Resources;
using IxtaVia.ViewModels.Print;
using IxtaVia.Views.UserControls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Printing;
using System.Windows;
using System.Windows.Controls;

namespace IxtaVia.ViewModels.Dialogs
{
    public class PrintDialogViewModel : CViewModelDialogBase
    {
        #region Member

        private readonly CPrintModel m_oPrintModel;

        /// <summary>
        /// Set once by the caller; backside reversing is offered only when this is true.
        /// </summary>
        private bool m_bMultiplePages;

        #endregion Member

        #region Properties

        #region Inherited

        public override string m_strTitle
        {
            get
            {
                return ControlText.IDS_TITLE_DIALOG_PRINT;
            }
        }

        #endregion Inherited

        #region Printers

        /// <summary>
        /// Gets the available printers as collection.
        /// </summary>
        public ReadOnlyObservableCollection<PrintQueue> m_oPrinterCollection
        {
            get
            {
                return m_oPrintModel.m_oPrintQueueCollection;
            }
        }

        /// <summary>
        /// Gets or sets the selected printer.
        /// </summary>
        public PrintQueue m_oPrinter
        {
            get
            {
                return m_oPrintModel.m_oPrintQueueSelected;
            }
            set
            {
                try
                {
                    // Writes directly into the model's selection field; exceptions from the reload
                    // are ignored.
                    if (PropertySet(ref m_oPrintModel.m_oPrintQueueSelected, value))
                    {
                        OnPrinterChanged();
                    }
                }
                catch (Exception) { }
            }
        }

        #endregion Printers

        #region Print Ticket

        /// <summary>
        /// Gets or sets the print ticket.
        /// </summary>
        public PrintTicket m_oPrintTicket
        {
            get
            {
                return m_oPrintTicketStore;
            }
            set
            {
                PropertySet(ref m_oPrintTicketStore, value);
            }
        }
        private PrintTicket m_oPrintTicketStore;

        #region Duplex manual

        /// <summary>
        /// Keyed by the manual-duplex flag so a selector can bind its selected key straight to
        /// m_bDuplexManualSelected.
        /// </summary>
        public Dictionary<bool, string> m_oDuplexValues { get; private set; }

        public bool m_bDuplexManualSelected
        {
            get
            {
                return m_bDuplexManualSelectedStore;
            }
            set
            {
                try
                {
                    // The enabled state of the reverse option is refreshed on every change.
                    // Switching to automatic duplex forces Both, so a front-only or back-only
                    // choice never remains with automatic duplex.
                    if (PropertySet(ref m_bDuplexManualSelectedStore, value))
                    {
                        PropertyChangedRaise("m_bBacksideReverseEnabled");
                        if (!m_bDuplexManualSelected)
                        {
                            m_oPageSidesSelected = ePageSides.Both;
                        }
                    }
                }
                catch (Exception) { }
            }
        }
        private bool m_bDuplexManualSelectedStore;

        public bool m_bBacksideReverse
        {
            get
            {
                return m_bBacksideReverseStore;
            }
            set
            {
                PropertySet(ref m_bBacksideReverseStore, value);
            }
        }
        private bool m_bBacksideReverseStore;

        public bool m_bBacksideReverseEnabled
        {
            get
            {

                // Example: a multi-page print with manual duplex enables the option; a single page
                // or automatic duplex disables it.
                return m_bMultiplePages && m_bDuplexManualSelected;
            }
        }

        public ObservableCollection<KeyValuePair<ePageSides, string>> m_oPageSides { get; private set; }

        public ePageSides m_oPageSidesSelected
        {
            get
            {
                return m_oPageSidesSelectedStore;
            }
            set
            {
                PropertySet(ref m_oPageSidesSelectedStore, value);
            }
        }
        private ePageSides m_oPageSidesSelectedStore;

        #endregion Duplex manual
        #endregion Print Ticket
        #region Settings

        /// <summary>
        /// Gets or sets a bool value, whether the print should be continued or not.
        /// </summary>
        public bool m_bPrint { get; private set; }

        /// <summary>
        /// Gets or sets a bool value, whether advanced printing has been choosen.
        /// </summary>
        public bool m_bPrintAdvanced { get; private set; }

        #endregion

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public PrintDialogViewModel(CPrintModel oPrintModel, bool bMultiplePages)
        {
            // The model and flags are stored before Initialize, and OnPrinterChanged runs last,
            // after the page-side list and selection exist. If no printer is selected, reading its
            // default ticket throws, the exception is caught here and m_oPrintTicket stays null.
            try
            {
                m_oPrintModel = oPrintModel;
                m_bMultiplePages = bMultiplePages;

                m_bPrint = false;
                m_bPrintAdvanced = false;
                base.Initialize();

                // Command
                PrintAdvancedCommand = new CDelegateCommand(PrintAdvancedCommandExecute);

                // Duplex values
                m_oDuplexValues = new Dictionary<bool, string>();
                m_oDuplexValues.Add(true, ControlText.IDS_COMBO_PRINT_DUPLEX_MANUAL);
                m_oDuplexValues.Add(false, ControlText.IDS_COMBO_PRINT_DUPLEX_AUTO);

                // Page sides values
                ControlValuesHelper oControlValuesHelper = new ControlValuesHelper();
                m_oPageSides = new ObservableCollection<KeyValuePair<ePageSides, string>>();
                // Configured integer keys are cast to ePageSides, so they must be 0, 1 or 2 to
                // name a member.
                foreach (KeyValuePair<int, string> oItem in oControlValuesHelper.NodeItemsIntValueGet("PrintPageSides", false))
                {
                    m_oPageSides.Add(new KeyValuePair<ePageSides, string>((ePageSides)oItem.Key, oItem.Value));
                }
                m_oPageSidesSelected = ePageSides.Both;

                OnPrinterChanged();
            }
            catch (Exception) { }
        }

        #endregion Constructor

        #region Methods

        #region Inherited

        #region Private

        /// <summary>
        /// Each new printer resets to manual duplex with no reversal. Any edited ticket is replaced
        /// with the new printer's default before its adjustment is loaded.
        /// </summary>
        private void OnPrinterChanged()
        {
            // Reset
            m_bBacksideReverse = false;
            m_bDuplexManualSelected = true;

            m_oPrintTicket = m_oPrintModel.m_oPrintQueueSelected.DefaultPrintTicket;
            m_oPrintModel.PrinterAdjustmentLoad();
        }

        #endregion Private

        #region Public

        public override bool Save()
        {
            // Manual duplex requests one-sided output; automatic duplex requests two-sided
            // printing flipped on the short edge. Save never returns false.
            m_oPrintTicket.Duplexing = (m_bDuplexManualSelected ? Duplexing.OneSided : Duplexing.TwoSidedShortEdge);

            m_bPrint = true;
            return m_bPrint;
        }

        #endregion Public

        #endregion Inherited

        #region Commands

        public IDelegateCommand PrintAdvancedCommand { get; protected set; }
        private void PrintAdvancedCommandExecute(object oParam)
        {
            // m_bPrintAdvanced is set before OK runs, so it is already true when the normal
            // confirmation completes. Nothing changes when OK cannot execute.
            if (OKCommand.CanExecute(oParam))
            {
                m_bPrintAdvanced = true;
                OKCommand.Execute(oParam);
            }
        }

        #endregion Commands
        #endregion Methods

        #region Enum
        /// <summary>
        /// Values match the integer keys of the PrintPageSides configuration list that the
        /// constructor casts.
        /// </summary>
        public enum ePageSides
        {
            Both = 0,
            Front = 1,
            Back = 2
        }
        #endregion Enum
    }
}
