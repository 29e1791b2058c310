/*
 * Drives the licence list screen by copying the licence list model into a filterable collection of
 * item view models. It keeps the chosen licence type in the registry and offers commands to
 * create, open, copy, delete, export, print and preview licences. Data moves from the model's
 * Select through ListFilteredApply into m_oLicenceListStore, and the commands read that store to
 * find the selected row or the checked rows. Most commands check the database connection before
 * they are enabled. Printing pairs the checked licences two to a sheet, as front and back, and
 * prints them either in one duplex job or in two simplex passes with a prompt between them.
 */
using IxtaVia.Database;
using IxtaVia.Helpers;
using IxtaVia.Models.Print;
using IxtaVia.ViewModels.Dialogs;
using IxtaVia.ViewModels.Licence;
using IxtaVia.ViewModels.Print;
using IxtaVia.Views.UserControls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;

namespace IxtaVia.ViewModels
{
    class LicenceListViewModel : CViewModelBase
    {
        /// <summary>
        /// The model owns the loaded licence rows and the current type filter. This view model only
        /// wraps the model's rows and never keeps its own copy of the data.
        /// </summary>
        private Models.LicenceListModel m_oLicenceListModel;
        private RegistryHelper m_oRegistryHelper;
        /// <summary>
        /// The collection instance is created once and never replaced, only cleared and refilled.
        /// Bindings that hold a reference to it therefore stay valid across reloads and filter
        /// changes.
        /// </summary>
        public ObservableCollection<LicenceListItemViewModel> m_oLicenceList { get { return m_oLicenceListStore; } }
        private ObservableCollection<LicenceListItemViewModel> m_oLicenceListStore;
        public string m_strLicenceListDataGridRegistryFolder { get { return m_strLicenceListDataGridRegistryFolderStore; } protected set { PropertySet(ref m_strLicenceListDataGridRegistryFolderStore, value); } }
        private string m_strLicenceListDataGridRegistryFolderStore;

        /// <summary>
        /// Edit and Copy are enabled only when a row is selected. Their enabled state is
        /// re-evaluated only when the selection actually changes.
        /// </summary>
        public LicenceListItemViewModel m_oLicenceSelected
        {
            get
            { return m_oLicenceSelectedStore; }
            set
            {
                if (PropertySet(ref m_oLicenceSelectedStore, value))
                {
                    EditCommand.EnabledChangedRaise();
                    CopyCommand.EnabledChangedRaise();
                }
            }
        }
        private LicenceListItemViewModel m_oLicenceSelectedStore;

        public ObservableCollection<KeyValuePair<Models.Licence.LicenceModel.eLicenceType?, string>> m_oLicenceTypes { get; private set; }

        /// <summary>
        /// The getter and setter work directly on the model's field, so the filter value lives in
        /// the model. A change is saved to the registry and the list is reloaded at once. Null,
        /// meaning all types, is stored as -1.
        /// </summary>
        public Models.Licence.LicenceModel.eLicenceType? m_oLicenceType
        {
            get { return m_oLicenceListModel.m_oLicenceType; }
            set
            {
                if (PropertySet(ref m_oLicenceListModel.m_oLicenceType, value))
                {
                    m_oRegistryHelper.RegistryValueSet("LicenceType", (int?)value ?? -1);
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Setting this pushes the value to every visible item. Delete, Print and Preview then
        /// re-check their enabled state because they depend on which rows are checked.
        /// </summary>
        public bool m_bSelectedAll
        {
            get { return m_bSelectedAllStore; }
            set
            {
                if (PropertySet(ref m_bSelectedAllStore, value))
                {
                    foreach (var oLicence in m_oLicenceList)
                    {
                        oLicence.m_bSelected = value;
                    }
                    DeleteCommand.EnabledChangedRaise();
                    PrintCommand.EnabledChangedRaise();
                    PrintPreviewCommand.EnabledChangedRaise();
                }
            }
        }
        private bool m_bSelectedAllStore;

        /// <summary>
        /// Each read calls ConnectionCheck on the application's connection, so every can-execute
        /// check that uses it queries the connection again. Any exception counts as not connected.
        /// </summary>
        private bool m_bDatabaseConnected
        {
            get
            {
                try
                { return ((App)Application.Current).m_oDatabaseConnection.ConnectionCheck(); }
                catch (Exception)
                { return false; }
            }
        }
        /// <summary>
        /// The whole body runs inside one try with an empty catch. If a step throws, the steps
        /// after it, including creating the commands, do not run.
        /// </summary>
        public LicenceListViewModel(Models.LicenceListModel oLicenceListModel)
        {
            try
            {
                m_oLicenceListModel = oLicenceListModel;
                m_oRegistryHelper = new RegistryHelper("\\Nortetor-Verlag\\PRILALIN-Print\\1.0\\Grid");
                try
                {
                    // A missing value reads as -1. Any negative value, and any failure to read,
                    // leaves the type filter null, which shows all types.
                    var nLicenceType = m_oRegistryHelper.RegistryValueGet<int>("LicenceType", -1);
                    if (nLicenceType >= 0)
                        m_oLicenceListModel.m_oLicenceType = (Models.Licence.LicenceModel.eLicenceType)nLicenceType;
                    else
                        m_oLicenceListModel.m_oLicenceType = null;
                }
                catch (Exception)
                {
                    m_oLicenceListModel.m_oLicenceType = null;

                }
                // The initial fill copies every model row without filtering. At this point the
                // filter string has not been set yet, so the result is the same as a filtered
                // rebuild.
                m_oLicenceListStore = new ObservableCollection<LicenceListItemViewModel>();
                foreach (var oLicenceItemModel in m_oLicenceListModel.m_oLicenceList)
                {
                    m_oLicenceListStore.Add(new LicenceListItemViewModel(oLicenceItemModel));
                }
                // The first entry, with a null key, stands for "all types" and matches the null
                // filter value described above. The remaining entries come from the LicenceType
                // node, with each integer key cast to the licence type enum.
                m_oLicenceTypes = new ObservableCollection<KeyValuePair<Models.Licence.LicenceModel.eLicenceType?, string>>() { new KeyValuePair<Models.Licence.LicenceModel.eLicenceType?, string>(null, Resources.ControlText.IDS_COMBO_ALL) };
                var oLicenceTypeDictionary = new ControlValuesHelper().NodeItemsIntValueGet("LicenceType");
                foreach (var oItem in oLicenceTypeDictionary)
                    m_oLicenceTypes.Add(new KeyValuePair<Models.Licence.LicenceModel.eLicenceType?, string>((Models.Licence.LicenceModel.eLicenceType?)oItem.Key, oItem.Value));

                // Edit and Copy share the single-selection check, and Print and Preview share the
                // stricter print check. Delete needs only one checked row.
                SelectionChangedCommand = new CDelegateCommand(SelectionChangedCommandExecute);
                NewCommand = new CDelegateCommand(NewCommandExecute, NewCommandEnabledCheck);
                ClickEditCommand = new CDelegateCommand(ClickEditCommandExecute, ClickEditCommandCanExecute);
                EditCommand = new CDelegateCommand(EditCommandExecute, SingleselectCommandEnabledCheck);
                CopyCommand = new CDelegateCommand(CopyCommandExecute, SingleselectCommandEnabledCheck);
                DeleteCommand = new CDelegateCommand(DeleteCommandExecute, MultiselectCommandEnabledCheck);
                PrintCommand = new CDelegateCommand(PrintCommandExecute, MultiselectCommandPrintEnabledCheck);
                PrintPreviewCommand = new CDelegateCommand(PrintPreviewCommandExecute, MultiselectCommandPrintEnabledCheck);
                ExportCommand = new CDelegateCommand(ExportCommandExecute);
            }
            catch (Exception)
            {
            }
        }
        public override void Load()
        {
            base.Load();

            // Load sets the folder through its setter, so a change notification is raised.
            m_strLicenceListDataGridRegistryFolder = "Licence";
        }

        /// <summary>
        /// The selection and select-all stores are cleared directly without going through their
        /// setters, so no change notification is raised for them and no command is re-evaluated.
        /// </summary>
        public override void Unload()
        {
            m_strLicenceListDataGridRegistryFolder = null;
            m_oLicenceSelectedStore = null;
            m_bSelectedAllStore = false;
        }

        /// <summary>
        /// The result of ReloadList is ignored here. New is re-evaluated because its enabled state
        /// depends only on the database connection.
        /// </summary>
        public override void Refresh()
        {
            ReloadList();
            NewCommand.EnabledChangedRaise();
        }
        /// <summary>
        /// Returns false without touching the list when there is no connection, when the model's
        /// Select fails, or when something throws. The visible list is rebuilt only after a
        /// successful select.
        /// </summary>
        private bool ReloadList()
        {
            bool bRetVal = false;
            try
            {
                if (!(m_bDatabaseConnected))
                    return false;

                bRetVal = m_oLicenceListModel.Select();
                if (bRetVal)
                    ListFilteredApply();
            }
            catch (Exception)
            {
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// Each real change of the filter text rebuilds the visible list from the model at once,
        /// without querying the database again.
        /// </summary>
        public string m_strFilter
        {
            get { return m_strFilterStore; }
            set { if (PropertySet(ref m_strFilterStore, value)) ListFilteredApply(); }
        }
        private string m_strFilterStore;
        /// <summary>
        /// The filter is split on spaces, tabs and line breaks, and each resulting token is handed
        /// to the item's Matches. A null filter shows every row. The store is cleared and refilled
        /// with new item view models for the rows that pass.
        /// </summary>
        private void ListFilteredApply()
        {
            var tokens = m_strFilterStore?.Split(new char[] { ' ', '\t', '\r', '\n' });

            m_oLicenceListStore.Clear();
            foreach (var oLicenceItemModel in m_oLicenceListModel.m_oLicenceList)
            {
                var oLicenceItemViewModel = new LicenceListItemViewModel(oLicenceItemModel);
                if (tokens == null || oLicenceItemViewModel.Matches(tokens))
                    m_oLicenceListStore.Add(oLicenceItemViewModel);
            }
        }

        /// <summary>
        /// The command is handed on to the model, which performs the queries.
        /// </summary>
        public void DatabaseCommandSet(IDatabaseCommand oDatabaseCommand)
        {
            m_oLicenceListModel.DatabaseCommandSet(oDatabaseCommand);
        }

        #region Commands
        /// <summary>
        /// Shared by Edit and Copy. These need a database connection and a selected row, meaning
        /// the focused row, not the checked ones.
        /// </summary>
        private bool SingleselectCommandEnabledCheck(object oParam)
        {
            bool bEnabled = false;
            try
            {
                if ((m_bDatabaseConnected) && (m_oLicenceSelected != null))
                    bEnabled = true;
            }
            catch (Exception)
            {
                bEnabled = false;
            }

            return bEnabled;
        }
        /// <summary>
        /// Shared by Delete and used as the first part of the print check. It needs a connection
        /// and at least one checked row in the visible list.
        /// </summary>
        private bool MultiselectCommandEnabledCheck(object oParam)
        {
            bool bEnabled = false;
            try
            {
                if (m_bDatabaseConnected)
                    if (m_oLicenceListStore.Count(oItem => oItem.m_bSelected) >= 1)
                        bEnabled = true;
            }
            catch (Exception)
            {
                bEnabled = false;
            }

            return bEnabled;
        }
        /// <summary>
        /// Besides the multi-select check, every checked row must have the same licence type as the
        /// first checked row. For example, with checked rows of types A, A and B, one row differs
        /// and Print is disabled, while A, A and A enables it.
        /// </summary>
        private bool MultiselectCommandPrintEnabledCheck(object oParam)
        {
            bool bEnabled = false;
            try
            {
                if (MultiselectCommandEnabledCheck(oParam))
                    if (m_oLicenceListStore.Where(oItem => oItem.m_bSelected).Count(oItem => oItem.m_oLicenceType != m_oLicenceListStore.Where(oItem2 => oItem2.m_bSelected).First().m_oLicenceType) == 0)
                        bEnabled = true;
            }
            catch (Exception)
            {
                bEnabled = false;
            }

            return bEnabled;
        }
        #endregion

        #region SelectionChangedCommand
        public IDelegateCommand SelectionChangedCommand { get; protected set; }
        /// <summary>
        /// Runs after the checked state of rows changes. Writing the backing field through
        /// PropertySet with the property name updates select-all without going through its setter,
        /// so the items' checked flags are not overwritten.
        /// </summary>
        private void SelectionChangedCommandExecute(object oParam)
        {
            try
            {
                DeleteCommand.EnabledChangedRaise();
                PrintCommand.EnabledChangedRaise();
                PrintPreviewCommand.EnabledChangedRaise();
                // When every visible row is checked, select-all turns on. An empty list also
                // counts as all checked, because zero equals zero.
                if (m_oLicenceListStore.Count(oItem => oItem.m_bSelected) == m_oLicenceListStore.Count)
                    PropertySet(ref m_bSelectedAllStore, true, nameof(m_bSelectedAll));
                else
                    PropertySet(ref m_bSelectedAllStore, false, nameof(m_bSelectedAll));
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region NewCommand
        public IDelegateCommand NewCommand { get; protected set; }
        /// <summary>
        /// The new-licence dialog returns a licence type, or null if none was chosen. Only a chosen
        /// type opens a licence view, built with a fresh database command and that type.
        /// </summary>
        private void NewCommandExecute(object oParam)
        {
            try
            {
                var oDialogHelper = new DialogHelper();
                var oViewModel = new LicenceNewViewModel();
                oDialogHelper.DialogShow(oViewModel);
                if (oViewModel.m_oLicenceType != null)
                {
                    LicenceViewModel oLicenceViewModel = new LicenceViewModel(new Models.Licence.LicenceModel(((App)Application.Current).m_oDatabaseConnection.CommandGet(), (Models.Licence.LicenceModel.eLicenceType)oViewModel.m_oLicenceType));
                    ViewOpenRaise(oLicenceViewModel);
                }
            }
            catch (Exception)
            {
            }

        }
        private bool NewCommandEnabledCheck(object oParam)
        {
            try
            {
                if (!(m_bDatabaseConnected))
                    return false;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region ClickEditCommand
        public IDelegateCommand ClickEditCommand { get; protected set; }
        /// <summary>
        /// The command runs only when its parameter is a list item. Unlike Edit, it opens the row
        /// that was clicked rather than the current selection.
        /// </summary>
        private bool ClickEditCommandCanExecute(object oParam)
        {
            return oParam is LicenceListItemViewModel;
        }
        private void ClickEditCommandExecute(object oParam)
        {
            try
            {
                if (oParam is LicenceListItemViewModel)
                {
                    var oItem = (LicenceListItemViewModel)oParam;
                    // Passes false as the third constructor argument, the same way EditCommand
                    // does.
                    LicenceViewModel oLicenceViewModel = new LicenceViewModel(new Models.Licence.LicenceModel(((App)Application.Current).m_oDatabaseConnection.CommandGet(), oItem.m_nLicence_id, false));
                    ViewOpenRaise(oLicenceViewModel);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region EditCommand
        public IDelegateCommand EditCommand { get; protected set; }
        private void EditCommandExecute(object oParam)
        {
            try
            {
                var oLicenceViewModel = new LicenceViewModel(new Models.Licence.LicenceModel(((App)Application.Current).m_oDatabaseConnection.CommandGet(), m_oLicenceSelected.m_nLicence_id, false));
                ViewOpenRaise(oLicenceViewModel);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region CopyCommand
        public IDelegateCommand CopyCommand { get; protected set; }
        private void CopyCommandExecute(object oParam)
        {
            try
            {
                // Uses the two-argument LicenceModel constructor. Edit and ClickEdit pass false as
                // a third argument instead.
                var oViewModel = new LicenceViewModel(new Models.Licence.LicenceModel(((App)Application.Current).m_oDatabaseConnection.CommandGet(), m_oLicenceSelected.m_nLicence_id));
                ViewOpenRaise(oViewModel);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region DeleteCommand
        public IDelegateCommand DeleteCommand { get; protected set; }
        private void DeleteCommandExecute(object oParam)
        {
            try
            {
                var oDialogHelper = new DialogHelper();
                // Only an explicit Yes deletes anything. Cancel is the default answer.
                if (oDialogHelper.MessageBoxShow(Resources.Message.IDS_WARNING_LICENCE_DELETE_TEXT, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel) == MessageBoxResult.Yes)
                {
                    foreach (var oItem in m_oLicenceListStore.Where(oItem => (oItem.m_bSelected)))
                    {
                        m_oLicenceListModel.Delete(oItem.m_nLicence_id);
                    }
                    // The reload happens after the loop because ListFilteredApply clears
                    // m_oLicenceListStore. Clearing it while the loop is still enumerating it
                    // would throw.
                    ReloadList();
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region PrintCommand
        public IDelegateCommand PrintCommand { get; protected set; }
        /// <summary>
        /// Flow: pre-fill the dialog from the settings of the last print, or from the queue's
        /// default ticket in landscape. Show the dialog, then validate the ticket against the
        /// queue. Then follow either the manual-duplex branch, which prints simplex, or the
        /// automatic branch, which prints duplex. Each branch can show the Windows print dialog and
        /// duplex warnings. Settings are saved to the App only when printing goes ahead.
        /// </summary>
        private void PrintCommandExecute(object oParam)
        {
            var oDialog = new DialogHelper();
            try
            {
                var oPrintModel = new CPrintModel();

                // True only when more than two rows are checked.
                var bMultiple = (m_oLicenceListStore.Where(oItem => (oItem.m_bSelected)).Count() > 2);
                var oPrintDialogViewModel = new PrintDialogViewModel(oPrintModel, bMultiple);
                if (((App)Application.Current).m_oPrintSettings != null)
                {
                    var oPrintSettings = ((App)Application.Current).m_oPrintSettings;
                    oPrintModel.PrinterSelect(oPrintSettings.m_strPrinterName);
                    oPrintDialogViewModel.m_oPrintTicket = oPrintSettings.m_oPrintTicket;
                    oPrintDialogViewModel.m_bBacksideReverse = oPrintSettings.m_bBacksideReverse;
                    oPrintDialogViewModel.m_oPageSidesSelected = oPrintSettings.m_oPageSidesSelected;
                    oPrintDialogViewModel.m_bDuplexManualSelected = oPrintSettings.m_bDuplexManual;
                }
                else
                {
                    try
                    {
                        // When no settings are stored and the default queue cannot supply a
                        // ticket, an error is shown. The print dialog is still opened afterwards.
                        oPrintDialogViewModel.m_oPrintTicket = oPrintModel.m_oPrintQueueSelected.DefaultPrintTicket;
                        oPrintDialogViewModel.m_oPrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
                    }
                    catch (Exception oEx)
                    {
                        var strMessage = string.Format(Resources.Message.IDS_ERROR_NO_PRINTER, oEx.Message);
                        oDialog.MessageBoxShow(strMessage, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK);
                    }
                }

                oDialog.DialogShow(oPrintDialogViewModel);

                if (oPrintDialogViewModel.m_bPrint)
                {
                    var oPrintSettings = new PrintSettings();
                    oPrintSettings.m_bDuplexManual = oPrintDialogViewModel.m_bDuplexManualSelected;
                    oPrintSettings.m_bBacksideReverse = oPrintDialogViewModel.m_bBacksideReverse;
                    oPrintSettings.m_oPageSidesSelected = oPrintDialogViewModel.m_oPageSidesSelected;


                    // The ticket starts as the validated one. It is replaced only if the Windows
                    // print dialog is shown and confirmed.
                    PrintTicket oPrintTicket = null;
                    // The ticket from the dialog is checked against what the queue supports, and
                    // oValidationResult.ValidatedPrintTicket holds the settings the printer will
                    // actually use.
                    var oValidationResult = oPrintModel.m_oPrintQueueSelected.MergeAndValidatePrintTicket(oPrintDialogViewModel.m_oPrintTicket, null);
                    oPrintTicket = oValidationResult.ValidatedPrintTicket;
                    bool bProceed = true;
                    // Manual duplex prints one side at a time. A ticket that still asks the
                    // printer itself to print two-sided would conflict with that, so it needs an
                    // explicit Yes to continue.
                    if (oPrintDialogViewModel.m_bDuplexManualSelected)
                    {
                        if (bProceed)
                            if (oPrintDialogViewModel.m_bPrintAdvanced)
                            {
                                var oPrintDialogResult = PrintWindowsDialogShow(oPrintModel.m_oPrintQueueSelected, oPrintTicket);
                                if (oPrintDialogResult == null)
                                    bProceed = false;
                                else
                                {
                                    oPrintModel.m_oPrintQueueSelected = oPrintDialogResult.Value.Key;
                                    oPrintTicket = oPrintDialogResult.Value.Value;
                                    if (oPrintTicket.Duplexing.HasValue)
                                        if (oPrintTicket.Duplexing != Duplexing.OneSided)
                                            if (oDialog.MessageBoxShow(Resources.Message.IDS_WARNING_PRINTER_DUPLEX_DIFFERENT, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
                                                bProceed = false;
                                }
                            }

                        // The settings are stored in the App before the print job starts, so the
                        // next print dialog is pre-filled with them even if this print fails.
                        if (bProceed)
                        {
                            oPrintSettings.m_oPrintTicket = oPrintTicket;
                            oPrintSettings.m_strPrinterName = oPrintModel.m_oPrintQueueSelected.FullName;
                            ((App)Application.Current).m_oPrintSettings = oPrintSettings;
                            var oLicencePrintList = PrintLicencesLoad(oPrintModel);
                            PrintSimplex(oPrintModel.m_oPrintQueueSelected, oPrintTicket, oLicencePrintList, oPrintDialogViewModel.m_oPageSidesSelected, oPrintDialogViewModel.m_bBacksideReverse);
                        }
                    }
                    else
                    {
                        // bDuplexed records that a duplex warning has already been shown, whatever
                        // the answer was. This keeps the user from being asked a second time after
                        // the Windows dialog.
                        bool bDuplexed = false;
                        if (!bDuplexed)
                            if (oPrintDialogViewModel.m_oPrintTicket.Duplexing != oValidationResult.ValidatedPrintTicket.Duplexing)
                            {
                                if (oDialog.MessageBoxShow(Resources.Message.IDS_WARNING_PRINTER_DUPLEX_NOT_SUPPORTED, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
                                    bProceed = false;
                                bDuplexed = true;
                            }
                        if (bProceed)
                            if (oPrintDialogViewModel.m_bPrintAdvanced)
                            {
                                var oPrintDialogResult = PrintWindowsDialogShow(oPrintModel.m_oPrintQueueSelected, oPrintTicket);
                                if (oPrintDialogResult == null)
                                    bProceed = false;
                                else
                                {
                                    oPrintModel.m_oPrintQueueSelected = oPrintDialogResult.Value.Key;
                                    oPrintTicket = oPrintDialogResult.Value.Value;
                                    if (!bDuplexed)
                                        if (oPrintTicket.Duplexing != Duplexing.TwoSidedShortEdge)
                                        {
                                            if (oDialog.MessageBoxShow(Resources.Message.IDS_WARNING_PRINTER_DUPLEX_DIFFERENT, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
                                                bProceed = false;
                                            bDuplexed = true;
                                        }
                                }
                            }
                        if (bProceed)
                        {
                            oPrintSettings.m_oPrintTicket = oPrintTicket;
                            oPrintSettings.m_strPrinterName = oPrintModel.m_oPrintQueueSelected.FullName;
                            ((App)Application.Current).m_oPrintSettings = oPrintSettings;
                            var oLicencePrintList = PrintLicencesLoad(oPrintModel);
                            PrintDuplex(oPrintModel.m_oPrintQueueSelected, oPrintTicket, oLicencePrintList);
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                try
                {
                    var strMessage = string.Format(Resources.Message.IDS_ERROR_NO_PRINTER, oEx.Message);
                    oDialog.MessageBoxShow(strMessage, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Page ranges are turned off, so all pages are always printed. Returns the queue and
        /// ticket the user confirmed, or null when the dialog is closed without OK, since
        /// ShowDialog returns a nullable bool.
        /// </summary>
        private KeyValuePair<PrintQueue, PrintTicket>? PrintWindowsDialogShow(PrintQueue oPrinter, PrintTicket oPrintTicket)
        {
            var oPrintDialog = new PrintDialog();
            oPrintDialog.UserPageRangeEnabled = false;
            oPrintDialog.PageRangeSelection = PageRangeSelection.AllPages;
            oPrintDialog.PrintQueue = oPrinter;
            oPrintDialog.PrintTicket = oPrintTicket;

            if (oPrintDialog.ShowDialog() == true)
                return new KeyValuePair<PrintQueue, PrintTicket>(oPrintDialog.PrintQueue, oPrintDialog.PrintTicket);
            return null;
        }

        /// <summary>
        /// The printable size and the offsets stored for it come from the model's queue, the one
        /// finally chosen, and are passed to every print item.
        /// </summary>
        private List<LicencePrintViewModel> PrintLicencesLoad(CPrintModel oPrintModel)
        {
            // The adjustment is loaded before the offsets are read below, so the offsets passed on
            // match the queue selected at this point.
            oPrintModel.PrinterAdjustmentLoad();
            var oPageSize = Helpers.PrintHelper.PrintSizeGet(oPrintModel.m_oPrintQueueSelected);
            return PrintLicencesLoad(oPageSize, oPrintModel.m_dOffsetXmm, oPrintModel.m_dOffsetYmm);
        }
        /// <summary>
        /// Checked rows are sorted by ascending id and taken two at a time as front and back of one
        /// sheet. For example, ids 3, 7, 9, 12 and 20 give the pairs (3, 7), (9, 12) and (20,
        /// blank). Any exception ends the loop silently and returns the pairs built so far, so the
        /// result may be empty.
        /// </summary>
        public List<LicencePrintViewModel> PrintLicencesLoad(Size oPageSize, double dOffsetXmm, double dOffsetYmm)
        {
            List<LicencePrintViewModel> oLicencePrintModelList = new List<LicencePrintViewModel>();
            try
            {
                var oLicenceListStorePrint = m_oLicenceListStore.Where(oItem => (oItem.m_bSelected)).ToList();
                oLicenceListStorePrint = oLicenceListStorePrint.OrderBy((oLicence => oLicence.m_nLicence_id)).ToList();

                for (int iLicences = 0; iLicences < oLicenceListStorePrint.Count; iLicences += 2)
                {
                    // One database command is created for each sheet and shared by its front and
                    // back models.
                    var oDatabaseCommand = ((App)Application.Current).m_oDatabaseConnection.CommandGet();
                    var oLicenceFrontModel = new Models.Licence.LicenceModel(oDatabaseCommand, oLicenceListStorePrint[iLicences].m_nLicence_id, true);
                    Models.Licence.LicenceModel oLicenceBackModel;
                    // For an odd last row, index i + 1 is past the end and throws. The back then
                    // becomes a new model built from the front's licence type. Any other error in
                    // loading the back is handled the same way.
                    try
                    { oLicenceBackModel = new Models.Licence.LicenceModel(oDatabaseCommand, oLicenceListStorePrint[iLicences + 1].m_nLicence_id, true); }
                    catch
                    { oLicenceBackModel = new Models.Licence.LicenceModel(oDatabaseCommand, oLicenceFrontModel.m_oLicenceType, true); }
                    var oLicencePrintModel = new LicencePrintViewModel(oLicenceFrontModel, oLicenceBackModel, oPageSize, dOffsetXmm, dOffsetYmm);
                    oLicencePrintModelList.Add(oLicencePrintModel);
                }
            }
            catch (Exception)
            {
            }
            return oLicencePrintModelList;
        }
        /// <summary>
        /// With Both, the fronts print first, followed by a loop. OK prints the backs and ends the
        /// loop. Otherwise a confirmation follows, where Yes ends the loop without printing backs,
        /// and No or Cancel brings the turn-paper prompt back.
        /// </summary>
        private void PrintSimplex(PrintQueue oPrintQueue, PrintTicket oPrintTicket, List<LicencePrintViewModel> oLicencePrintList, PrintDialogViewModel.ePageSides oPageSides, bool bBacksideReverse)
        {
            try
            {
                switch (oPageSides)
                {
                    case PrintDialogViewModel.ePageSides.Both:
                        PrintSimplexFront(oPrintQueue, oPrintTicket, oLicencePrintList);
                        {
                            var oDialogHelper = new DialogHelper();
                            MessageBoxResult oMessageBoxResult;
                            do
                            {
                                oMessageBoxResult = oDialogHelper.MessageBoxShow(Resources.Message.IDS_INFORMATION_PRINT_BACKSIDE, MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.OK);
                                if (oMessageBoxResult == MessageBoxResult.OK)
                                    PrintSimplexBack(oPrintQueue, oPrintTicket, oLicencePrintList, bBacksideReverse);
                                else
                                    oMessageBoxResult = oDialogHelper.MessageBoxShow(Resources.Message.IDS_CONFIRMATION_PRINT_BACKSIDE, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                            } while ((oMessageBoxResult == MessageBoxResult.No) || (oMessageBoxResult == MessageBoxResult.Cancel));
                        }
                        break;
                    case PrintDialogViewModel.ePageSides.Front:
                        PrintSimplexFront(oPrintQueue, oPrintTicket, oLicencePrintList);
                        break;
                    case PrintDialogViewModel.ePageSides.Back:
                        PrintSimplexBack(oPrintQueue, oPrintTicket, oLicencePrintList, bBacksideReverse);
                        break;
                }
            }
            catch (Exception)
            {
                // A failed print is reported by the print command.
                throw;
            }
        }
        private void PrintSimplexFront(PrintQueue oPrintQueue, PrintTicket oPrintTicket, List<LicencePrintViewModel> oLicencePrintList)
        {
            try
            {
                List<UserControl> oControlList = new List<UserControl>();
                foreach (var oItem in oLicencePrintList)
                {
                    var oPrintControl = new PrintFrontControl();
                    oPrintControl.DataContext = oItem;
                    oControlList.Add(oPrintControl);
                }

                // Passes false for the last argument, as the back pass below does. The duplex path
                // passes true.
                Helpers.PrintHelper.Print(oPrintQueue, oPrintTicket, oControlList, false);
            }
            catch (Exception)
            {
                // A failed print is reported by the print command.
                throw;
            }
        }
        private void PrintSimplexBack(PrintQueue oPrintQueue, PrintTicket oPrintTicket, List<LicencePrintViewModel> oLicencePrintList, bool bReverse)
        {
            try
            {
                List<UserControl> oControlList = new List<UserControl>();
                foreach (var oItem in oLicencePrintList)
                {
                    var oPrintControl = new PrintBackControl();
                    oPrintControl.DataContext = oItem;
                    oControlList.Add(oPrintControl);
                }

                // Reversing changes the order of the backs. For sheets 1, 2 and 3 they print as 3,
                // 2, 1.
                if (bReverse)
                    oControlList.Reverse();

                Helpers.PrintHelper.Print(oPrintQueue, oPrintTicket, oControlList, false);
            }
            catch (Exception)
            {
                // A failed print is reported by the print command.
                throw;
            }
        }
        private void PrintDuplex(PrintQueue oPrintQueue, PrintTicket oPrintTicket, List<LicencePrintViewModel> oLicencePrintList)
        {
            try
            {
                Helpers.PrintHelper.Print(oPrintQueue, oPrintTicket, PrintDuplexControlListGet(oLicencePrintList), true);
            }
            catch (Exception)
            {
                // A failed print is reported by the print command.
                throw;
            }
        }
        /// <summary>
        /// Each sheet gives two consecutive pages, front then back, both bound to the same print
        /// view model. Three sheets therefore give six pages in the order F1, B1, F2, B2, F3, B3.
        /// </summary>
        private List<UserControl> PrintDuplexControlListGet(List<LicencePrintViewModel> oLicencePrintList)
        {
            List<UserControl> oControlList = new List<UserControl>();
            foreach (var oItem in oLicencePrintList)
            {
                var oPrintFrontControl = new PrintFrontControl();
                oPrintFrontControl.DataContext = oItem;
                oControlList.Add(oPrintFrontControl);

                var oPrintBackControl = new PrintBackControl();
                oPrintBackControl.DataContext = oItem;
                oControlList.Add(oPrintBackControl);
            }
            return oControlList;
        }
        #endregion

        #region PrintPreviewCommand
        public IDelegateCommand PrintPreviewCommand { get; protected set; }
        /// <summary>
        /// Shows the pages that a duplex print of the checked licences would give, on the default
        /// printer's page size and with its stored calibration; nothing is printed.
        /// </summary>
        private void PrintPreviewCommandExecute(object oParam)
        {
            var oDialog = new DialogHelper();
            try
            {
                var oPrintModel = new CPrintModel();
                // The preview always uses the queue selected in a new CPrintModel with its default
                // ticket. It does not use the settings stored by the last print.
                var oPrintTicket = oPrintModel.m_oPrintQueueSelected.DefaultPrintTicket;
                oPrintTicket.PageOrientation = PageOrientation.Landscape;
                var oLicencePrintList = PrintLicencesLoad(oPrintModel);

                var oDocumentViewer = new DocumentViewer();
                // The preview uses the same front-and-back page list as a duplex print, so it
                // shows the page order the duplex path sends.
                oDocumentViewer.Document = Helpers.PrintHelper.DocumentCreate(oPrintTicket, PrintDuplexControlListGet(oLicencePrintList));
                var oWindow = new Window();
                oWindow.Title = Resources.ControlText.IDS_BUTTON_PRINT_PREVIEW;
                // The window is modal and owned by the main window, so the list cannot be used
                // until the preview is closed.
                oWindow.Owner = Application.Current.MainWindow;
                oWindow.ShowInTaskbar = false;
                oWindow.Width = 1024;
                oWindow.Height = 768;
                oWindow.Content = oDocumentViewer;
                oWindow.ShowDialog();
            }
            catch (Exception oEx)
            {
                try
                {
                    var strMessage = string.Format(Resources.Message.IDS_ERROR_NO_PRINTER, oEx.Message);
                    oDialog.MessageBoxShow(strMessage, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK);
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region ExportCommand
        public IDelegateCommand ExportCommand { get; protected set; }
        private void ExportCommandExecute(object oParam)
        {
            try
            {
                var oDialogHelper = new DialogHelper();
                // A null path means the save dialog was cancelled, and nothing is exported.
                var strFilePath = oDialogHelper.DialogFileSaveShow(Resources.ControlText.IDS_TITLE_DIALOG_FILE_EXPORT, string.Empty, ".txt", Resources.ControlText.IDS_FILE_EXPORT_IMPORT_FILE_TYPE + "|*.txt");
                if (strFilePath != null)
                {
                    IEnumerable<int> oLicenceIDlist;
                    // The checked rows are exported when there are any. Otherwise every row in the
                    // filtered visible list is exported, not every licence in the database. Both
                    // queries are deferred and only run when FileExport enumerates them.
                    if (m_oLicenceListStore.Count(oItem => (oItem.m_bSelected)) > 0)
                        oLicenceIDlist = m_oLicenceListStore.Where(oItem => (oItem.m_bSelected)).Select(oItem => oItem.m_nLicence_id);
                    else
                        oLicenceIDlist = m_oLicenceListStore.Select(oItem => oItem.m_nLicence_id);
                    m_oLicenceListModel.FileExport(strFilePath, oLicenceIDlist);
                    // The status message is shown only after FileExport returns. Any exception
                    // skips it and is swallowed by the empty catch.
                    oDialogHelper.MessageBoxShow(Resources.Message.IDS_INFORMATION_FILE_EXPORT_STATUS, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
    }
}
