/*
 * Lets the user pick a printer, enter extra X/Y print offsets in millimetres, store them as that
 * printer's adjustment and print a calibration sheet with them. The printer list, the selection
 * and the stored offsets all live in the CPrintModel. Each printer change reloads the adjustment
 * and refreshes the status and type texts. The two offset properties hold only the pending
 * correction: Save adds it to the model's offsets, clears it and persists. The print command runs
 * Save first, so the sheet uses the offsets that were just added.
 */
using IxtaVia.Helpers;
using IxtaVia.Models.Print;
using IxtaVia.Resources;
using IxtaVia.ViewModels.Print;
using IxtaVia.Views.UserControls;
using System;
using System.Collections.ObjectModel;
using System.Printing;
using System.Windows;
using System.Windows.Controls;

namespace IxtaVia.ViewModels.Dialogs
{
    internal class CCalibrationDialogViewModel : CViewModelDialogBase
    {
        #region Member

        /// <summary>
        /// Model holding the printer selection and its adjustment values.
        /// </summary>
        private readonly CPrintModel m_oPrintModel;

        #endregion

        #region Properties

        #region Inherited

        public override string m_strTitle
        {
            get
            {
                return ControlText.IDS_TITLE_DIALOG_CALIBRATION;
            }
        }

        #endregion Inherited

        #region Offset

        public double m_dOffsetXmm
        {
            get { return m_dOffsetXMMStore; }
            set { PropertySet(ref m_dOffsetXMMStore, value); }
        }
        private double m_dOffsetXMMStore;

        /// <summary>
        /// The Y value is stored negated: entering 2 keeps -2 in the store, and the getter flips it
        /// back to show 2. Save adds the stored -2 to the model's Y offset, and m_strCalibrated
        /// negates the model value again for display.
        /// </summary>
        public double m_dOffsetYmm
        {
            get { return -m_dOffsetYMMStore; }
            set { PropertySet(ref m_dOffsetYMMStore, -value); }
        }
        private double m_dOffsetYMMStore;

        #endregion Offset

        /// <summary>
        /// Gets the status of the calibration.
        /// </summary>
        public string m_strCalibrated
        {
            get
            {
                try
                {
                    // Either offset being nonzero counts as calibrated: model offsets X = 1.5 and
                    // Y = -2 format the label with 1.5 and 2. Any exception falls through to the
                    // not-calibrated text.
                    if (m_oPrintModel.m_dOffsetXmm != 0 || m_oPrintModel.m_dOffsetYmm != 0)
                    {
                        return string.Format(ControlText.IDS_LABEL_CALIBRATION_CALIBRATED, m_oPrintModel.m_dOffsetXmm, -m_oPrintModel.m_dOffsetYmm);
                    }
                }
                catch (Exception) { }
                return ControlText.IDS_LABEL_CALIBRATION_NOT_CALIBRATED;
            }
        }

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
            get { return m_oPrintModel.m_oPrintQueueSelected; }
            set
            {
                // PropertySet writes straight into the model's selected-queue field, so the model
                // and this view model share one selection. The adjustment is reloaded only when
                // PropertySet reports a change.
                if (PropertySet(ref m_oPrintModel.m_oPrintQueueSelected, value))
                {
                    OnPrinterChanged();
                }
            }
        }

        /// <summary>
        /// Gets the type of the printer.
        /// </summary>
        /// <value>
        /// The type of the printer.
        /// </value>
        public string m_strPrinterType
        {
            get
            {
                // Reading FullName with no printer selected throws, which yields an empty type
                // text.
                try
                {
                    return m_oPrintModel.m_oPrintQueueSelected.FullName;
                }
                catch
                {
                    return "";
                }
            }
        }

        #endregion Printers

        #endregion Properties
        #region Constructor

        /// <summary>
        /// Builds its own model, then loads the adjustment of that model's current printer. If
        /// loading throws, the no-printer message is shown with an empty name argument.
        /// </summary>
        public CCalibrationDialogViewModel()
            : this(new CPrintModel())
        {
            try
            {
                m_oPrintModel.PrinterAdjustmentLoad();

            }
            catch (Exception)
            {
                try
                {
                    DialogHelper oDialogHelper = new DialogHelper();
                    string strMessage = string.Format(Message.IDS_ERROR_NO_PRINTER, "");
                    oDialogHelper.MessageBoxShow(strMessage,
                        MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK);
                }
                catch (Exception) { }
            }
        }

        public CCalibrationDialogViewModel(CPrintModel oPrintModel)
        {
            try
            {
                Initialize();

                m_oPrintModel = oPrintModel;                

                // Command
                ResetCommand = new CDelegateCommand(ResetCommandExecute);
                PrintCommand = new CDelegateCommand(PrintCommandExecute);

            }
            catch (Exception) { }
        }

        #endregion constructor

        #region Methods

        #region Inherited

        #region Public

        /// <summary>
        /// The pending offsets are added to the model's offsets, not swapped in: model X 1.0 plus
        /// entered 0.5 gives 1.5. The inputs are then zeroed through their setters so the bound
        /// fields show 0. Finally the model is persisted. A false save shows the no-printer message
        /// and returns false, as does any exception.
        /// </summary>
        public override bool Save()
        {
            bool bResult = false;
            try
            {
                m_oPrintModel.m_dOffsetXmm += m_dOffsetXMMStore;
                m_oPrintModel.m_dOffsetYmm += m_dOffsetYMMStore;
                m_dOffsetXmm = 0;
                m_dOffsetYmm = 0;
                bResult = m_oPrintModel.PrinterAdjustmentSave();
                if (!bResult)
                {
                    DialogHelper oDialogHelper = new DialogHelper();
                    string strMessage = string.Format(Message.IDS_ERROR_NO_PRINTER, "");
                    oDialogHelper.MessageBoxShow(strMessage,
                        MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK);
                }
            }
            catch (Exception)
            {
                bResult = false;
            }
            return bResult;
        }

        #endregion Public

        #endregion Inherited

        #region Private

        /// <summary>
        /// To call when printer has changed.
        /// </summary>
        private void OnPrinterChanged()
        {
            try
            {
                // Loads the new printer's adjustment before raising the notifications, so the
                // refreshed status text reads that printer's offsets.
                m_oPrintModel.PrinterAdjustmentLoad();

                PropertyChangedRaise("m_strCalibrated");
                PropertyChangedRaise("m_strPrinterType");
            }
            catch (Exception) { }
        }

        #endregion Private

        #endregion Methods

        #region Commands

        public IDelegateCommand ResetCommand { get; protected set; }

        private void ResetCommandExecute(object oParam)
        {
            try
            {
                // The texts are refreshed only when the model reports that the stored adjustment
                // was deleted.
                if (m_oPrintModel.PrinterAdjustmentDelete())
                {
                    OnPrinterChanged();
                }
            }
            catch (Exception) { }
        }

        public IDelegateCommand PrintCommand { get; protected set; }

        private void PrintCommandExecute(object oParam)
        {
            try
            {
                // Printing follows only a successful Save. The status text is refreshed first to
                // show the new totals.
                if (Save())
                {
                    PropertyChangedRaise("m_strCalibrated");
                    Print();
                }
            }
            catch (Exception) { }
        }
        private void Print()
        {
            DialogHelper oDialogHelper = new DialogHelper();
            try
            {
                // Passing no delta ticket validates the printer's default ticket. The result is
                // the starting ticket shown in the print dialog.
                System.Printing.ValidationResult oValidationResult = m_oPrinter.MergeAndValidatePrintTicket(m_oPrinter.DefaultPrintTicket, null);
                PrintTicket printTicket = oValidationResult.ValidatedPrintTicket;

                PrintDialog oPrintDialog = new PrintDialog();
                oPrintDialog.UserPageRangeEnabled = false;
                oPrintDialog.PageRangeSelection = PageRangeSelection.AllPages;
                oPrintDialog.PrintQueue = m_oPrinter;
                oPrintDialog.PrintTicket = printTicket;
                if (oPrintDialog.ShowDialog().GetValueOrDefault())
                {
                    // The user may switch printers inside the system dialog. If the model accepts
                    // the chosen name, the binding is notified and the adjustment is reloaded
                    // here. Otherwise assigning m_oPrinter runs the same reload through its setter
                    // when the queue differs.
                    if (m_oPrintModel.PrinterSelect(oPrintDialog.PrintQueue.FullName))
                    {
                        PropertyChangedRaise("m_oPrinter");
                        OnPrinterChanged();
                    }
                    else
                    {
                        m_oPrinter = oPrintDialog.PrintQueue;
                    }
                    printTicket = oPrintDialog.PrintTicket;

                    // The sheet is printed only after the user answers OK; Cancel is the default
                    // answer.
                    if (oDialogHelper.MessageBoxShow(Message.IDS_INFORMATION_CALIBRATION_PRINT,
                        MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.Cancel)
                        == MessageBoxResult.OK)
                    {

                        Size oSize = PrintHelper.PrintSizeGet(m_oPrinter);
                        CalibrationSheetControl oControl = new CalibrationSheetControl();
                        // The sheet is sized to the printer's page and gets the model's total
                        // offsets, which Save has already updated.
                        CCalibrationSheetViewModel oModel = new CCalibrationSheetViewModel(oSize, m_oPrintModel.m_dOffsetXmm, m_oPrintModel.m_dOffsetYmm);
                        oControl.DataContext = oModel;
                        PrintHelper.Print(m_oPrinter, printTicket, oControl);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while preparing or printing is reported with the exception message.
                oDialogHelper.MessageBoxShow(e.Message,
                            MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK);
            }
        }

        #endregion Commands
    }
}
