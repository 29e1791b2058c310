/*
 * Turns an image into a byte array, either from a file on disk or from a resource built into the
 * executing assembly; both methods return null on any failure rather than throwing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Resources;

namespace IxtaVia.Helpers
{
    internal static class ImageHelper
    {
        /// <summary>Load Imagefilepath entire filename to byte array by using the filepath</summary>
        public static byte[] ImagePathLoad(string strImagePath)
        {
            try
            {
                // check image is ok = no exception
                if (strImagePath != "")
                {
                    // Decoding with System.Drawing checks that the file really is an image before
                    // its raw bytes are read; the Image is disposed at once so the file is not
                    // held open.
                    Image.FromFile(strImagePath).Dispose();
                    return (File.ReadAllBytes(strImagePath));
                }
                else
                {
                    // An empty path returns null here; a null path passes this check, makes
                    // Image.FromFile throw, and also ends as null through the catch.
                    return (null);
                }
            }
            catch (Exception)
            {
                return (null);
            }
        }

        /// <summary>Load Imagefilepath entire filename to byte array by using resource image</summary>
        public static byte[] ImageAssemblyPathLoad(string strImagePath)
        {
            try
            {
                string strApplicationName = Assembly.GetExecutingAssembly().GetName().Name;
                StreamResourceInfo oStreamResourceInfo = Application.GetResourceStream(new Uri(string.Format("pack://application:,,,/{0};component/{1}", strApplicationName, strImagePath), System.UriKind.Absolute));
                using (Stream oStream = oStreamResourceInfo.Stream)
                using (MemoryStream oMemoryStream = new MemoryStream())
                {
                    oStream.CopyTo(oMemoryStream);
                    return (oMemoryStream.ToArray());
                }
            }
            catch (Exception)
            {
                return (null);
            }
        }
    }
}
