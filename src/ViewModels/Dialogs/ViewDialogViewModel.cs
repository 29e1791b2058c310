/*
 * Shows and stores a switch that turns off hardware rendering for the whole process. At
 * construction the stored value is read from the application's registry Settings key, user scope
 * first. Changing the switch applies the render mode at once, and Save writes it back to the user
 * scope only.
 */
using IxtaVia.Helpers;
using IxtaVia.Resources;
using System;
using System.Runtime;
using System.Windows.Interop;
using System.Windows.Media;

namespace IxtaVia.ViewModels.Dialogs
{
    internal class ViewDialogViewModel : CViewModelDialogBase
    {
        #region Properties

        #region Inherited

        public override string m_strTitle
        {
            get
            {
                return ControlText.IDS_HEADER_OPTIONS_VIEW;
            }
        }

        #endregion Inherited

        public bool m_bHardwareAccelerationDisable
        {
            get
            {
                return m_bHardwareAccelerationDisableStore;
            }
            set
            {
                // Only a real change touches the render mode. SoftwareOnly forces WPF software
                // rendering for the process; Default lets it use hardware again.
                if (PropertySet(ref m_bHardwareAccelerationDisableStore, value))
                {
                    try
                    {
                       if(value)
                        {
                            RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;
                        }
                       else
                        {
                            RenderOptions.ProcessRenderMode = RenderMode.Default;
                        }
                    }
                    catch (Exception) { }
                }
            }
        }
        private bool m_bHardwareAccelerationDisableStore;

        #endregion Properties

        #region Constructor

        public ViewDialogViewModel()
        {
            try
            {
                RegistryHelper oRegistryHelper;

                oRegistryHelper = new RegistryHelper(@"\Nortetor-Verlag\PRILALIN-Print\1.0");
                int nHardwareAccelerationDisable = oRegistryHelper.RegistryValueIntGet("HardwareAccelerationDisable", 0, RegistryHelper.SearchMode.UserFirst, @"\Settings");
                // Written to the field rather than the property, so loading does not change the
                // render mode. A missing value reads as the default 0 (acceleration on); any
                // nonzero value counts as disabled.
                m_bHardwareAccelerationDisableStore = nHardwareAccelerationDisable != 0;
            }
            catch (Exception) { }
        }

        #endregion Constructor

        #region Methods

        #region Inherited

        #region Public
        
        public override bool Save()
        {
            try
            {
                RegistryHelper oRegistryHelper;

                oRegistryHelper = new RegistryHelper(@"\Nortetor-Verlag\PRILALIN-Print\1.0");
                // Stored as 1 or 0. The base Save result is returned even when the registry write
                // throws.
                int nHardwareAccelerationDisable = m_bHardwareAccelerationDisableStore?1:0;
                oRegistryHelper.RegistryValueSet("HardwareAccelerationDisable", nHardwareAccelerationDisable, RegistryHelper.SearchMode.UserOnly, @"\Settings");
            }
            catch (Exception) { }
            return base.Save();
        }

        #endregion Public

        #endregion Inherited

        #endregion Methods
    }
}
