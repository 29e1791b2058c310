/*
 * Lets the user pick, create or test the database file used by the application's shared
 * connection, and applies the choice on Save. The path is edited through m_strPathDatabase. Three
 * commands act on it: copy a new database and apply it at once, browse for an .mdf file, or test
 * it and report success. Save and the test command both go through DatabaseTest, which checks a
 * differing path on a temporary connection, so the shared one stays untouched until Save
 * reconnects it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Windows;
using IxtaVia.Database;
using IxtaVia.Helpers;
using IxtaVia.Resources;

namespace IxtaVia.ViewModels.Dialogs
{
    class DatabaseSelectDialogViewModel :
        CViewModelDialogBase
    {
        /// <summary>
        /// Shared connection taken from the App object; Save repoints and reconnects it, so the
        /// whole application follows the change.
        /// </summary>
        DatabaseConnection m_oDatabaseModel;
        string m_strPathDatabaseStore;

        public override string m_strTitle => ControlText.IDS_HEADER_DATABASE_PATH;

        /// <summary>
        /// A null, empty or whitespace-only path fails validation with the general required-field
        /// message.
        /// </summary>
        [Required(ErrorMessageResourceName = "IDS_ERROR_REQUIRED_GENERAL", ErrorMessageResourceType = typeof(Message))]
        public string m_strPathDatabase
        {
            get { return m_strPathDatabaseStore; }
            set { PropertySet(ref m_strPathDatabaseStore, value); }
        }
        public DatabaseSelectDialogViewModel()
        {
            // Any exception is swallowed, so a failure while reading the path leaves the commands
            // created after it unassigned.
            try
            {
                m_oDatabaseModel = ((App)Application.Current).m_oDatabaseConnection;
                // Starts from the active path, which Save later compares against to detect a
                // change.
                m_strPathDatabase = m_oDatabaseModel.DatabasePathGet();
                DatabaseNewCommand = new CDelegateCommand(DatabaseNewCommandExecute);
                DatabaseSelectCommand = new CDelegateCommand(DatabaseSelectCommandExecute);
                DatabaseTestCommand = new CDelegateCommand(DatabaseTestCommandExecute);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true when the current setup is already valid or the new path was applied, and
        /// false when the user declines a failed test or something throws.
        /// </summary>
        public override bool Save()
        {
            try
            {
                int nFrom = 1;
                // Unchanged path, live connection and matching version mean there is nothing to
                // apply, so no reconnect happens.
                if (m_oDatabaseModel.DatabasePathGet() == m_strPathDatabase && m_oDatabaseModel.ConnectionCheck() && m_oDatabaseModel.DatabaseVersionCheck(ref nFrom))
                {
                    return true;
                }
                // A failed test needs an explicit Yes to continue; No, Cancel or the default
                // Cancel return false with the connection left as it was.
                if (!DatabaseTest() && (new DialogHelper().MessageBoxShow(Message.IDS_WARNING_DATABASE, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel) != MessageBoxResult.Yes))
                {
                    return false;
                }
                // Order matters: the new path is set and persisted before the old connection
                // closes and the new one opens.
                m_oDatabaseModel.DatabasePathSet(m_strPathDatabase);
                m_oDatabaseModel.DatabasePathSave();
                m_oDatabaseModel.DatabaseDisconnect();
                m_oDatabaseModel.DatabaseConnect();
                // On a version mismatch the connection is closed, yet true is still returned, so
                // the new path remains stored.
                if (!m_oDatabaseModel.DatabaseVersionCheck(ref nFrom))
                {
                    m_oDatabaseModel.DatabaseDisconnect();
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        private bool DatabaseTest()
        {
            bool bResult = false;
            try
            {
                // A null path returns false with no message; an empty string goes on to the checks
                // below.
                if (m_strPathDatabase != null)
                {
                    if (m_oDatabaseModel.DatabasePathGet() == m_strPathDatabase && m_oDatabaseModel.ConnectionCheck())
                    {
                        //datenbank ist verbunden -> version testen
                        int nFrom = 1;
                        bResult = m_oDatabaseModel.DatabaseVersionCheck(ref nFrom);
                    }
                    else
                    {
                        //datenbank noch nicht verbunden -> alte version erlauben
                        DatabaseConnection oDatabaseModel = new DatabaseConnection();
                        oDatabaseModel.DatabasePathSet(m_strPathDatabase);
                        //try to connect
                        if (oDatabaseModel.DatabaseFileExistsCheck())
                        {
                            DialogHelper oDialogHelper = new DialogHelper();
                            (bool bConnected, string strError) = oDatabaseModel.DatabaseConnect();
                            if (bConnected)
                            {
                                //update
                                if (oDatabaseModel.DatabaseVersionCheckPreviousSupported() && oDialogHelper.MessageBoxShow(Message.IDS_WARNING_DATABASE_UPDATE, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel) == MessageBoxResult.Yes)
                                {
                                    oDatabaseModel.DatabaseVersionUpdate();
                                }
                                //check version
                                int nFrom = 1;
                                // Checked after the optional upgrade, so an accepted upgrade can
                                // turn the test into a pass.
                                if (oDatabaseModel.DatabaseVersionCheck(ref nFrom))
                                {
                                    bResult = true;
                                }
                                else
                                {
                                    // nFrom and the current version fill the message's first and
                                    // second placeholders.
                                    string strMessage = string.Format(Message.IDS_ERROR_DATABASE_VERSION, nFrom, DatabaseConnection.c_nDatabaseVersion);
                                    oDialogHelper.MessageBoxShow(strMessage, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK);
                                }
                                // The temporary connection is closed whether or not the version
                                // matched.
                                oDatabaseModel.DatabaseDisconnect();
                            }
                            else
                            {
                                oDialogHelper.MessageBoxShow(strError, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return bResult;
        }

        //create database
        public IDelegateCommand DatabaseNewCommand { get; protected set; }
        /// <summary>
        /// Asks for confirmation, defaulting to No; on Yes it copies a new database, makes its path
        /// current and applies it through Save, whose result is ignored.
        /// </summary>
        private void DatabaseNewCommandExecute(object oParam)
        {
            try
            {
                DialogHelper oDialogHelper = new DialogHelper();
                if (oDialogHelper.MessageBoxShow(Message.IDS_CONFIRMATION_DATABASE_CREATE, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    string strPathNewDatabase = null;
                    if (m_oDatabaseModel.DatabaseCopy(out strPathNewDatabase))
                    {
                        m_strPathDatabase = strPathNewDatabase;
                        Save();
                    }
                    else
                    {
                        oDialogHelper.MessageBoxShow(Message.IDS_ERROR_DATABASE_COPY, MessageBoxButton.OKCancel, MessageBoxImage.Error, MessageBoxResult.OK);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        //select database
        public IDelegateCommand DatabaseSelectCommand { get; protected set; }
        private void DatabaseSelectCommandExecute(object oParam)
        {
            try
            {
                DialogHelper oDialogHelper = new DialogHelper();
                string strInitialDirectory = "";
                // A null path also takes this branch, and Path.GetDirectoryName(null) yields null
                // as the start folder.
                if (m_strPathDatabase != "")
                {
                    strInitialDirectory = Path.GetDirectoryName(m_strPathDatabase);
                }
                else
                {
                    // With no path yet, browsing starts in a fixed subfolder of the user's
                    // Documents folder.
                    strInitialDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Nortetor-Verlag\\PRILALIN-Print");
                }
                string strFile = oDialogHelper.DialogFileOpenShow(m_strTitle, "", ".mdf", ControlText.IDS_FILE_DATABASE_FILE_TYPE + "|*.mdf", strInitialDirectory, false);
                // A cancelled or blank choice keeps the previous path.
                if (!string.IsNullOrWhiteSpace(strFile))
                {
                    m_strPathDatabase = strFile;
                }
            }
            catch (Exception)
            {
            }
        }

        //test connection
        public IDelegateCommand DatabaseTestCommand { get; protected set; }
        /// <summary>
        /// Only success is announced here; DatabaseTest shows its own errors, and a null path or
        /// missing file fails silently.
        /// </summary>
        private void DatabaseTestCommandExecute(object obj)
        {
            try
            {
                if (DatabaseTest())
                {
                    DialogHelper oDialogHelper = new DialogHelper();
                    oDialogHelper.MessageBoxShow(Message.IDS_INFORMATION_DATABASE_TEST_SUCCESSFUL, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
