/*
 * Base for dialog view models: a bindable close flag, sizing properties, and Cancel and OK
 * commands. Derived classes must call Initialize to create the commands. OK runs ValidateInput,
 * Validate and Save in that order and sets the close flag only when all three pass; Cancel sets it
 * unconditionally. OK is re-evaluated against Validate whenever validation errors change.
 */
using System.Windows;

namespace IxtaVia.ViewModels
{
    public abstract class CViewModelDialogBase : CViewModelInputBase
    {
        public abstract string m_strTitle { get; }

        private bool m_bDialogCloseStore;

        /// <summary>
        /// Width and height default to 0 with ignoring setters, paired with
        /// SizeToContent.WidthAndHeight so dialogs size to content unless a subclass overrides
        /// them.
        /// </summary>
        public virtual int m_nWidth { get { return 0; } set { } }
        public virtual int m_nHeight { get { return 0; } set {} }
        public virtual SizeToContent m_oSizeToContent { get { return SizeToContent.WidthAndHeight; } }

        public bool m_bDialogClose
        {
            get { return m_bDialogCloseStore; }
            set { PropertySet(ref m_bDialogCloseStore, value); }
        }

        // methods
        protected void Initialize()
        {
            try
            {
                // Set on the backing field, so no change notification is raised during setup.
                m_bDialogCloseStore = false;

                CancelCommand = new CDelegateCommand(CancelCommandExecute);
                OKCommand = new CValidationDelegateCommand(OKCommandExecute, OKCommandEnabledCheck, this);
            }
            catch (System.Exception) { }
        }

        public virtual bool Validate()
        {
            return !HasErrors;
        }

        public virtual bool Save()
        {
            return true;
        }

        // Bindable Properties and Commands - Cancel / OK
        public IDelegateCommand CancelCommand { get; protected set; }
        private void CancelCommandExecute(object oParam)
        {
            m_bDialogClose = true;
        }

        public IDelegateCommand OKCommand { get; protected set; }
        private void OKCommandExecute(object oParam)
        {
            try
            {
                if (!ValidateInput())
                {
                    return;
                }
                if (!Validate())
                {
                    return;
                }
                if (!Save())
                {
                    return;
                }
                m_bDialogClose = true;
            }
            catch (System.Exception) { }
        }
        /// <summary>
        /// By default, enabled exactly when there are no validation errors; subclasses can tighten
        /// this by overriding Validate.
        /// </summary>
        public bool OKCommandEnabledCheck(object oParam)
        {
            return Validate();
        }
    }
}
