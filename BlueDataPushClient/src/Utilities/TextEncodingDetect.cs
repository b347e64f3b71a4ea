/*
 * Classifies the first size bytes of a buffer. A leading UTF-8 BOM wins; otherwise the bytes are
 * walked as UTF-8 sequences. Any malformed or cut-off sequence gives Ansi, all single bytes give
 * Ascii, and anything else gives UTF8_NOBOM.
 */
namespace BlueDataPushClient.Utilities
{
    /// <summary>
    /// Tells the encoding of a text file's bytes: a UTF-8 BOM, valid UTF-8 without BOM, plain ASCII or other (ANSI)
    /// </summary>
    public class TextEncodingDetect
    {
        public enum Encoding
        {
            None,
            Ascii,
            Ansi,
            UTF8_BOM,
            UTF8_NOBOM
        }

        public Encoding DetectEncoding(byte[] buffer, int size)
        {
            if (buffer == null || size == 0)
            {
                return Encoding.None;
            }

            if (size >= 3 && buffer[0] == 0xEF && buffer[1] == 0xBB && buffer[2] == 0xBF)
            {
                return Encoding.UTF8_BOM;
            }

            bool onlyAscii = true;
            int i = 0;
            while (i < size)
            {
                byte b = buffer[i];
                // The lead byte gives the count of continuation bytes: 0xxxxxxx none, 110xxxxx
                // one, 1110xxxx two, 11110xxx three. A stray continuation byte or a higher lead
                // gives -1; for example 0xC3 0xA9 is one two-byte sequence.
                int following = b < 0x80 ? 0 : (b & 0xE0) == 0xC0 ? 1 : (b & 0xF0) == 0xE0 ? 2 : (b & 0xF8) == 0xF0 ? 3 : -1;
                // A sequence cut off by the end of size also counts as Ansi.
                if (following < 0 || i + following >= size)
                {
                    return Encoding.Ansi;
                }
                for (int j = 1; j <= following; j++)
                {
                    if ((buffer[i + j] & 0xC0) != 0x80)
                    {
                        return Encoding.Ansi;
                    }
                }
                onlyAscii &= following == 0;
                i += following + 1;
            }

            return onlyAscii ? Encoding.Ascii : Encoding.UTF8_NOBOM;
        }
    }
}
