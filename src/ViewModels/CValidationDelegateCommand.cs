/*
 * Couples a command's enabled state to validation: each time the given input view model raises
 * ErrorsChanged, the command re-raises its enabled-changed notification so bound controls query it
 * again.
 */
using System;
using System.ComponentModel;

namespace IxtaVia.ViewModels
{
    // helper class to improve reusability of input validation
    internal class CValidationDelegateCommand : CDelegateCommand
    {
        public CValidationDelegateCommand(Action<Object> functionExecute, Func<Object, bool> functionEnabledCheck, CViewModelInputBase oParent) : base(functionExecute, functionEnabledCheck)
        {
            try
            {
                oParent.ErrorsChanged += ValidationErrorsChangedCallback;
            }
            catch (Exception) { }
        }

        private void ValidationErrorsChangedCallback(Object oSender, DataErrorsChangedEventArgs oEventArgs)
        {
            EnabledChangedRaise();
        }
    }
}
