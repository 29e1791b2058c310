/*
 * Saves and restores a DataGrid's column display order, width and sort direction through
 * RegistryHelper, under a subfolder named by an attached string property. The property's change
 * callback drives everything: going from null to a name loads the layout, and going from a name
 * back to null saves it under the old name. Each column's values are stored under its header text
 * followed by Index, Width or Sorting. Errors go to debug output and are swallowed, both per
 * column and per operation, so one failing column does not stop the rest.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace IxtaVia.Helpers
{
    internal class DataGridLayoutPersistenceAttachedBehaviour
    {
        #region DataGrid LayoutPersistence - Attached Property (public static)
        /// <summary>DataGridLayout Registry Folder - static getter</summary>
        public static string GetDataGridLayoutRegistryFolder(DependencyObject obj)
        {
            return (string)(obj.GetValue(DataGridLayoutRegistryFolderProperty));
        }

        /// <summary>DataGridLayout Registry Folder - static setter</summary>
        public static void SetDataGridLayoutRegistryFolder(DependencyObject obj, string value)
        {
            obj.SetValue(DataGridLayoutRegistryFolderProperty, value);
        }

        /// <summary>DataGridLayout Registry Folder - static registration</summary>
        public static readonly DependencyProperty DataGridLayoutRegistryFolderProperty =
            DependencyProperty.RegisterAttached("DataGridLayoutRegistryFolder", typeof(string), typeof(DataGridLayoutPersistenceAttachedBehaviour),
                new PropertyMetadata(null, DatagridLayoutRegistryFolderChangedCallback));
        #endregion

        #region EventHandler DataGrid Layout restore and store when registry folder has been changed
        /// <summary>DataGridLayout Registry Folder - setter and getter via DependencyObject</summary>
        private static void DatagridLayoutRegistryFolderChangedCallback(DependencyObject oDependencyObject, DependencyPropertyChangedEventArgs oEventArgs)
        {
            try
            {
                // The cast requires the property to be attached to a DataGrid; on any other
                // element it throws, and the catch below only logs it.
                DataGrid oDatagrid = (DataGrid)oDependencyObject;

                // restore saved datagrid layout
                if (oEventArgs.OldValue == null && oEventArgs.NewValue != null)
                {
                    // Only the null-to-name and name-to-null transitions act: changing from folder
                    // A directly to folder B neither saves to A nor loads from B.
                    GridLayoutLoad(oDatagrid, (string)oEventArgs.NewValue);
                }
                // store datagrid layout
                if (oEventArgs.OldValue != null && oEventArgs.NewValue == null)
                {
                    // NewValue is null here, so the layout is written under the folder name the
                    // grid had until now.
                    GridLayoutSave(oDatagrid, (string)oEventArgs.OldValue);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Exception => GridLayoutSave / GridLayoutLoad => {0}", ex.Message);
            }
        }
        #endregion

        #region Grid Layout Load and Save (private static)
        /// <summary>DataGridLayout Registry Folder - save Layout</summary>
        private static void GridLayoutSave(DataGrid oDataGrid, string strDataGridRegistryFolder)
        {
            // The helper is built with a fixed base path and the folder argument picks the
            // subfolder, so two grids with different folder names keep separate layouts.
            try
            {
                // CRegistryHelper instance
                RegistryHelper oRegistryHelper = new RegistryHelper("\\Nortetor-Verlag\\PRILALIN-Print\\1.0\\Grid");

                // Datagrid column name used as item name 
                string strItem = "";
                // Carries the sort direction encoded as 1 for ascending, -1 for descending and 0
                // for none, the same codes GridLayoutLoad decodes.
                int nItemValue = 0;

                // store DataGridLayout 
                foreach (DataGridColumn oItem in oDataGrid.Columns)
                {
                    // Each column has its own try, so a column whose header is not a string (the
                    // cast throws) is logged and skipped while the remaining columns are still
                    // saved.
                    try
                    {
                        // if Column visible
                        if (oItem.DisplayIndex >= 0)
                        {
                            // item name
                            strItem = (string)oItem.Header;
                            oRegistryHelper.RegistryValueSet(strItem + "Index", oItem.DisplayIndex, RegistryHelper.SearchMode.UserOnly, strDataGridRegistryFolder);
                            // Convert.ToInt32 rounds the rendered width to the nearest integer
                            // with ties to even, so 120.5 is stored as 120 and 121.5 as 122.
                            oRegistryHelper.RegistryValueSet(strItem + "Width", Convert.ToInt32(oItem.ActualWidth), RegistryHelper.SearchMode.UserOnly, strDataGridRegistryFolder);

                            // sorting
                            switch (oItem.SortDirection)
                            {
                                case ListSortDirection.Ascending:
                                    nItemValue = 1;
                                    break;

                                case ListSortDirection.Descending:
                                    nItemValue = -1;
                                    break;

                                default:
                                    nItemValue = 0;
                                    break;
                            }
                            oRegistryHelper.RegistryValueSet(strItem + "Sorting", nItemValue, RegistryHelper.SearchMode.UserOnly, strDataGridRegistryFolder);
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine("Exception => GridLayoutSave - Column Layout => {0}", ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Exception => GridLayoutSave => {0}", ex.Message);
            }
        }

        /// <summary>DataGridLayout Registry Folder - restore Layout</summary>
        private static void GridLayoutLoad(DataGrid oDataGrid, string strDataGridRegistryFolder)
        {
            // Any sort the view already has is cleared before the loop, so after loading only
            // columns stored with a nonzero sort code add sort descriptions.
            try
            {
                // CRegistryHelper instance
                RegistryHelper oRegistryHelper = new RegistryHelper("\\Nortetor-Verlag\\PRILALIN-Print\\1.0\\Grid");

                // Datagrid item name
                string strItem = "";
                // temp value
                int nItemValue = 0;

                // clear sorting
                oDataGrid.Items.SortDescriptions.Clear();

                // load DataGridLayout
                foreach (DataGridColumn oItem in oDataGrid.Columns)
                {
                    // Each read passes the column's current value as its default, so a column with
                    // nothing stored keeps its index and width. Writes use SearchMode.UserOnly
                    // while reads use UserFirst. The width comes back as a fixed pixel
                    // DataGridLength, replacing any star or auto width the column had.
                    try
                    {
                        // item name
                        strItem = (string)oItem.Header;
                        // restore index / current value as default
                        oItem.DisplayIndex = oRegistryHelper.RegistryValueIntGet(strItem + "Index", oItem.DisplayIndex, RegistryHelper.SearchMode.UserFirst, strDataGridRegistryFolder);
                        // restore datagrid width / current value as default
                        oItem.Width = new DataGridLength(oRegistryHelper.RegistryValueIntGet(strItem + "Width", Convert.ToInt32(oItem.ActualWidth), RegistryHelper.SearchMode.UserFirst, strDataGridRegistryFolder));
                        // restore sorting / no sorting as default
                        switch ((nItemValue = oRegistryHelper.RegistryValueIntGet(strItem + "Sorting", 0, RegistryHelper.SearchMode.UserFirst, strDataGridRegistryFolder)))
                        {
                            case 0:
                                oItem.SortDirection = null;
                                break;

                            // Sort descriptions are added in Columns collection order, not display
                            // order, so when two columns are stored as sorted, the one earlier in
                            // Columns becomes the primary key.
                            case 1:
                                oItem.SortDirection = ListSortDirection.Ascending;
                                // add sorting
                                oDataGrid.Items.SortDescriptions.Add(new SortDescription(oItem.SortMemberPath, ListSortDirection.Ascending));
                                break;

                            case -1:
                                oItem.SortDirection = ListSortDirection.Descending;
                                // add sorting
                                oDataGrid.Items.SortDescriptions.Add(new SortDescription(oItem.SortMemberPath, ListSortDirection.Descending));
                                break;

                            // Any other stored number is treated like 0 and leaves the column
                            // unsorted.
                            default:
                                oItem.SortDirection = null;
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine("Exception => GridLayoutLoad - Column Layout => {0}", ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Exception => GridLayoutLoad => {0}", ex.Message);
            }
        }
        #endregion
    }
}
