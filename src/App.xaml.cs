/*
 * At startup, reads an integer setting from the registry and switches the whole process to
 * software-only WPF rendering when that value is non-zero, otherwise keeping default rendering. It
 * then runs the normal application startup and shows a splash image. Each step sits in its own
 * empty catch, so a registry or splash failure is ignored and startup continues.
 */
using System;
using System.Runtime;
using System.Windows;
using IxtaVia.Database;
using IxtaVia.Helpers;
using Microsoft.Win32;
using IxtaVia.Models.Licence.Dialogs;
using System.Drawing.Drawing2D;

namespace IxtaVia
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public DatabaseConnection m_oDatabaseConnection;
        public SettingsFontModel m_oSettingsFont;
        public SplashScreen m_oSplashScreen;
        public Models.Print.PrintSettings m_oPrintSettings;

        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                RegistryHelper rgHelp = new RegistryHelper(@"\Nortetor-Verlag\PRILALIN-Print\1.0");
                // The render mode is set before base.OnStartup so that it is in place before any
                // window is created and rendered.
                int iHWDisable = rgHelp.RegistryValueIntGet(@"HardwareAccelerationDisable", 0, RegistryHelper.SearchMode.UserFirst, @"\Settings");
                if (0 != iHWDisable)
                {
                    System.Windows.Media.RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
                }
                else
                {
                    System.Windows.Media.RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.Default;
                }
            }
            catch (Exception)
            { }

            base.OnStartup(e);

            try
            {
                m_oSplashScreen = new SplashScreen("Splash.png");
                // With autoClose true, WPF closes the splash by itself once the application has
                // finished loading; topMost keeps it above other windows until then.
                m_oSplashScreen.Show(true, true);
            }
            catch (Exception)
            { }
        }
    }
}
