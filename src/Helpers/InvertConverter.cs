/*
 * A WPF binding converter that maps a number to its reciprocal in both directions, falling back to
 * 1 when the value cannot be inverted.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace IxtaVia.Helpers {
    class InvertConverter : IValueConverter {
        public object Convert(object oValue, Type oTargetType, object oParameter, CultureInfo oCulture) {
            // Only a boxed double unboxes here, so null or a boxed int reaches the catch. A value
            // of 0.0 gives Infinity, not an exception.
            try { return 1 / (double)oValue; }
            catch { return 1; }
        }
        public object ConvertBack(object oValue, Type oTargetType, object oParameter, CultureInfo oCulture) {
            // Taking the reciprocal twice gives back the original value, so the reverse conversion
            // reuses Convert.
            return Convert(oValue, oTargetType, oParameter, oCulture);
        }
    }
}
