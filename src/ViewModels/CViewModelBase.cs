using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace IxtaVia.ViewModels
{
    /// <summary>
    /// Base of every view model: change notification and the open/close requests that
    /// CMainWindowViewModel handles for its view stack.
    /// </summary>
    public class CViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<ViewCloseEventArgs> ViewClose;
        public event EventHandler<ViewOpenEventArgs> ViewOpen;

        /// <summary>
        /// Returns whether the value changed; only a change is stored and notified.
        /// </summary>
        protected virtual bool PropertySet<T>(ref T oStorage, T oValue, [CallerMemberName] string strPropertyName = null)
        {
            try
            {
                if (object.Equals(oStorage, oValue))
                    return false;

                oStorage = oValue;
                PropertyChangedRaise(strPropertyName);
                return true;
            }
            catch (Exception) { }
            return false;
        }

        protected void PropertyChangedRaise(string strPropertyName)
        {
            try
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(strPropertyName));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Asks the main window to close this view. The handler may refuse through bCancelled.
        /// </summary>
        protected void ViewCloseRaise()
        {
            try
            {
                ViewClose?.Invoke(this, new ViewCloseEventArgs());
            }
            catch (Exception) { }
        }

        protected void ViewOpenRaise(CViewModelBase oViewModel)
        {
            try
            {
                ViewOpen?.Invoke(this, new ViewOpenEventArgs(oViewModel));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs when the view becomes the active one, at start and again when a view above it
        /// closes, so its data is read anew.
        /// </summary>
        public virtual void Load()
        {
            Refresh();
        }

        public virtual void Unload()
        {
        }

        public virtual void Refresh()
        {
        }

        public virtual bool Close()
        {
            return true;
        }

        public virtual bool Exit()
        {
            return true;
        }
    }
}
