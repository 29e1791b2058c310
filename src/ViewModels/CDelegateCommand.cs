/*
 * Wraps an execute delegate and an optional enabled-check delegate as a command. Listeners ask for
 * the enabled state again only after EnabledChangedRaise signals a change.
 */
using System;

namespace IxtaVia.ViewModels
{
    public class CDelegateCommand : IDelegateCommand
    {
        private readonly Action<object> m_oFunctionExecute;
        private readonly Func<object, bool> m_oFunctionEnabledCheck;

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Shared command that is never enabled, for menu items without an active target.
        /// </summary>
        public static IDelegateCommand CommandDisabled { get; } = new CDelegateCommand(oParam => { }, oParam => false);

        public CDelegateCommand(Action<object> functionExecute) : this(functionExecute, null)
        {
        }

        public CDelegateCommand(Action<object> functionExecute, Func<object, bool> functionEnabledCheck)
        {
            m_oFunctionExecute = functionExecute;
            m_oFunctionEnabledCheck = functionEnabledCheck;
        }

        public bool CanExecute(object oParam)
        {
            try
            {
                // Without a check the command is always enabled, and a check that throws makes it
                // disabled.
                return m_oFunctionEnabledCheck == null || m_oFunctionEnabledCheck(oParam);
            }
            catch (Exception) { }
            return false;
        }

        public void Execute(object oParam)
        {
            m_oFunctionExecute(oParam);
        }

        /// <summary>
        /// Call this after any state the check reads has changed, so that listeners query
        /// CanExecute again.
        /// </summary>
        public void EnabledChangedRaise()
        {
            try
            {
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception) { }
        }
    }
}
