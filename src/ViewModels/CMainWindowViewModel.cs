/*
 * Drives the main window as a stack of views. A licence list view model sits at the root; each
 * view that raises ViewOpen is pushed over the current one, and raising ViewClose pops back to the
 * previous view. Window state, position and size are read from the user's registry on construction
 * and written back when the window closes. Once the window has loaded, the database is located (or
 * copied when no path is stored), connected and version-checked before the root list loads, and
 * every failure path ends in the options dialog. Print, export and licence commands are forwarded
 * from the root list, and ViewChangedEvent makes bindings re-read them whenever the active view
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using IxtaVia.Database;
using IxtaVia.Helpers;
using IxtaVia.Models;
using IxtaVia.Models.Licence.Dialogs;
using IxtaVia.Resources;
using IxtaVia.ViewModels.Dialogs;

namespace IxtaVia.ViewModels
{
    internal class CMainWindowViewModel : CViewModelBase
    {
        /// <summary>
        /// Base registry key given to RegistryHelper; every read and write in this class uses the
        /// settings subkey beneath it with user-only search.
        /// </summary>
        private const string REGISTRY_KEY = "\\Nortetor-Verlag\\PRILALIN-Print\\1.0";
        private const string REGISTRY_SUBKEY_SETTINGS = "\\Settings";

        /// <summary>
        /// Views hidden beneath the active one, most recent on top. Count is zero exactly when the
        /// root list is active, which the close loops below depend on.
        /// </summary>
        private Stack<CViewModelBase> m_oViewModelList;
        private CViewModelBase m_oViewModelActive;
        /// <summary>
        /// One-shot timer started after load; its tick repaints the window and stops the timer.
        /// </summary>
        private DispatcherTimer m_oTimer;

        /// <summary>
        /// The setter goes through the base class PropertySet so bindings pick up the new view;
        /// code here also reads the backing field, which always holds the same value.
        /// </summary>
        public CViewModelBase m_oViewModel
        {
            get { return m_oViewModelActive; }
            set { PropertySet(ref m_oViewModelActive, value); }
        }

        /// <summary>
        /// Read from the registry at startup; its value at close time decides whether live size or
        /// restore bounds are saved.
        /// </summary>
        public WindowState m_eWindowState { get; set; }

        // events
        public event EventHandler ViewChangedEvent;

        /// <summary>
        /// Each stage has its own catch, so a registry or font failure leaves defaults in place
        /// without stopping command setup; the outer catch swallows anything else.
        /// </summary>
        public CMainWindowViewModel()
        {
            try
            {
                m_oViewModelList = new Stack<CViewModelBase>();

                RegistryHelper oRegistryHelper = new RegistryHelper(REGISTRY_KEY);
                try
                {
                    Window oMainWindow = Application.Current.MainWindow;
                    // Defaults apply when nothing is stored: state 0 is WindowState.Normal, so a
                    // first run sits at 50,50 with size 1280 by 720.
                    m_eWindowState = (WindowState)oRegistryHelper.RegistryValueIntGet("WindowState", 0, RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                    oMainWindow.Left = oRegistryHelper.RegistryValueIntGet("WindowLeft", 50, RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                    oMainWindow.Top = oRegistryHelper.RegistryValueIntGet("WindowTop", 50, RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                    oMainWindow.Width = oRegistryHelper.RegistryValueIntGet("WindowWidth", 1280, RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                    oMainWindow.Height = oRegistryHelper.RegistryValueIntGet("WindowHeight", 720, RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                }
                catch (Exception) { }

                // Font settings are loaded once and kept on the App object; if Select throws, the
                // assignment is skipped.
                try
                {
                    SettingsFontModel oSettingsFont = new SettingsFontModel();
                    oSettingsFont.Select();
                    ((App)Application.Current).m_oSettingsFont = oSettingsFont;
                }
                catch (Exception) { }

                CalibrationDialogShowCommand = new CDelegateCommand(CalibrationDialogShowCommandExecute);
                ImportCommand = new CDelegateCommand(ImportCommandExecute);
                ImportOldCommand = new CDelegateCommand(ImportOldCommandExecute);
                QuitCommand = new CDelegateCommand(QuitCommandExecute);
                // Edit and zoom items are bound to the shared disabled command, so they appear but
                // cannot run.
                EditUndoCommand = CDelegateCommand.CommandDisabled;
                EditRedoCommand = CDelegateCommand.CommandDisabled;
                EditCutCommand = CDelegateCommand.CommandDisabled;
                EditCopyCommand = CDelegateCommand.CommandDisabled;
                EditPasteCommand = CDelegateCommand.CommandDisabled;
                ViewZoomCommand = CDelegateCommand.CommandDisabled;
                // Options is enabled only while the active view is exactly a LicenceListViewModel;
                // the handler added next re-evaluates that on every view change.
                OptionsCommand = new CDelegateCommand(OptionsCommandExecute, OptionsCommandEnabledCheck);
                ViewChangedEvent += (oSender, oEventArgs) => OptionsCommand.EnabledChangedRaise();
                AboutCommand = new CDelegateCommand(AboutCommandExecute);

                ViewChangedEvent += ViewModelChangedCallback;
                // These handlers need Application.Current.MainWindow to exist when this object is
                // built; if it is null, the outer catch swallows the error and no load or close
                // handling is wired.
                Application.Current.MainWindow.Loaded += ApplicationLoadedHandler;
                Application.Current.MainWindow.Closing += ApplicationCloseHandler;
            }
            catch (Exception) { }
        }

        // methods
        private void ViewRootDisplayRefresh()
        {
            try
            {
                // Force-closes every stacked view down to the root, then refreshes the root list
                // so new data shows. Force means a view whose Close returns false is still
                // unloaded and popped.
                while (m_oViewModelList.Count > 0)
                {
                    ViewModelCloseCallback(this, new ViewCloseEventArgs(true));
                }
                ((LicenceListViewModel)m_oViewModelActive).Refresh();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs once the main window has loaded. It creates the shared database connection,
        /// installs the root list view, then tries to reach a usable database; each failure opens
        /// the options dialog.
        /// </summary>
        private void ApplicationLoadedHandler(object oSender, RoutedEventArgs oEventArgs)
        {
            try
            {
                // Stored on App first so imports, the options command and the close handler can
                // reach the connection even when connecting fails.
                DatabaseConnection oDatabaseConnection = new DatabaseConnection();
                ((App)Application.Current).m_oDatabaseConnection = oDatabaseConnection;

                LicenceListModel oLicenceListModel = new LicenceListModel();
                // The root view is hooked directly, not through ViewModelOpenCallback, so it is
                // never pushed and forms the bottom of the stack.
                m_oViewModel = new LicenceListViewModel(oLicenceListModel);
                m_oViewModelActive.ViewClose += ViewModelCloseCallback;
                m_oViewModelActive.ViewOpen += ViewModelOpenCallback;
                // Raising the event now switches the forwarded commands to the root's and enables
                // Options.
                ViewChangedEvent?.Invoke(this, EventArgs.Empty);

                bool bDatabaseReady = false;
                DialogHelper oDialogHelper = new DialogHelper();
                // A stored path whose file exists can connect, and a stored path whose file is
                // gone opens options once, below. With no stored path, a database is copied and
                // its path saved.
                if (oDatabaseConnection.DatabasePathLoad())
                {
                    if (oDatabaseConnection.DatabaseFileExistsCheck())
                    {
                        bDatabaseReady = true;
                    }
                }
                else
                {
                    string strDatabasePath = null;
                    if (!oDatabaseConnection.DatabaseCopy(out strDatabasePath))
                    {
                        // Copy failure leaves bDatabaseReady false, so after this message the
                        // options dialog opens below.
                        oDialogHelper.MessageBoxShow(Message.IDS_ERROR_DATABASE_COPY, MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK);
                    }
                    else
                    {
                        oDatabaseConnection.DatabasePathSet(strDatabasePath);
                        oDatabaseConnection.DatabasePathSave();
                        bDatabaseReady = true;
                    }
                }

                if (bDatabaseReady)
                {
                    var (bConnected, strError) = oDatabaseConnection.DatabaseConnect();
                    if (bConnected)
                    {
                        // Only a database of an older supported version prompts; only Yes runs the
                        // update, and No or Cancel go straight on to the version check.
                        if (oDatabaseConnection.DatabaseVersionCheckPreviousSupported() && oDialogHelper.MessageBoxShow(Message.IDS_WARNING_DATABASE_UPDATE, MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation, MessageBoxResult.Cancel) == MessageBoxResult.Yes)
                        {
                            oDatabaseConnection.DatabaseVersionUpdate();
                        }

                        // Passed by ref; whatever DatabaseVersionCheck leaves in it is shown in
                        // the error next to c_nDatabaseVersion.
                        int nVersion = 1;
                        if (oDatabaseConnection.DatabaseVersionCheck(ref nVersion))
                        {
                            // The list model gets its command only after the version check passes,
                            // so Load does not run against a database of another version.
                            oLicenceListModel.DatabaseCommandSet(oDatabaseConnection.CommandGet());
                            m_oViewModel.Load();
                            // An empty list with no licence type set starts the new-licence flow
                            // at once; the root is active here, so the forwarded command is its
                            // NewCommand.
                            if (oLicenceListModel.m_oLicenceList.Count == 0 && !oLicenceListModel.m_oLicenceType.HasValue)
                            {
                                LicenceNewCommand.Execute(null);
                            }
                        }
                        else
                        {
                            // On a version mismatch the connection is closed before the user is
                            // sent to options.
                            oDatabaseConnection.DatabaseDisconnect();
                            string strMessage = string.Format(Message.IDS_ERROR_DATABASE_VERSION, nVersion, DatabaseConnection.c_nDatabaseVersion);
                            oDialogHelper.MessageBoxShow(strMessage, MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK);
                            OptionsCommand.Execute(null);
                        }
                    }
                    else
                    {
                        oDialogHelper.MessageBoxShow(strError, MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK);
                        OptionsCommand.Execute(null);
                    }
                }
                else
                {
                    OptionsCommand.Execute(null);
                }
            }
            catch (Exception)
            {
                // An exception anywhere above, including from the root view's Load, also ends in
                // the options dialog.
                OptionsCommand.Execute(null);
            }

            // Separate try so the repaint timer starts whatever happened above; its one-second
            // tick gives a single delayed repaint after startup.
            try
            {
                m_oTimer = new DispatcherTimer();
                m_oTimer.Tick += InvalidateWindow;
                m_oTimer.Interval = new TimeSpan(0, 0, 1);
                m_oTimer.Start();
            }
            catch (Exception) { }
        }

        private void InvalidateWindow(object oSender, EventArgs oEventArgs)
        {
            Application.Current.MainWindow.InvalidateVisual();
            m_oTimer.Stop();
        }

        /// <summary>
        /// Runs when the main window is closing, whether from Quit or the window itself. Each
        /// stacked view gets Exit first; the first one returning false cancels the close, and views
        /// already popped stay closed. Only with an empty stack is the root unloaded, placement
        /// saved and the database disconnected.
        /// </summary>
        private void ApplicationCloseHandler(object oSender, CancelEventArgs oEventArgs)
        {
            try
            {
                while (m_oViewModelList.Count > 0)
                {
                    if (!m_oViewModelActive.Exit())
                    {
                        oEventArgs.Cancel = true;
                        return;
                    }
                    // Exit was accepted, so the pop is forced even if the view's Close returns
                    // false.
                    ViewModelCloseCallback(this, new ViewCloseEventArgs(true));
                }
                m_oViewModelActive.Unload();

                Window oMainWindow = Application.Current.MainWindow;
                RegistryHelper oRegistryHelper = new RegistryHelper(REGISTRY_KEY);
                // Normal saves the live position and ActualWidth and ActualHeight. Any other state
                // saves RestoreBounds as position and size. Minimized is stored as Normal so the
                // next start does not open minimized, while Maximized is kept. The int casts
                // truncate, e.g. a Left of 100.6 is stored as 100.
                if (m_eWindowState == WindowState.Normal)
                {
                    oRegistryHelper.RegistryValueSet("WindowState", (int)WindowState.Normal, RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                    oRegistryHelper.RegistryValueSet("WindowLeft", (int)oMainWindow.Left, RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                    oRegistryHelper.RegistryValueSet("WindowTop", (int)oMainWindow.Top, RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                    oRegistryHelper.RegistryValueSet("WindowWidth", (int)oMainWindow.ActualWidth, RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                    oRegistryHelper.RegistryValueSet("WindowHeight", (int)oMainWindow.ActualHeight, RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                }
                else
                {
                    if (m_eWindowState != WindowState.Maximized)
                    {
                        oRegistryHelper.RegistryValueSet("WindowState", (int)WindowState.Normal, RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                    }
                    else
                    {
                        oRegistryHelper.RegistryValueSet("WindowState", (int)WindowState.Maximized, RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                    }
                    oRegistryHelper.RegistryValueSet("WindowLeft", (int)oMainWindow.RestoreBounds.Left, RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                    oRegistryHelper.RegistryValueSet("WindowTop", (int)oMainWindow.RestoreBounds.Top, RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                    oRegistryHelper.RegistryValueSet("WindowWidth", (int)oMainWindow.RestoreBounds.Width, RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                    oRegistryHelper.RegistryValueSet("WindowHeight", (int)oMainWindow.RestoreBounds.Height, RegistryHelper.SearchMode.UserOnly, REGISTRY_SUBKEY_SETTINGS);
                }

                ((App)Application.Current).m_oDatabaseConnection.DatabaseDisconnect();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Handles ViewClose from the active view and is also called directly with force set. With
        /// the root active (empty stack) it does nothing but reset the cursor. Close is always
        /// called first, even when forced, because it is evaluated before the flag; a refusal
        /// without force only sets bCancelled. Otherwise the view is unloaded and unhooked, and the
        /// view below is popped, loaded and announced.
        /// </summary>
        private void ViewModelCloseCallback(object oSender, ViewCloseEventArgs oEventArgs)
        {
            try
            {
                if (m_oViewModelList.Count >= 1)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    if (!m_oViewModelActive.Close() && !oEventArgs.bCloseForce)
                    {
                        oEventArgs.bCancelled = true;
                    }
                    else
                    {
                        m_oViewModelActive.Unload();
                        // The closed view's handlers are removed so its later events no longer
                        // reach this window.
                        m_oViewModelActive.ViewClose -= ViewModelCloseCallback;
                        m_oViewModelActive.ViewOpen -= ViewModelOpenCallback;
                        m_oViewModel = m_oViewModelList.Pop();
                        m_oViewModelActive.Load();
                        ViewChangedEvent?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception) { }
            finally
            {
                // Queued at Loaded priority, so the wait cursor is cleared only after pending
                // binding and render work of the new view, and in finally so it is cleared even
                // when the switch threw.
                Application.Current.MainWindow.Dispatcher.BeginInvoke(new Action(CursorRevert), DispatcherPriority.Loaded);
            }
        }

        /// <summary>
        /// Handles ViewOpen from the active view. The current view is unloaded and pushed, and the
        /// view from the event args becomes active, is hooked and is loaded. Opened views can open
        /// further views in turn, growing the stack.
        /// </summary>
        private void ViewModelOpenCallback(object oSender, ViewOpenEventArgs oEventArgs)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                m_oViewModelActive.Unload();
                m_oViewModelList.Push(m_oViewModelActive);
                m_oViewModel = oEventArgs.oViewModel;
                m_oViewModelActive.ViewClose += ViewModelCloseCallback;
                m_oViewModelActive.ViewOpen += ViewModelOpenCallback;
                m_oViewModelActive.Load();
                ViewChangedEvent?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception) { }
            finally
            {
                Application.Current.MainWindow.Dispatcher.BeginInvoke(new Action(CursorRevert), DispatcherPriority.Loaded);
            }
        }

        private void CursorRevert()
        {
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Makes bindings re-read each forwarded command; their getters return the new active
        /// view's commands or the disabled command.
        /// </summary>
        private void ViewModelChangedCallback(object oSender, EventArgs oEventArgs)
        {
            try
            {
                PropertyChangedRaise("ExportCommand");
                PropertyChangedRaise("PrintCommand");
                PropertyChangedRaise("LicenceNewCommand");
                PropertyChangedRaise("LicenceEditCommand");
                PropertyChangedRaise("LicenceCopyCommand");
                PropertyChangedRaise("LicenceDeleteCommand");
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Exact type match: a view derived from LicenceListViewModel also yields null, so
        /// forwarded commands show as disabled for it.
        /// </summary>
        private LicenceListViewModel LicenceListViewModelGet()
        {
            if (m_oViewModel == null || m_oViewModel.GetType() != typeof(LicenceListViewModel))
            {
                return null;
            }
            return (LicenceListViewModel)m_oViewModel;
        }

        // Bindable Properties and Commands - File
        public IDelegateCommand PrintCommand
        {
            get
            {
                try
                {
                    // Pattern shared by every forwarding property: the root list's own command
                    // while it is active, otherwise or on any exception the shared disabled
                    // command.
                    LicenceListViewModel oLicenceListViewModel = LicenceListViewModelGet();
                    return oLicenceListViewModel == null ? CDelegateCommand.CommandDisabled : oLicenceListViewModel.PrintCommand;
                }
                catch (Exception)
                {
                    return CDelegateCommand.CommandDisabled;
                }
            }
        }

        public IDelegateCommand CalibrationDialogShowCommand { get; protected set; }
        /// <summary>
        /// Unlike most handlers here, an exception while building or showing the calibration dialog
        /// is shown in a message box instead of being swallowed.
        /// </summary>
        private void CalibrationDialogShowCommandExecute(object oParam)
        {
            DialogHelper oDialogHelper = new DialogHelper();
            try
            {
                CCalibrationDialogViewModel oCalibrationDialogViewModel = new CCalibrationDialogViewModel();
                oDialogHelper.DialogShow(oCalibrationDialogViewModel);
            }
            catch (Exception oException)
            {
                oDialogHelper.MessageBoxShow(oException.Message, MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK);
            }
        }

        public IDelegateCommand ExportCommand
        {
            get
            {
                try
                {
                    LicenceListViewModel oLicenceListViewModel = LicenceListViewModelGet();
                    return oLicenceListViewModel == null ? CDelegateCommand.CommandDisabled : oLicenceListViewModel.ExportCommand;
                }
                catch (Exception)
                {
                    return CDelegateCommand.CommandDisabled;
                }
            }
        }

        public IDelegateCommand ImportCommand { get; protected set; }
        /// <summary>
        /// Asks for a .txt file, imports it through a fresh list model on the shared connection,
        /// and reports the counts. FileImport fills nImported and nFailed by reference; e.g. 12 and
        /// 3 become the first and second values formatted into the status message.
        /// </summary>
        private void ImportCommandExecute(object oParam)
        {
            int nImported = 0;
            int nFailed = 0;
            try
            {
                DialogHelper oDialogHelper = new DialogHelper();
                string strFilePath = oDialogHelper.DialogFileOpenShow(ControlText.IDS_TITLE_DIALOG_FILE_IMPORT, "", ".txt", ControlText.IDS_FILE_EXPORT_IMPORT_FILE_TYPE + "|*.txt", "", true);
                // A null path means no file was chosen, and nothing is imported.
                if (strFilePath != null)
                {
                    LicenceListModel oLicenceListModel = new LicenceListModel();
                    oLicenceListModel.DatabaseCommandSet(((App)Application.Current).m_oDatabaseConnection.CommandGet());
                    try
                    {
                        oLicenceListModel.FileImport(strFilePath, ref nImported, ref nFailed);
                        string strMessage = string.Format(Message.IDS_INFORMATION_FILE_IMPORT_STATUS, nImported, nFailed);
                        oDialogHelper.MessageBoxShow(strMessage, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
                        // Force-closes stacked views and refreshes the root so the imported
                        // licences appear.
                        ViewRootDisplayRefresh();
                    }
                    catch (Exception oException)
                    {
                        oDialogHelper.MessageBoxShow(oException.Message, MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK);
                    }
                }
            }
            catch (Exception) { }
        }

        public IDelegateCommand ImportOldCommand { get; protected set; }
        /// <summary>
        /// Same flow for the older data format. The dialog supplies path and licence type, and only
        /// m_bImport true starts the import.
        /// </summary>
        private void ImportOldCommandExecute(object oParam)
        {
            int nImported = 0;
            int nFailed = 0;
            try
            {
                ImportOldDialogViewModel oImportOldDialogViewModel = new ImportOldDialogViewModel();
                DialogHelper oDialogHelper = new DialogHelper();
                oDialogHelper.DialogShow(oImportOldDialogViewModel);
                if (oImportOldDialogViewModel.m_bImport)
                {
                    try
                    {
                        ImportOldDataModel oImportOldDataModel = new ImportOldDataModel();
                        // m_oLicenceType is nullable; Value on a null type throws, and the catch
                        // below shows the message.
                        oImportOldDataModel.Import(oImportOldDialogViewModel.m_strFilePath, oImportOldDialogViewModel.m_oLicenceType.Value, ref nImported, ref nFailed);
                        string strMessage = string.Format(Message.IDS_INFORMATION_FILE_IMPORT_STATUS, nImported, nFailed);
                        oDialogHelper.MessageBoxShow(strMessage, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
                        ViewRootDisplayRefresh();
                    }
                    catch (Exception oException)
                    {
                        oDialogHelper.MessageBoxShow(oException.Message, MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK);
                    }
                }
            }
            catch (Exception) { }
        }

        public IDelegateCommand QuitCommand { get; protected set; }
        private void QuitCommandExecute(object oParam)
        {
            // Closing the window runs ApplicationCloseHandler, so Quit gets the same exit checks
            // and settings save as closing the window directly.
            Application.Current.MainWindow.Close();
        }

        // Bindable Properties and Commands - Edit
        public IDelegateCommand EditUndoCommand { get; protected set; }
        public IDelegateCommand EditRedoCommand { get; protected set; }
        public IDelegateCommand EditCutCommand { get; protected set; }
        public IDelegateCommand EditCopyCommand { get; protected set; }
        public IDelegateCommand EditPasteCommand { get; protected set; }

        // Bindable Properties and Commands - Licence
        public IDelegateCommand LicenceNewCommand
        {
            get
            {
                try
                {
                    LicenceListViewModel oLicenceListViewModel = LicenceListViewModelGet();
                    return oLicenceListViewModel == null ? CDelegateCommand.CommandDisabled : oLicenceListViewModel.NewCommand;
                }
                catch (Exception)
                {
                    return CDelegateCommand.CommandDisabled;
                }
            }
        }

        public IDelegateCommand LicenceEditCommand
        {
            get
            {
                try
                {
                    LicenceListViewModel oLicenceListViewModel = LicenceListViewModelGet();
                    return oLicenceListViewModel == null ? CDelegateCommand.CommandDisabled : oLicenceListViewModel.EditCommand;
                }
                catch (Exception)
                {
                    return CDelegateCommand.CommandDisabled;
                }
            }
        }

        public IDelegateCommand LicenceCopyCommand
        {
            get
            {
                try
                {
                    LicenceListViewModel oLicenceListViewModel = LicenceListViewModelGet();
                    return oLicenceListViewModel == null ? CDelegateCommand.CommandDisabled : oLicenceListViewModel.CopyCommand;
                }
                catch (Exception)
                {
                    return CDelegateCommand.CommandDisabled;
                }
            }
        }

        public IDelegateCommand LicenceDeleteCommand
        {
            get
            {
                try
                {
                    LicenceListViewModel oLicenceListViewModel = LicenceListViewModelGet();
                    return oLicenceListViewModel == null ? CDelegateCommand.CommandDisabled : oLicenceListViewModel.DeleteCommand;
                }
                catch (Exception)
                {
                    return CDelegateCommand.CommandDisabled;
                }
            }
        }

        // Bindable Properties and Commands - View / Extras / Help
        public IDelegateCommand ViewZoomCommand { get; protected set; }

        public IDelegateCommand OptionsCommand { get; protected set; }
        /// <summary>
        /// Shows the options dialog, then force-closes all stacked views and gives the root list
        /// the connection's current command before refreshing. The dialog's result is not checked,
        /// so this reload also happens after a cancel. Startup failures land here, so this is also
        /// where the list first gets a command when loading failed.
        /// </summary>
        private void OptionsCommandExecute(object oParam)
        {
            try
            {
                OptionsDialogViewModel oOptionsDialogViewModel = new OptionsDialogViewModel();
                DialogHelper oDialogHelper = new DialogHelper();
                oDialogHelper.DialogShow(oOptionsDialogViewModel);

                while (m_oViewModelList.Count > 0)
                {
                    ViewModelCloseCallback(this, new ViewCloseEventArgs(true));
                }
                // After the loop the root is active, so this cast holds.
                LicenceListViewModel oLicenceListViewModel = (LicenceListViewModel)m_oViewModelActive;
                oLicenceListViewModel.DatabaseCommandSet(((App)Application.Current).m_oDatabaseConnection.CommandGet());
                oLicenceListViewModel.Refresh();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// False before the window has loaded, when no view is set yet.
        /// </summary>
        private bool OptionsCommandEnabledCheck(object oParam)
        {
            return m_oViewModel != null && m_oViewModel.GetType() == typeof(LicenceListViewModel);
        }

        public IDelegateCommand AboutCommand { get; protected set; }
        /// <summary>
        /// Exceptions from the about dialog are swallowed without a message.
        /// </summary>
        private void AboutCommandExecute(object oParam)
        {
            try
            {
                AboutDialogViewModel oAboutDialogViewModel = new AboutDialogViewModel();
                DialogHelper oDialogHelper = new DialogHelper();
                oDialogHelper.DialogShow(oAboutDialogViewModel);
            }
            catch (Exception) { }
        }
    }
}
