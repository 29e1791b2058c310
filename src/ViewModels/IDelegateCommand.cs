/*
 * Extends WPF's ICommand with one extra parameterless method, EnabledChangedRaise.
 */
using System.Windows.Input;

namespace IxtaVia.ViewModels
{
    public interface IDelegateCommand : ICommand
    {
        void EnabledChangedRaise();
    }
}
