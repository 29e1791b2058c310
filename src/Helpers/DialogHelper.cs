using IxtaVia.Resources;
using IxtaVia.Views;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace IxtaVia.Helpers
{
    /// <summary>
    /// Opens modal dialogs, message boxes and file pickers, each owned by the window on top of a
    /// stack so they stack correctly.
    /// </summary>
    public class DialogHelper : IDialogHelper
    {
        #region Dialogclose helper attached property and Parent Window stack for handling dialogs and show MessageBox
        /// <summary>
        /// Bottom entry is the main window; each open dialog is pushed on top and popped when it
        /// closes.
        /// </summary>
        private static ConcurrentStack<Window> m_oWindowStack;
        public static readonly DependencyProperty m_bDialogCloseProperty;
        #endregion

        #region Static Constructor and Attachedproperty
        /// <summary>DialogHelper static constructor</summary>
        static DialogHelper()
        {
            // Dialogclose attached property registration
            m_bDialogCloseProperty = DependencyProperty.RegisterAttached("m_bDialogClose", typeof(bool), typeof(DialogHelper), new PropertyMetadata(false, DialogCloseCallback));

            // stack for show dialog - first window is main window
            m_oWindowStack = new ConcurrentStack<Window>();
            // Runs on first use of the type, so Application.Current.MainWindow must already be
            // assigned by then, or null becomes the bottom entry.
            m_oWindowStack.Push(Application.Current.MainWindow);
        }
        #endregion

        #region Attachedproperty m_bDialogClose (get/set)
        /// <summary>m_bDialogClose attached Property of ViewModel</summary>
        public static bool Getm_bDialogClose(DependencyObject oObject)
        {
            return (bool)oObject.GetValue(m_bDialogCloseProperty);
        }

        /// <summary>m_bDialogClose attached Process of the ViewModel</summary>
        public static void Setm_bDialogClose(DependencyObject oObject, bool bValue)
        {
            oObject.SetValue(m_bDialogCloseProperty, bValue);
        }
        #endregion

        #region Attachedproperty DialogCloseCallback (private static)
        /// <summary>m_bDialogClose liefert true - Dialog soll geschlossen werden (private static)</summary>
        private static void DialogCloseCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                // The callback fires only when the value changes, so a second Quit on an object
                // still flagged true does nothing.
                if ((bool)oEventArgs.NewValue)
                {
                    Window oWindow = (Window)oObject;

                    // current Dialog is topof stack?
                    if (m_oWindowStack.TryPeek(out Window oParentWindow) && oWindow == oParentWindow)
                    {
                        oWindow.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("DialogHelper - private static void DialogCloseCallback(DependencyObject oObject, DependencyPropertyChangedEventArgs oEventArgs) - Exception => {0}", ex.Message);
            }
        }
        #endregion

        #region Dialog show und cursor revert and eventhandler
        /// <summary>Show Dialog via DialogView</summary>
        public void DialogShow(ViewModels.CViewModelDialogBase oViewModel)
        {
            // Show Dialog
            try
            {
                // Cursor = Wait
                Mouse.OverrideCursor = Cursors.Wait;
                // Dialog erstellen
                DialogView oDialogView = new DialogView()
                {
                    // Set DataContext - Datacontext ist das Viewmodel
                    DataContext = oViewModel
                };

                // fetch current main window as owner of the dialog
                if (m_oWindowStack.TryPeek(out Window oParent))
                {
                    // The owner is the current top, so a dialog opened from another dialog stays
                    // in front of it.
                    oDialogView.Owner = oParent;
                }
                // set taskbar visible false - do not show in windows taskbar
                oDialogView.ShowInTaskbar = false;
                // set current dialog window to actual owner
                m_oWindowStack.Push(oDialogView);

                // event handler registration
                oDialogView.Closing += DialogClosingHandler;
                // closed event handler, if dialog is loaded
                oDialogView.Loaded += DialogLoadedHandler;

                // Show the dialog
                oDialogView.ShowDialog();
            }
            catch (Exception ex)
            {
                Debug.WriteLine("DialogHelper - void DialogShow(CViewModelDialogBase oViewModel) - Exception => {0}", ex.Message);
                // A dialog that failed to show leaves the stack, so it owns no later dialog.
                if (m_oWindowStack.TryPeek(out Window oTop) && oTop.DataContext == oViewModel)
                    m_oWindowStack.TryPop(out oTop);
                // Cursor = default
                CursorRevert();
            }
        }

        /// <summary>Revert cursor (default cursor with null)</summary>
        private void CursorRevert()
        {
            Mouse.OverrideCursor = null;
        }

        /// <summary>Event handling when dialog is loaded</summary>
        private void DialogLoadedHandler(object oSender, RoutedEventArgs oEventArgs)
        {
            // set cursort - default
            try
            {
                ((DialogView)oSender).Dispatcher.BeginInvoke(new Action(CursorRevert), System.Windows.Threading.DispatcherPriority.Loaded);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("DialogHelper - void DialogLoadedHandler(object oSender, RoutedEventArgs oEventArgs) - Exception => {0}", ex.Message);
            }
        }

        /// <summary>Private EventHandler for DialogHelper - for the case Window is closing by using the Window X-Button</summary>
        private void DialogClosingHandler(object oSender, CancelEventArgs oEventArgs)
        {
            // close window stack clean up
            try
            {
                // Runs for every close attempt, whether from the Quit command or the title bar X.
                bool bClosed = false;
                // get current window from event argument oSender
                Window oWindow = (Window)oSender;

                // compare current window and get window from stack if same window as current oSender == oWindow pop current same window
                if (m_oWindowStack.TryPeek(out Window oParent) && oWindow == oParent && m_oWindowStack.TryPop(out oParent))
                {
                    // Pop only when the closing window is on top, so the stack keeps matching the
                    // nesting of open dialogs.
                    bClosed = true;
                }

                // close window via X-Button to clean up m_bDialogClose attached property
                if (!bClosed)
                {
                    try
                    {
                        // This eventhandler handles closing also when application is closed, reset attached property for closing dialog when main window X-button is clicked
                        oEventArgs.Cancel = true;
                        // The flag lives on the window's view model
                        typeof(ViewModels.CViewModelDialogBase).GetProperty("m_bDialogClose", typeof(bool)).SetValue(oWindow.DataContext, false);
                    }
                    catch (Exception)
                    {
                        // exception ignored - possible at the end of the application
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("DialogHelper - void DialogClosingHandler(object oSender, CancelEventArgs oEventArgs) - Exception => {0}", ex.Message);
            }
        }
        #endregion

        #region static MessageBox Show
        /// <summary>Message box with current owner / MainWindow and title MainWindow - MessageBoxImage and MessageResult</summary>
        public MessageBoxResult MessageBoxShow(string strContent, MessageBoxButton oButtons, MessageBoxImage oImage, MessageBoxResult oResultDefault)
        {
            // current owner window
            try
            {
                // With no window on the stack, the main window becomes the owner.
                if (!m_oWindowStack.TryPeek(out Window oParent))
                {
                    oParent = Application.Current.MainWindow;
                }
                // Message box as dialog
                return (MessageBoxShow(oParent, strContent, Application.Current.MainWindow.Title, oButtons, oImage, oResultDefault));
            }
            catch (Exception ex)
            {
                Debug.WriteLine("DialogHelper - static MessageBoxShow(string strContent, MessageBoxButton oButtons, MessageBoxImage oImage, MessageBoxResult oResultDefault) - Exception => {0}", ex.Message);
            }
            // Cancel is returned when the box could not be shown, so callers treat a failure like
            // a dismissal.
            return (MessageBoxResult.Cancel);
        }

        /// <summary>Message box with owner, title - MessageBoxImage and MessageResult</summary>
        public MessageBoxResult MessageBoxShow(Window oOwner, string strContent, string strTitle, MessageBoxButton oButtons, MessageBoxImage oImage, MessageBoxResult oResultDefault)
        {
            return (MessageBox.Show(oOwner, strContent, strTitle, oButtons, oImage, oResultDefault)); 
        }
        #endregion

        #region File Dialogs
        /// <summary>FileDialog Open file for reading data - extension default and filter</summary>
        public string DialogFileOpenShow(string strTitle, string strFilenameDefault, string strExtensionDefault, string strFilter, string strDirectoryInitial = "", bool bExclusive = true)
        {
            // Null means cancelled or failed; callers cannot tell the two apart.
            string strFileOpenName = null;
            try
            {
                // FileDialog options
                Microsoft.Win32.OpenFileDialog oFileDialog = new Microsoft.Win32.OpenFileDialog();
                oFileDialog.FileName = strFilenameDefault;
                oFileDialog.DefaultExt = strExtensionDefault;
                oFileDialog.Filter = strFilter;
                oFileDialog.Multiselect = false;
                oFileDialog.CheckFileExists = true;
                oFileDialog.CheckPathExists = true;
                oFileDialog.Title = strTitle;
                oFileDialog.ValidateNames = bExclusive;
                // An empty string leaves the starting folder to the dialog itself.
                oFileDialog.InitialDirectory = strDirectoryInitial;

                // get current show FileDialog owner window - mainwindow if no current dialog open
                if (!m_oWindowStack.TryPeek(out Window oOwnerWindow))
                {
                    oOwnerWindow = Application.Current.MainWindow;
                }

                // show FileDialog
                Nullable<bool> bFileSelected = oFileDialog.ShowDialog(oOwnerWindow);

                // Process open file dialog box results
                if (bFileSelected == true)
                {
                    strFileOpenName = oFileDialog.FileName;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("DialogHelper - static void DialogFileOpenShow(out string strFileOpenName) - Exception => {0}", ex.Message);
                strFileOpenName = null;
            }
            return (strFileOpenName);
        }

        /// <summary>FileDialog Save file for write data - extensions default and filter</summary>
        public string DialogFileSaveShow(string strTitle, string strFilenameDefault, string strExtensionDefault, string strFilter, bool bExclusive = true)
        {
            string strFileSaveName = null;
            // FileDialog options
            try
            {
                Microsoft.Win32.SaveFileDialog oFileDialog = new Microsoft.Win32.SaveFileDialog();
                oFileDialog.FileName = strFilenameDefault;
                oFileDialog.DefaultExt = strExtensionDefault;
                oFileDialog.Filter = strFilter;
                // A file that does not exist yet may be named, since this picks a target to write.
                oFileDialog.CheckFileExists = false;
                oFileDialog.CheckPathExists = true;
                oFileDialog.Title = strTitle;
                oFileDialog.ValidateNames = bExclusive;

                // get current show FileDialog owner window - mainwindow if no current dialog open
                if (!m_oWindowStack.TryPeek(out Window oOwnerWindow))
                {
                    oOwnerWindow = Application.Current.MainWindow;
                }

                // show FileDialog
                Nullable<bool> bFileSelected = oFileDialog.ShowDialog(oOwnerWindow);

                // Process open file dialog box results
                if (bFileSelected == true)
                {
                    strFileSaveName = oFileDialog.FileName;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("DialogHelper - static void DialogFileSaveShow(out string strFileSaveName) - Exception => {0}", ex.Message);
                strFileSaveName = null;
            }
            return (strFileSaveName);
        }
        #endregion
    }
}
