/*
 * Gives the about dialog its resource title, content-driven sizing and a fixed width and height,
 * then runs the base Initialize.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using IxtaVia.Helpers;
using IxtaVia.Resources;
using System.ComponentModel.DataAnnotations;
using IxtaVia.Database;

namespace IxtaVia.ViewModels.Dialogs
{
    class AboutDialogViewModel:
        CViewModelDialogBase
    {
        public override string m_strTitle => ControlText.IDS_TITLE_DIALOG_ABOUT;

        public override SizeToContent m_oSizeToContent => SizeToContent.WidthAndHeight;
        /// <summary>
        /// The empty setters drop any assignment, so these always read 500 and 50.
        /// </summary>
        public override int m_nWidth { get => 500; set { } }
        public override int m_nHeight { get => 50; set { } }

        public AboutDialogViewModel()
        {
            Initialize();
        }
    }
}
