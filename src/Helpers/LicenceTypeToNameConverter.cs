/*
 * WPF binding converter between a licence type number and its display text, both looked up through
 * ControlValuesHelper under the LicenceType node; failures return an empty string in one direction
 * and null in the other.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Data;

namespace IxtaVia.Helpers
{
    internal class LicenceTypeToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The bound value must be a boxed int; anything else, including null, makes the
                // cast throw, and the empty string is shown instead.
                return (new ControlValuesHelper().TextForValueGet("LicenceType", (int)value));
            }
            catch (Exception ex)
            {
                Debug.WriteLine("LicenceTypeToNameConverter - public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) - Exception => {0}", ex.Message);
                return ("");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                ControlValuesHelper oControlValuesHelper = new ControlValuesHelper();
                // Converting back searches the number/text pairs for the first one whose text
                // equals the edited string, and returns its number.
                KeyValuePair<int, string> oLicenceTypeElement = oControlValuesHelper.NodeItemsIntValueGet("LicenceType", false).Find(oValue => oValue.Value == (string)value);
                return (oLicenceTypeElement.Key);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("LicenceTypeToNameConverter - public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) - Exception => {0}", ex.Message);
                return (null);
            }
        }
    }
}
