/*
 * xUnit tests for Calc, in two groups: one test for each job, then theories on the validation
 * rules and decoding branches that those jobs rely on. Each expected string is a worked figure or
 * message, compared exactly, including decimal places and embedded line breaks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace VelreRia
{
    // Expected figures are worked by hand from the formulas in Calc.cs.
    public class CalcTests
    {
        // One test for each job in JOBS.md.

        [Fact]
        public void ValidatesATypedByte()
        {
            Assert.True(Calc.is2Char("5A") && Calc.isHEX("5A"));
        }

        [Fact]
        public void TurnsAHexByteIntoANumber()
        {
            // "5A" is read as one byte, 0x5A = 90.
            Assert.Equal(0x5A, Calc.ConvertToByte("5A"));
        }

        [Fact]
        public void DecodesTheStatusByte()
        {
            // 0x59 = 0101 10 01: mode 5, SEP 10, RBF 01.
            Assert.Equal("Nominal", Calc.satelliteMode("59"));
            Assert.Equal("ON", Calc.SEP("59"));
            Assert.Equal("OFF", Calc.RBF("59"));
        }

        [Fact]
        public void DecodesTheErrorBytes()
        {
            Assert.Equal("Normal", Calc.satError("00"));
            // 0x00 is the only satError code here that gives "Normal", and 0xF0 is a known
            // OBCError code.
            Assert.Equal("Time Out Error", Calc.OBCError("F0"));
        }

        [Fact]
        public void ConvertsTemperatures()
        {
            Assert.Equal("2.64", Calc.batTemp("02", "00"));
            Assert.Equal("2.50", Calc.TrancieverTemp("80"));
        }

        [Fact]
        public void ConvertsVoltagesAndCurrent()
        {
            // Each takes 0x0100 = 256 counts.
            Assert.Equal("3.55", Calc.BatVoltage1("01", "00"));
            Assert.Equal("2.30", Calc.BatVoltage2("01", "00"));
            // Every one of these takes the same 256 counts, so the expected values differ only
            // because each conversion uses its own scale.
            Assert.Equal("1.10", Calc.Bus3V("01", "00"));
            Assert.Equal("1.50", Calc.Bus5V("01", "00", "Nominal"));
            Assert.Equal("1340.67", Calc.BatCurrent("01", "00"));
        }

        [Fact]
        public void FormatsACommandID()
        {
            // The hex text is returned with "0x" put in front of it.
            Assert.Equal("0x1F", Calc.CmdID("1F"));
        }

        [Fact]
        public void ListsTheControlsOfATypeInAForm()
        {
            Form form = new Form();
            TextBox box = new TextBox();
            form.Controls.Add(box);
            form.Controls.Add(new Button());
            // Only the TextBox is expected, because the Button is skipped by the type filter. The
            // list is compared element by element and in order.
            Assert.Equal(new List<TextBox> { box }, Calc.GetAllControls<TextBox>(form));
        }

        // The rules and branches that the jobs rest on.

        [Theory]
        [InlineData("5", false, false)]
        [InlineData("5A0", false, true)]
        [InlineData("A5F", false, true)]
        [InlineData("G1", true, false)]
        public void ValidationRejectsWhatIsNotATwoDigitHexByte(string text, bool twoChars, bool hex)
        {
            // The two checks are separate. "5A0" and "A5F" are valid hex but have three
            // characters, while "G1" has two characters but G is not a hex digit.
            Assert.Equal(twoChars, Calc.is2Char(text));
            Assert.Equal(hex, Calc.isHEX(text));
        }

        [Fact]
        public void ConvertToByteThrowsOnNonHexText()
        {
            // "ZZ" is not hex, so the conversion throws FormatException instead of returning a
            // value.
            Assert.Throws<FormatException>(() => Calc.ConvertToByte("ZZ"));
        }

        [Theory]
        [InlineData("5F", "Nominal")]
        [InlineData("60", "Saving")]
        [InlineData("A5", "Savival")]
        [InlineData("F5", "ERROR: N/A")]
        public void SatelliteModeReadsTheUpperNibble(string status, string mode)
        {
            // The upper nibble picks the mode: 0x5F gives 5 (Nominal), 0x60 gives 6 (Saving), 0xA5
            // gives 10 (Savival), and 0xF5 gives 15, which is not a known mode.
            Assert.Equal(mode, Calc.satelliteMode(status));
        }

        [Theory]
        [InlineData("08", "ON", "ERROR: N/A")]
        [InlineData("07", "OFF", "ERROR: N/A")]
        [InlineData("F2", "ERROR: N/A", "ON")]
        [InlineData("0D", "ERROR: N/A", "OFF")]
        public void SepAndRbfEachReadOnlyTheirOwnBits(string status, string sep, string rbf)
        {
            // In the layout 0101 10 01, SEP sits in bits 3–2 and RBF in bits 1–0. For 0x08 (1000),
            // SEP is 10 (ON) and RBF is 00, which is invalid. 0x07 gives SEP 01 (OFF) and RBF 11,
            // which is invalid. 0xF2 gives SEP 00 and RBF 10 (ON). 0x0D gives SEP 11 and RBF 01
            // (OFF).
            Assert.Equal(sep, Calc.SEP(status));
            Assert.Equal(rbf, Calc.RBF(status));
        }

        [Theory]
        [InlineData("55", "Error:\nAbnormal Termination")]
        [InlineData("FF", "Error: Sw Mode Pre Mode Threshold BATVol")]
        [InlineData("14", "Error: Pre Mode Threshold")]
        public void SatErrorNamesEachFieldSet(string code, string message)
        {
            // 0xFF names four faults after "Error:", while 0x14 names only one. 0x55 gives a
            // message that breaks onto a second line.
            Assert.Equal(message, Calc.satError(code));
        }

        [Theory]
        [InlineData("F3", "EEPROM Address Error")]
        [InlineData("01", "ERROR: N/A")]
        public void OBCErrorKnowsOnlyItsCodes(string code, string message)
        {
            // Codes outside the known set, such as 0x01, fall through to "ERROR: N/A".
            Assert.Equal(message, Calc.OBCError(code));
        }

        [Fact]
        public void TemperaturesRejectCountsWithNoPositiveResistance()
        {
            // These counts sit at both ends of the range and give no positive resistance, so the
            // result is an error message instead of a number.
            Assert.Equal("ERROR: NaN", Calc.batTemp("00", "00"));
            Assert.Equal("ERROR: NaN", Calc.batTemp("04", "01"));
            Assert.Equal("ERROR: NaN", Calc.TrancieverTemp("00"));
            Assert.Equal("ERROR: NaN", Calc.TrancieverTemp("FF"));
        }

        [Theory]
        [InlineData("Nominal", "3.00")]
        [InlineData("Saving", "3.30")]
        [InlineData("Savival", "ERROR:\nSat Mode Invalid")]
        [InlineData("ERROR: N/A", "ERROR:\nSat Mode Invalid")]
        public void Bus5VScalesByTheModeText(string mode, string volts)
        {
            // The count here is 0x0200 = 512. Nominal gives 3.00, twice the 1.50 it gives for 256
            // counts. Only the exact texts "Nominal" and "Saving" are scaled, and any other mode
            // text gives an error.
            Assert.Equal(volts, Calc.Bus5V("02", "00", mode));
        }

        [Fact]
        public void GetAllControlsGoesDepthFirstEachBeforeItsChildren()
        {
            Control top = new Control();
            Panel outer = new Panel();
            Panel inner = new Panel();
            Panel last = new Panel();
            outer.Controls.Add(new Button());
            outer.Controls.Add(inner);
            top.Controls.Add(outer);
            top.Controls.Add(last);
            // The tree is top → (outer → (Button, inner), last). The expected order outer, inner,
            // last shows each panel listed before its children and all of outer's subtree before
            // its sibling. The Button is skipped.
            Assert.Equal(new List<Panel> { outer, inner, last }, Calc.GetAllControls<Panel>(top));
        }
    }
}
