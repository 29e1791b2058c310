/*
 * Converts a bound byte array into a WPF BitmapImage for display. Null, any value that is not a
 * byte array, or an exception while building the image all give null. Converting back is not
 * supported.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Media.Imaging;

namespace IxtaVia.Helpers
{
    internal class BinaryImageConverter : System.Windows.Data.IValueConverter
    {
        object System.Windows.Data.IValueConverter.Convert(object oValue, Type oTargetType, object oParameter, CultureInfo oCulture)
        {
            try
            {
                if (oValue != null)
                {
                    // A string, stream or any other non-byte-array object gives null rather than
                    // an exception.
                    if (oValue.GetType() == typeof(byte[]))
                    {
                        MemoryStream oMemoryStream = new MemoryStream(oValue as byte[]);

                        BitmapImage oBitmapImage = new BitmapImage();
                        // StreamSource must be set between BeginInit and EndInit. The memory
                        // stream is handed to the image and is not disposed here.
                        oBitmapImage.BeginInit();
                        oBitmapImage.StreamSource = oMemoryStream;
                        oBitmapImage.EndInit();

                        return oBitmapImage;
                    }
                    else
                        return null;
                }
                else
                    return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        object System.Windows.Data.IValueConverter.ConvertBack(object oValue, Type oTargetType, object oParameter, CultureInfo oCulture)
        {
            throw new NotSupportedException();
        }
    }
}
