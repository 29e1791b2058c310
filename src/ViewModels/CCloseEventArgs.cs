/*
 * Carries event data between view models and the main window. Open events hand over the view model
 * to show. Close events carry a force flag in, and the close handler sets bCancelled when the view
 * refuses to close.
 */
using System;

namespace IxtaVia.ViewModels
{
    public class ViewOpenEventArgs : EventArgs
    {
        public CViewModelBase oViewModel;

        public ViewOpenEventArgs(CViewModelBase oViewModel)
        {
            this.oViewModel = oViewModel;
        }
    }

    public class ViewCloseEventArgs : EventArgs
    {
        public bool bCancelled;
        public bool bCloseForce;

        public ViewCloseEventArgs()
        {
            bCancelled = false;
            bCloseForce = false;
        }

        public ViewCloseEventArgs(bool bCloseForce)
        {
            bCancelled = false;
            this.bCloseForce = bCloseForce;
        }
    }
}
