/*
 * Declares message boxes, modal view-model dialogs and file open and save pickers as an interface,
 * so callers depend only on these method signatures.
 */
using System.Windows;
using IxtaVia.ViewModels;

namespace IxtaVia.Helpers
{
    #region IDialogHelper Definition

    // Define Methods for custom MessageBox and FileDialogs.
    public interface IDialogHelper
    {
        MessageBoxResult MessageBoxShow(string strContent, MessageBoxButton oButtons, MessageBoxImage oImage, MessageBoxResult oResultDefault);
        /// <summary>
        /// Adds an owner window and a title to the plain message box overload.
        /// </summary>
        MessageBoxResult MessageBoxShow(Window oOwner, string strContent, string strTitle, MessageBoxButton oButtons, MessageBoxImage oImage, MessageBoxResult oResultDefault);

        void DialogShow(CViewModelDialogBase oViewModel);

        /// <summary>
        /// bExclusive is optional and defaults to false; the open dialog alone takes an initial
        /// directory.
        /// </summary>
        string DialogFileOpenShow(string strTitle, string strFilenameDefault, string strExtensionDefault, string strFilter, string strDirectoryInitial, bool bExclusive = false);
        string DialogFileSaveShow(string strTitle, string strFilenameDefault, string strExtensionDefault, string strFilter, bool bExclusive = false);

    }
    #endregion
}
