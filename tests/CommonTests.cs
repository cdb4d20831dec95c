/*
 * Exercises the shared helpers: encoding detection from a file's leading bytes, ASCII and GB2312
 * hex conversion, symbol-code substitution, the numbered Session log and the choice of
 * compensation per exit. Encoding checks go through TypeOf, because EncodingType.GetType reads
 * from a path. The Session tests change static state and reset it in finally blocks so that other
 * tests start from the same values.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Common;
using Xunit;

namespace LinePrint.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Writes the bytes to a new temporary file and asks EncodingType for its encoding; the
        /// finally deletes the file even when detection throws.
        /// </summary>
        static Encoding TypeOf(params byte[] bytes)
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(file, bytes);
                return EncodingType.GetType(file);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void EncodingTypeDetectsUtf8BomBigEndianUnicodeAndCutSequence()
        {
            byte[] utf8 = Encoding.UTF8.GetBytes("WX-101 电源");
            Assert.Same(Encoding.UTF8, TypeOf(utf8));
            Assert.Same(Encoding.UTF8, TypeOf(new byte[] { 0xEF, 0xBB, 0xBF, 0x41 }));
            Assert.Same(Encoding.BigEndianUnicode, TypeOf(0xFE, 0xFF, 0x00, 0x41));
            Assert.Same(Encoding.Unicode, TypeOf(0xFF, 0xFE, 0x41, 0x00));
            //BOM 之后是中文，或只有 BOM、只有一个字节
            Assert.Same(Encoding.Unicode, TypeOf(0xFF, 0xFE, 0x35, 0x75));
            Assert.Same(Encoding.BigEndianUnicode, TypeOf(0xFE, 0xFF, 0x75, 0x35));
            Assert.Same(Encoding.Unicode, TypeOf(0xFF, 0xFE));
            Assert.Same(Encoding.Default, TypeOf(0xFE));
            //GB2312 的"电源"不是 UTF-8
            Assert.Same(Encoding.Default, TypeOf(0xB5, 0xE7, 0xD4, 0xB4));

            // 0xE7 opens a three-byte UTF-8 sequence, but only one more byte follows before the
            // end, so detection throws a plain Exception.
            Exception ex = Assert.Throws<Exception>(() => TypeOf(0x41, 0xE7, 0x94));
            Assert.Equal("非预期的byte格式", ex.Message);
        }

        [Fact]
        public void StringToAsciiAndBack()
        {
            GFunction f = new GFunction();
            // Each character gives one byte, and the Chinese character, which has no ASCII form,
            // becomes 0x3F, the question mark.
            Assert.Equal(new byte[] { 0x57, 0x58, 0x2D, 0x37, 0x3F }, f.StringToAscii("WX-7线"));
            Assert.Equal("WX-7", f.AsciiToString("WX-7"));
            Assert.Equal("WX-7?", f.AsciiToString("WX-7线"));
        }

        [Fact]
        public void HexAndGb2312BothWays()
        {
            Assert.Equal("B5E7D4B4", GFunction.GetHexFromChs("电源"));
            Assert.Equal("电源", GFunction.GetChsFromHex("B5E7D4B4"));
            //奇数长度补空格
            Assert.Equal("41B5E7D4B420", GFunction.GetHexFromChs("A电源"));
            //小于 0x10 的字节也是两位
            Assert.Equal("4109", GFunction.GetHexFromChs("A\t"));
            Assert.Equal("A\t", GFunction.GetChsFromHex(GFunction.GetHexFromChs("A\t")));
            Assert.Throws<ArgumentNullException>(() => GFunction.GetChsFromHex(null));
        }

        [Fact]
        public void SymbolCodesBecomeOneCharacter()
        {
            string symbol = GFunction.GetChsFromHex("AAA1");
            Assert.Equal(1, symbol.Length);

            // The whole run ▶A1z, trailing z included, turns into the symbol, whether it sits
            // between text, at the end, or repeats.
            Assert.Equal("X" + symbol + "Y", GFunction.strTostrI("X▶A1zY"));
            Assert.Equal("X" + symbol, GFunction.strTostrI("X▶A1z"));
            Assert.Equal(symbol + "-" + symbol, GFunction.strTostrI("▶A1z-▶A1z"));

            Assert.Equal("X" + symbol + "Y", GFunction.strTostrI2("X[A1]Y"));
            Assert.Equal("X" + symbol, GFunction.strTostrI2("X[A1]"));
            //之后不足两个字符的不是符号代码
            Assert.Equal("X[A", GFunction.strTostrI2("X[A"));
            Assert.Equal("X" + symbol + "▶", GFunction.strTostrI("X▶A1z▶"));
        }

        [Fact]
        public void ShowsNumbersStampsMarksAndClears()
        {
            try
            {
                Session.Shows = "QK";
                Session.Shows = "开始打印\r\n";
                Session.Shows = "BJ";
                // Each write becomes a numbered entry stamped in brackets with a value of the form
                // 00:00:00 000, BJ is stored as a marker line instead of its own text, and reading
                // Shows returns the whole log.
                Assert.Matches(new Regex(@"^1\[\d\d:\d\d:\d\d \d{3}\]开始打印\r\n2\[\d\d:\d\d:\d\d \d{3}\]-----------标记线--------------\r\n$"), Session.Shows);

                Session.Shows = "QK";
                Assert.Equal("", Session.Shows);
                Session.Shows = "再打";
                Assert.StartsWith("1[", Session.Shows);
            }
            finally { Session.Shows = "QK"; }
        }

        [Fact]
        public void CompensationPickedByTypeAndTurnedIntoDots()
        {
            // Index i of each array is what HCBCL1 and HCBCL2 must return when HCLX1 and HCLX2
            // equal i; Assert.Same requires the stored BC objects themselves, not copies.
            BC[] exit1 = { Session.TG1.Bc, Session.TZ1.Bc, Session.RSG1.Bc, Session.ID1.Bc };
            BC[] exit2 = { Session.TG2.Bc, Session.TZ2.Bc, Session.RSG2.Bc, Session.ID2.Bc };
            try
            {
                for (int i = 0; i < 4; i++)
                {
                    Session.HCLX1 = i;
                    Session.HCLX2 = i;
                    Assert.Same(exit1[i], Session.HCBCL1());
                    Assert.Same(exit2[i], Session.HCBCL2());
                }
                //未知类别为零补偿
                Session.HCLX1 = 9;
                Assert.Equal(0, Session.HCBCL1().MDBC_I);

                // tzGG 0, 1 and 2 pick mm6, mm9 and mm12, and 3 picks none, giving 0; the distinct
                // values show which one was chosen.
                Session.Tz.mm6 = 0.5; Session.Tz.mm9 = 1.0; Session.Tz.mm12 = 1.5;
                double[] pyl = { 0.5, 1.0, 1.5, 0 };
                for (int g = 0; g < 4; g++)
                {
                    Session.tzGG = g;
                    Assert.Equal(pyl[g], Session.TZPYL());
                }

                BC bc = new BC();
                bc.MDBC = 1.5; bc.ZDBC = 2; bc.YWBC = 0.25;
                // Each integer property is its value times 12: 1.5 gives 18, 2 gives 24, 0.25
                // gives 3.
                Assert.Equal(new[] { 18, 24, 3 }, new[] { bc.MDBC_I, bc.ZDBC_I, bc.YWBC_I });
            }
            finally
            {
                Session.HCLX1 = 0; Session.HCLX2 = 0; Session.tzGG = 0;
                Session.Tz = new TZ();
            }
        }
    }
}
