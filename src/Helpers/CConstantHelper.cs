using System;
using System.Collections.Generic;

namespace IxtaVia
{
    public static class CConstantHelper
    {
        /// <summary>
        /// The range of SQL Server's datetime type.
        /// </summary>
        public static readonly DateTime c_oDateMin = new DateTime(1753, 1, 1);
        public static readonly DateTime c_oDateMax = new DateTime(9999, 12, 31);

        /// <summary>
        /// Marks a date that could not be parsed; it lies outside the range above.
        /// </summary>
        public static readonly DateTime c_oDateInvalid = DateTime.MinValue;

        public static readonly IEnumerable<int> c_oFontSizeValues = new int[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };
    }
}
