/*
 * Provides one static command, created once in the static constructor, that asks DialogHelper to
 * close a dialog by setting its close attached property to true on the command parameter.
 */
using System.Windows;

namespace IxtaVia.Helpers
{
    public static class DialogCommandHelper
    {
        static DialogCommandHelper()
        {
            QuitCommand = new ViewModels.CDelegateCommand(QuitCommandExecute);
        }

        #region IDelegateCommand
        /// <summary>Dialogcommands - Quit Dialog</summary>
        public static ViewModels.IDelegateCommand QuitCommand { get; private set; }
        #endregion

        #region Commandevents
        /// <summary>Dialogcommands - ExitDialog Command Execute</summary>
        private static void QuitCommandExecute(object oParam)
        {
            // Attached property
            DialogHelper.Setm_bDialogClose((DependencyObject)oParam, true);
        }
        #endregion
    }
}
