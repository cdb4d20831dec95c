/*
 * Detects a file's text encoding and converts between strings, ASCII bytes and GB2312 hex text.
 * EncodingType reads the whole file into memory, checks whether the bytes form valid UTF-8, then
 * looks for a UTF-16 byte order mark, and otherwise falls back to Encoding.Default. GFunction's
 * strTostrI and strTostrI2 scan a string for a marker character followed by two hex digits. They
 * rebuild each such code through GetChsFromHex as a two-byte GB2312 character and splice it back
 * into the string.
 */
using System;
using System.Text;
using System.IO;

namespace Common
{
    public class EncodingType
    {
       public static Encoding GetType(string FILE_NAME)
       {
            // The file is opened read-only and passed to the stream overload, which reads it from
            // the current position.
            FileStream fs = new FileStream(FILE_NAME, FileMode.Open, FileAccess.Read);
            Encoding r = GetType(fs);
            fs.Close();
            return r;
        }

       public static Encoding GetType(FileStream fs)
       {
            // Returned unchanged when the bytes are neither valid UTF-8 nor start with a UTF-16
            // byte order mark.
            Encoding reVal = Encoding.Default;

            BinaryReader r = new BinaryReader(fs, System.Text.Encoding.Default);
            int length;
            // The length goes through its string form to become an int, and ReadBytes then reads
            // up to that many bytes.
            int.TryParse(fs.Length.ToString(), out length);
            byte[] bytes = r.ReadBytes(length);
            // The UTF-8 test runs first, so plain ASCII also yields UTF8. A file starting FF FE
            // fails that test: shifting 0xFF counts eight leading ones, which is over six, so it
            // falls through to the Unicode branch.
            if (IsUTF8Bytes(bytes) || (bytes[0] == 0xEF && bytes[1] == 0xBB && bytes[2] == 0xBF)) //带BOM
            {
                reVal = Encoding.UTF8;
            }
            else if (bytes.Length >= 2 && bytes[0] == 0xFE && bytes[1] == 0xFF)
            {
                reVal = Encoding.BigEndianUnicode;
            }
            else if (bytes.Length >= 2 && bytes[0] == 0xFF && bytes[1] == 0xFE)
            {
                reVal = Encoding.Unicode;
            }
            // Closing the BinaryReader also closes the FileStream it wraps.
            r.Close();
            return reVal;

        }

        private static bool IsUTF8Bytes(byte[] data)
        {
            // Holds the remaining bytes of the current character plus one, so 1 means a new
            // character starts at the next byte.
            int charByteCounter = 1;　//计算当前正分析的字符应还有的字节数
            byte curByte; //当前分析的字节.
            for (int i = 0; i < data.Length; i++)
            {
                curByte = data[i];
                if (charByteCounter == 1)
                {
                    if (curByte >= 0x80)
                    {
                        //判断当前
                        while (((curByte <<= 1) & 0x80) != 0)
                        {
                            // For lead byte 0xC3 (110xxxxx) one shift leaves the top bit set and
                            // the next clears it, giving 2, meaning one continuation byte follows.
                            charByteCounter++;
                        }
                        //标记位首位若为非0 则至少以2个1开始 如:110XXXXX...........1111110X　
                        if (charByteCounter == 1 || charByteCounter > 6)
                        {
                            // A count of 1 means the byte is a bare 10xxxxxx continuation byte
                            // with no lead byte before it.
                            return false;
                        }
                    }
                }
                else
                {
                    //若是UTF-8 此時第一位必須為1
                    if ((curByte & 0xC0) != 0x80)
                    {
                        // Every continuation byte must match 10xxxxxx; for example, C3 41 fails
                        // here.
                        return false;
                    }
                    charByteCounter--;
                }
            }
            // The data ended partway through a multi-byte character, such as a lone trailing C3.
            if (charByteCounter > 1)
            {
                throw new Exception("非预期的byte格式");
            }
            return true;
        }

    }

    public class GFunction
    {
        public byte[] StringToAscii(string str)
        {
            // ASCIIEncoding writes '?' for any character outside 0–127.
            char[] values = str.ToCharArray();

            ASCIIEncoding ascii = new ASCIIEncoding();
            return ascii.GetBytes(values);
        }

        public string AsciiToString(string asc)
        {
            int len = asc.Length;

            // Each character becomes one byte, so byte and character indexes line up, and
            // non-ASCII characters come back as '?'.
            byte[] myByte = new ASCIIEncoding().GetBytes(asc);

            String temp="";
            for (int i = 0; i < len; i++)
            {
                ASCIIEncoding tempenc = new ASCIIEncoding();
                char[] chars = tempenc.GetChars(myByte);
                temp = temp + chars[i];
            }
            return temp;
        }

        public static string GetHexFromChs(string s)
        {
            // Odd-length input gets a trailing space before encoding, so "A" becomes "A " and then
            // "4120".
            if (s.Length % 2 != 0)
            {
                s += " ";
            }
            System.Text.Encoding chs = System.Text.Encoding.GetEncoding("gb2312");
            byte[] bytes = chs.GetBytes(s);
            string str = "";
            for (int i = 0; i < bytes.Length; i++)
            {
                // Each byte is written as two uppercase hex digits.
                str += string.Format("{0:X2}", bytes[i]);
            }
            return str;
        }

        public static string GetChsFromHex(string hex)
        {
            if (hex == null)
                throw new ArgumentNullException("hex");
            if (hex.Length % 2 != 0)
            {
                hex += "20";//空格
            }
            // The buffer holds half the length rounded down, so a final single hex digit is never
            // parsed.
            byte[] comBuffer = new byte[hex.Length / 2];
            for (int i = 0; i < comBuffer.Length; i++)
            {
                try
                {
                    // A pair that is not valid hex is skipped and leaves a zero byte in its place.
                    comBuffer[i] = byte.Parse(hex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                }
                catch
                {
                }
            }
            System.Text.Encoding chs = System.Text.Encoding.GetEncoding("gb2312");

            return chs.GetString(comBuffer);
        }

        public static string strTostrI(string str)
        {
            int index = -1;
            do
            {
                // The loop repeats until no marker is left, replacing one marker on each pass.
                index = str.IndexOf('▶');    //查找第一個▶的位置
                // A marker within the last two characters is left in place and ends the scan.
                if (index + 2 >= str.Length) break;    //▶之后不足两个字符，不是符号代码
                if (index >= 0)
                {

                    // The two characters after the marker become the second byte of a GB2312 pair
                    // whose first byte is 0xAA.
                    string tempstr= GetChsFromHex("AA" + str.Substring(index + 1, 2));
                    // Four characters are removed: the marker, the two hex digits and the
                    // character after them. For example, "x▶A1 y" becomes "x", then the decoded
                    // character, then "y".
                    if (index + 4 < str.Length)
                        str = str.Substring(0, index) + tempstr + str.Substring(index + 4);   //将第一个指定字符替换
                    else
                        str = str.Substring(0, index) + tempstr;   //将第一个指定字符替换

                }  
            } while (index >= 0);
            return str;
        }

        public static string strTostrI2(string str)
        {
            int index = -1;
            do
            {
                index = str.IndexOf('[');    //查找第一個[的位置
                // This works like strTostrI but uses '[' as the marker.
                if (index + 2 >= str.Length) break;    //[之后不足两个字符，不是符号代码
                if (index >= 0)
                {

                    string tempstr = GetChsFromHex("AA" + str.Substring(index + 1, 2));
                    if (index + 4 < str.Length)
                        str = str.Substring(0, index) + tempstr + str.Substring(index + 4);   //将第一个指定字符替换
                    else
                        str = str.Substring(0, index) + tempstr;   //将第一个指定字符替换

                }
            } while (index >= 0);
            return str;
        }

    }
}
