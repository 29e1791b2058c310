/*
 * Lets XAML bind an ICommand to a DataGrid through an attached property and runs that command on a
 * mouse double-click. Setting the property hooks or unhooks the grid's MouseDoubleClick handler.
 * The handler reads the command back from the sender and passes it the DataContext of the element
 * that was actually clicked. Elements other than a DataGrid accept the value but get no handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IxtaVia.ViewModels;

namespace IxtaVia.Helpers
{
    public static class DoubleClickCommandAttachedBehaviour
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(DoubleClickCommandAttachedBehaviour), new PropertyMetadata(null, CommandChangedCallback));

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        private static void CommandChangedCallback(DependencyObject oDependencyObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                DataGrid oDataGrid = oDependencyObject as DataGrid;
                if (oDataGrid != null)
                {
                    // Removing the handler when the value changes, before adding it again, keeps
                    // one handler per grid; setting the property to null only removes it.
                    if (oEventArgs.OldValue != null)
                    {
                        oDataGrid.MouseDoubleClick -= DoubleClickCallback;
                    }

                    if (oEventArgs.NewValue != null)
                    {
                        oDataGrid.MouseDoubleClick += DoubleClickCallback;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The parameter is the DataContext of the innermost clicked element, which inside a row is
        /// usually that row's item. If the source is not a FrameworkElement, or CanExecute returns
        /// false, nothing runs.
        /// </summary>
        private static void DoubleClickCallback(object oSender, MouseButtonEventArgs oEventArgs)
        {
            try
            {
                DependencyObject oDependencyObject = oSender as DependencyObject;
                if (oDependencyObject != null)
                {
                    ICommand oCommand = oDependencyObject.GetValue(CommandProperty) as ICommand;

                    if (oCommand != null)
                    {
                        FrameworkElement oSourceElement = oEventArgs.OriginalSource as FrameworkElement;
                        if (oSourceElement != null && oCommand.CanExecute(oSourceElement.DataContext))
                        {
                            oCommand.Execute(oSourceElement.DataContext);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
