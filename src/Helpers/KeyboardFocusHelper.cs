using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace IxtaVia.Helpers
{
    /// <summary>
    /// Attached command that runs whenever the element, or anything inside it, gets keyboard focus.
    /// </summary>
    public static class KeyboardFocusHelper
    {
        #region Attached DependencyProperty
        /// <summary>KeyboardFocus - Attached Property (public static)</summary>
        public static ICommand GetKeyboardFocusCommand(DependencyObject obj)
        {
            return (ICommand)(obj.GetValue(KeyboardFocusCommandProperty));
        }

        /// <summary>KeyboardFocus - Attached Property (public static)</summary>
        public static void SetKeyboardFocusCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(KeyboardFocusCommandProperty, value);
        }

        /// <summary>KeyboardFocus - Register Attached Property</summary>
        public static readonly DependencyProperty KeyboardFocusCommandProperty =
            DependencyProperty.RegisterAttached("KeyboardFocusCommand", typeof(ICommand), typeof(KeyboardFocusHelper), 
                new PropertyMetadata(null, KeyboardFocusCommandPropertyChangedCallback));
        #endregion

        #region EventHandler watch for keyboardfocus in event-loop
        /// <summary>KeyboardFocus - EventHandler watch for keyboardfocus in event loop</summary>
        private static void KeyboardFocusCommandPropertyChangedCallback(DependencyObject oSender, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                // register for keyboardfocus changed in current element
                if (!(oSender is UIElement oElement))
                {
                    return;
                }

                // remove commandbinding
                if (oEventArgs.OldValue != null)
                {
                    // The old handler is removed before the new one is added, so changing the
                    // command never leaves two subscriptions. A new delegate to the same static
                    // method still matches the earlier one.
                    oElement.RemoveHandler(Keyboard.GotKeyboardFocusEvent, new RoutedEventHandler(KeyboardFocusChangedCallback));
                }

                // push commandbinding
                if (oEventArgs.NewValue != null)
                {
                    // GotKeyboardFocus bubbles, so focus moving to a child element also triggers
                    // this.
                    oElement.AddHandler(Keyboard.GotKeyboardFocusEvent, new RoutedEventHandler(KeyboardFocusChangedCallback));
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Exception Message => {0}", ex.Message);
            }
        }

        /// <summary>KeyboardFocus - EventHandler watch - if keyboardfocus in current element (event-loop), then look in current element fornavigate command and if, then go to current command</summary>
        private static void KeyboardFocusChangedCallback(object oSender, EventArgs oEventArgs)
        {
            try
            {
                // The sender is the element that carries the handler, so the command is read from
                // there and not from the focused child.
                if (!(oSender is DependencyObject oElement))
                {
                    return;
                }

                // retrieve commandbinding
                if (!(oElement.GetValue(KeyboardFocusCommandProperty) is ICommand oCommand))
                {
                    return;
                }

                //execute command
                if (oCommand.CanExecute(oEventArgs))
                {
                    oCommand.Execute(oEventArgs);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Exception => {0}", ex.Message);
            }
        }
        #endregion
    }
}
