using IxtaVia.Resources;
using IxtaVia.ViewModels;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Forms = System.Windows.Forms;

namespace IxtaVia.Helpers
{
    /// <summary>
    /// Context help: F1 on any element with a topic opens that page of the help file, and
    /// HelpCommand opens a topic given as a parameter.
    /// </summary>
    public static class HelpHelper
    {
        /// <summary>Help Attached Dependency</summary>
        public static readonly DependencyProperty HelpTopicProperty;

        #region static constructor and Helpers - Attached dependency property and Commandbinding
        /// <summary>static constructor of the helper class registration</summary>
        static HelpHelper()
        {
            // dependency registration
            HelpTopicProperty = DependencyProperty.RegisterAttached("HelpTopic", typeof(string), typeof(HelpHelper));

            // If registration fails here, HelpCommand stays null and F1 is not bound.
            try
            {
                // Commandbinding for main frame element
                CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(ApplicationCommands.Help, ShowHelpExecute, ShowHelpEnabledCheck));

                // delegate command for helpshow topic IDS_HELP_TOPIC_ return IDS_HELP_TOPIC_
                HelpCommand = new CDelegateCommand(HelpCommandExecute, HelpCommandEnabledCheck);
            }
            // exception ignored - design time
            catch (Exception)
            { 
            }
        }
        #endregion

        #region Function GetHelpTopic and SetHelpTopic and ShowHelp
        /// <summary>Get help string</summary>
        public static string GetHelpTopic(DependencyObject oObject)
        {
            return (string)oObject.GetValue(HelpTopicProperty);
        }

        /// <summary>Set help string</summary>
        public static void SetHelpTopic(DependencyObject oObject, string value)
        {
            oObject.SetValue(HelpTopicProperty, value);
        }

        /// <summary>Starts chm file table of content</summary>
        public static void ShowHelpTableOfContents()
        {
            try
            {
                // Call help file
                Forms.Help.ShowHelp(null, "PRILALIN-Print.chm", Forms.HelpNavigator.TableOfContents);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("HelpHelper - static void ShowHelpTableOfContents() - Exception => {0}", ex.Message);
            }
        }

        /// <summary>Helptopic Navigator for starting HTML topics from chm file</summary>
        public static void ShowHelpTopic(string strHelpTopic) 
        {
            // helptopic -> htm name
            try
            {
                // strip all trailing instances of a character from the helptopic
                strHelpTopic = strHelpTopic.TrimEnd(new char[]{ '.' });
                // Call help file with helptopic
                Forms.Help.ShowHelp(null, "PRILALIN-Print.chm", Forms.HelpNavigator.Topic, strHelpTopic + ".htm");
            }
            // ignore exception for development because the helpfile is not existing on first method call
            catch
            {
                // show missing help Dialog
                DialogHelper oDialogHelper = new DialogHelper();
                oDialogHelper.MessageBoxShow(Message.IDS_ERROR_HELP_NOT_AVAILABLE, MessageBoxButton.OKCancel, MessageBoxImage.Hand, MessageBoxResult.OK);
            }
        }
        #endregion

        #region Event handlers
        /// <summary>Help is enabled when attached property is set</summary>
        private static void ShowHelpEnabledCheck(object oSender, CanExecuteRoutedEventArgs oEventArgs)
        {
            // Check attached property Help String is set
            try
            {
                // Elements without a topic leave CanExecute false, so the query bubbles on to the
                // nearest ancestor that has one.
                if (GetHelpTopic(oSender as FrameworkElement) != null)
                {
                    oEventArgs.CanExecute = true;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("HelpHelper - private static void ShowHelpEnabledCheck(object oSender, CanExecuteRoutedEventArgs oEventArgs) - Exception => {0}", ex.Message);
            }
        }

        /// <summary>Help executer from attached property</summary>
        private static void ShowHelpExecute(object oSender, ExecutedRoutedEventArgs oEventArgs)
        {
            // Show help attached property
            try
            {
                ShowHelpTopic(GetHelpTopic(oSender as FrameworkElement));
            }
            catch (Exception ex)
            {
                Debug.WriteLine("HelpHelper - private static void ShowHelpExecute(object oSender, ExecutedRoutedEventArgs oEventArgs) {0}", ex.Message);
            }
        }
        #endregion

        #region IDelegate Commands and IStaticHelper
        /// <summary>Help Open</summary>
        public static IDelegateCommand HelpCommand { get; private set; }

        /// <summary>Help Open - Execute - Static</summary>
        private static void HelpCommandExecute(object oParam)
        {
            // 'oParam' = 'IDS_HELP'
            try
            {
                ShowHelpTopic((string)oParam);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("HelpHelper - private static void HelpCommandExecute(object oParam) - Exception => {0}", ex.Message);
            }
        }

        /// <summary>Help Open - Enabled - Static</summary>
        private static bool HelpCommandEnabledCheck(object oParam)
        {
            // enabled for string parameters only
            return (oParam != null && oParam.GetType() == typeof(string));
        }
        #endregion
    }
}
