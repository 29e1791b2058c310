using System;
using System.IO;
using System.Text;

namespace IxtaVia.Helpers
{
    /// <summary>
    /// Guesses a text file's encoding from its byte order mark.
    /// </summary>
    internal class FileTXT
    {
        private FileTXT()
        {
            // static helper class = no instance
        }

        public static Encoding EncodingGet(string strFilePathName)
        {
            // Without a recognised mark, or on any error such as a missing file, the system's ANSI
            // code page encoding is returned.
            Encoding oFileEncoding = Encoding.Default;

            try
            {
                // Read byte array to find out which encoding was used (BOM=Byte order Mark)
                using (FileStream oFileStream = File.OpenRead(strFilePathName))
                {
                    // BOM of UTF32 => 4 bytes, UTF16 => 2 Byte, UTF8 => 3 Byte
                    byte[] bBom = new byte[4];
                    // Files shorter than four bytes keep the default, even when they begin with a
                    // two- or three-byte mark.
                    if (oFileStream.Read(bBom, 0, bBom.Length) == bBom.Length)
                    {
                        // UTF32 - UCS-4 Big endian
                        if (bBom[0] == 0x00 && bBom[1] == 0x00 && bBom[2] == 0xfe && bBom[3] == 0xff)
                        {
                            oFileEncoding = new UTF32Encoding(true, true);
                        }
                        // UTF32 - UCS-4 Little endian
                        else if (bBom[0] == 0xff && bBom[1] == 0xfe && bBom[2] == 0x00 && bBom[3] == 0x00)
                        {
                            oFileEncoding = Encoding.UTF32;
                        }
                        // UTF16 - UCS-2 Big endian
                        else if (bBom[0] == 0xfe && bBom[1] == 0xff)
                        {
                            oFileEncoding = Encoding.BigEndianUnicode;
                        }
                        // UTF16 - UCS-2 Little endian - Little endian encoding bytes are swapped compared to BigEndian
                        else if (bBom[0] == 0xff && bBom[1] == 0xfe)
                        {
                            // UCS-2 Little endian = Unicode in case of BitConverter.IsLittleEndian == true
                            oFileEncoding = Encoding.Unicode;
                        }
                        // UTF8 - [0]=EF [1]=BB [2]=BF - Encoding bytes are same as in BigEndian
                        else if (bBom[0] == 0xef && bBom[1] == 0xbb && bBom[2] == 0xbf)
                        {
                            oFileEncoding = Encoding.UTF8;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // exception ignored
            }

            return (oFileEncoding);
        }
    }
}
