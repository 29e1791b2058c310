/*
 * Attaches an ICommand to a CheckBox. On each click it copies the box's checked state into the
 * m_bSelected flag of the box's LicenceListItemViewModel, then runs the command with no parameter.
 * A static anchor remembers the last clicked item. On Shift+click the code walks up the visual
 * tree to the enclosing DataGrid and gives the same state to every displayed item from the anchor
 * to the clicked one. The anchor is one static field shared by every checkbox that uses this
 * behaviour.
 */
using IxtaVia.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;


namespace IxtaVia.Helpers
{
    public static class GridSelectionAttachedBehaviour
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(GridSelectionAttachedBehaviour), new PropertyMetadata(null, CommandChangedCallback));

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }


        /// <summary>
        /// Anchor of the Shift range: the item of the last handled click, kept across clicks and
        /// across grids. It is null until the first click.
        /// </summary>
        private static LicenceListItemViewModel m_oModelLast = null;


        /// <summary>
        /// Only CheckBox targets get the Click handler; removing it first on a changed value avoids
        /// a second subscription.
        /// </summary>
        private static void CommandChangedCallback(DependencyObject oDependencyObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                CheckBox oCheckbox = oDependencyObject as CheckBox;
                if (oCheckbox != null)
                {
                    if (oEventArgs.OldValue != null)
                    {
                        oCheckbox.Click -= MouseClickCallback;
                    }

                    if (oEventArgs.NewValue != null)
                    {
                        oCheckbox.Click += MouseClickCallback;
                    }
                }
            }
            catch (Exception)
            {
            }
        }




        /// <summary>
        /// Click is raised after the box has toggled, so IsChecked already holds the new state; an
        /// indeterminate (null) state counts as unchecked. A click on a box whose DataContext is
        /// not a LicenceListItemViewModel, or that has no command, is ignored and leaves the anchor
        /// unchanged.
        /// </summary>
        private static void MouseClickCallback(object oSender, EventArgs oEventArgs)
        {
            try
            {
                CheckBox oCheckbox = oSender as CheckBox;
                if (oCheckbox != null)
                {
                    LicenceListItemViewModel oModel = oCheckbox.DataContext as LicenceListItemViewModel;

                    if (oModel != null)
                    {
                        ICommand oCommand = oCheckbox.GetValue(CommandProperty) as ICommand;

                        if (oCommand != null)
                        {
                            bool bSelected = oCheckbox.IsChecked.GetValueOrDefault();
                            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift) && m_oModelLast != null)
                            {
                                // Climbs visual parents until it finds a DataGrid. If there is no
                                // visual parent the walk ends with null, so no range is applied
                                // and only the clicked item changes.
                                DependencyObject oParent = oCheckbox;
                                while (oParent != null && oParent is DataGrid == false)
                                {
                                    DependencyObject oParentCandidate = System.Windows.Media.VisualTreeHelper.GetParent(oParent);
                                    if (oParentCandidate != null)
                                    {
                                        oParent = oParentCandidate;
                                    }
                                    else
                                    {
                                        FrameworkElement oParentElementCandidate = oParent as FrameworkElement;
                                        if (oParentElementCandidate != null)
                                        {
                                            oParent = oParentElementCandidate.Parent;
                                        }

                                        FrameworkContentElement oParentContentElement = oParent as FrameworkContentElement;
                                        if (oParentContentElement != null)
                                        {
                                            oParent = oParentContentElement.Parent;
                                        }

                                        oParent = null;
                                    }
                                }

                                DataGrid oDataGrid = oParent as DataGrid;
                                // Items[0] checks the item type. Items follows the grid's current
                                // sort and filter, so the range is the displayed one. An anchor
                                // no longer shown, as after a reload, opens no range.
                                if (oDataGrid != null && oDataGrid.Items[0] is LicenceListItemViewModel && oDataGrid.Items.Contains(m_oModelLast))
                                {
                                    // One pass in display order: the first endpoint met turns
                                    // bFound on, the rows after it are set, and the second
                                    // endpoint stops the loop. Example: with rows A, B, C, D,
                                    // anchor B and a click on D, the loop sets B, C and D.
                                    // Clicking B again sets B and breaks at once, since both
                                    // endpoints are the same item. Which endpoint comes first does
                                    // not matter.
                                    bool bFound = false;
                                    foreach (object oItem in oDataGrid.Items)
                                    {
                                        if (oItem == oModel || oItem == m_oModelLast)
                                        {
                                            ((LicenceListItemViewModel)oItem).m_bSelected = bSelected;

                                            if (oModel == m_oModelLast || bFound)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                bFound = true;
                                            }
                                        }
                                        else
                                        {
                                            if (bFound)
                                            {
                                                LicenceListItemViewModel oCurrentModel = oItem as LicenceListItemViewModel;
                                                if (oCurrentModel != null)
                                                {
                                                    oCurrentModel.m_bSelected = bSelected;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // The clicked item is set even without Shift or when no range applied.
                            // The anchor then moves to this item, so the next Shift+click ranges
                            // from here.
                            oModel.m_bSelected = bSelected;
                            m_oModelLast = oModel;

                            // The command runs only after every flag is written and gets no
                            // parameter, so it has to read the selection from the items
                            // themselves.
                            oCommand.Execute(null);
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
