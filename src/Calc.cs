/*
 * Decodes telemetry fields, each given as a two-character hexadecimal string, into display text.
 * Every decoder parses its input with ConvertToByte, then either picks bit fields out of one byte
 * or joins a high and a low byte into a 16-bit count (hi << 8 plus lo) and scales it, formatting
 * numbers to two decimals. Bus5V takes the mode text that satelliteMode returns, so the mode must
 * be decoded first. is2Char and isHEX can screen input before parsing, since parsing throws on bad
 * text. GetAllControls is a separate helper that walks a Windows Forms control tree.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VelreRia
{
    public class Calc
    {
        public static bool is2Char(string args)
        {
            // Only a length of exactly two passes; a null string throws here rather than returning
            // false.
            if (args.Length > 2 || args.Length < 2) { return false; }
            else { return true; }
        }
        public static bool isHEX(string args)
        {
            // The pattern is not anchored, so any two adjacent hex digits anywhere in the string
            // match; together with is2Char this accepts exactly a two-digit hex string.
            Regex matchPattern = new Regex("[0-9a-fA-F]" + "[0-9a-fA-F]");
            if (!matchPattern.IsMatch(args)) { return false; }
            else { return true; }
        }
        public static byte ConvertToByte(string args)
        {
            // Parses as base 16, so "A5" gives 165; text that is not hex throws a FormatException.
            return Convert.ToByte(args, 16);
        }
        public static string satelliteMode(string args)
        {
            int tmp = ConvertToByte(args);
            // Keeps the upper nibble as the mode code: 0x5A gives 5 (Nominal) and 0xA0 gives 10.
            tmp = tmp >> 4;
            if (tmp == 5) { return "Nominal"; }
            else if (tmp == 6) { return "Saving"; }
            else if (tmp == 10) { return "Savival"; }
            else { return "ERROR: N/A"; }
            
        }
        public static string SEP(string args)
        {
            int tmp = ConvertToByte(args);
            tmp = tmp >> 2;
            // Isolates bits 3 and 2, so 0x08 gives 2 (ON), 0x04 gives 1 (OFF), and 0 or 3 give the
            // error text.
            tmp &= 0x03;
            if (tmp == 2) { return "ON"; }
            else if (tmp == 1) { return "OFF"; }
            else { return "ERROR: N/A"; }
        }
        public static string RBF(string args)
        {
            int tmp = ConvertToByte(args);
            // Uses bits 1 and 0 with the same code meanings as SEP.
            tmp &= 0x03;
            if (tmp == 2) { return "ON"; }
            else if (tmp == 1) { return "OFF"; }
            else { return "ERROR: N/A"; }
        }
        public static string satError(string args)
        {
            byte tmp = ConvertToByte(args);
            string mesg = "";
            // Whole-byte values 0 and 85 are checked first; 85 (0x55) sets all four two-bit fields
            // but still gets its own message.
            if (tmp == 0) 
            {
                mesg = "Normal";
                return mesg;
            }
            else if (tmp == 85)
            {
                mesg = "Error:\nAbnormal Termination";
                return mesg;
            }
            else
            {
                // Each nonzero two-bit field adds its label, so 0x41 gives "Error: Sw Mode
                // BATVol".
                mesg = "Error:";
                if ((tmp & 0xc0) != 0) { mesg += " Sw Mode"; }
                if ((tmp & 0x30) != 0) { mesg += " Pre Mode"; }
                if ((tmp & 0x0c) != 0) { mesg += " Threshold"; }
                if ((tmp & 0x03) != 0) { mesg += " BATVol"; }
                return mesg;
            }
            
        }
        public static string batTemp(string arg_hi, string arg_lo)
        {
            byte tmp_hi = ConvertToByte(arg_hi);
            byte tmp_lo = ConvertToByte(arg_lo);
            // For example "01" and "F4" give 256 + 244 = 500.
            int tmp = (tmp_hi << 8) + tmp_lo;
            // A count of zero, or one above 1024, gives a resistance of zero or less and the error
            // text.
            double resistance = 330.0 * tmp / (1024 - tmp);
            if (resistance <= 0) { return "ERROR: NaN"; }
            else
            {
                // This is the Beta form, 1/T = ln(R/100)/B + 1/298.15, with 1/B = 2.2779e-4 and a
                // 100 reference at 25 °C. For example, count 512 gives 330, and ln(3.3)=1.194, so
                // T is about 275.8 K, shown as 2.64.
                double result = 1 / ((2.2779043280182233 / 10000) * Math.Log(resistance / 100.0,Math.E) + 1 / (273.15 + 25))-273.15;
                return result.ToString("0.00");
            }
        }

        public static string CmdID(string args)
        {
            return "0x" + args;
        }
        public static string BatVoltage1(string arg_hi, string arg_lo)
        {
            byte tmp_hi = ConvertToByte(arg_hi);
            byte tmp_lo = ConvertToByte(arg_lo);
            int tmp = (tmp_hi << 8) + tmp_lo;
            // For example a count of 500 gives 6.93.
            return (0.01386 * tmp).ToString("0.00");
        }
        public static string Bus5V(string arg_hi, string arg_lo,string mode)
        {
            byte tmp_hi = ConvertToByte(arg_hi);
            byte tmp_lo = ConvertToByte(arg_lo);
            int tmp = (tmp_hi << 8) + tmp_lo;
            // The mode must equal satelliteMode's text exactly; each mode has its own scale, so a
            // count of 512 gives 3.00 when Nominal and 3.30 when Saving.
            if (mode == "Nominal")
            {
                return (0.005865 * tmp).ToString("0.00");
            }
            else if (mode == "Saving")
            {
                return (0.00645 * tmp).ToString("0.00");
            }
            else { return "ERROR:\nSat Mode Invalid"; }
        }
        public static string Bus3V(string arg_hi, string arg_lo)
        {
            byte tmp_hi = ConvertToByte(arg_hi);
            byte tmp_lo = ConvertToByte(arg_lo);
            int tmp = (tmp_hi << 8) + tmp_lo;
            // For example a count of 512 gives 2.21.
            return (0.004311 * tmp).ToString("0.00");
        }
        public static string BatVoltage2(string arg_hi, string arg_lo)
        {
            byte tmp_hi = ConvertToByte(arg_hi);
            byte tmp_lo = ConvertToByte(arg_lo);
            int tmp = (tmp_hi << 8) + tmp_lo;
            // For example a count of 500 gives 4.50.
            return (0.009*tmp).ToString("0.00");
        }
        public static string OBCError(string arg)
        {
            // Only the listed codes are known; any other byte, such as 0x01, gives the N/A text.
            switch (ConvertToByte(arg)) 
            {
                case 0x00: return "Normal";
                case 0x02: return "SD card Error:\nUndefined Param";
                case 0x03: return "SD card Error:\nFile Open";
                case 0x04: return "SD card Error:\nToo many param";
                case 0x05: return "SD card Error:\nI2C";
                case 0x0f: return "Other Error";
                case 0x3a: return "5.8GHz Com Check:\nEnable";
                case 0x55: return "5.8GHz Com Check:\nDisable";
                case 0xf0: return "Time Out Error";
                case 0xf2: return "Cmd Format Error";
                case 0xF3: return "EEPROM Address Error";
                case 0xf4: return "Over Flow Error";
                case 0xf5: return "Status Error of Module";
                case 0xf6: return "File Open Error";
                case 0xf8: return "Undefined Param Error";
                case 0xfc: return "Too many param Error";
                default: return "ERROR: N/A";
            }
        }
        public static string BatCurrent(string arg_hi, string arg_lo)
        {
            byte tmp_hi = ConvertToByte(arg_hi);
            byte tmp_lo = ConvertToByte(arg_lo);
            int tmp = (tmp_hi << 8) + tmp_lo;
            // The two factors make 5.237 per count, so a count of 100 gives 523.70.
            return (0.005237 * tmp * 1000.0).ToString("0.00");
        }
        public static string TrancieverTemp(string arg)
        {
            int tmp = ConvertToByte(arg);
            // This is the same thermistor curve as batTemp, but on an 8-bit reading with 255 as
            // full scale. A reading of 0, or of full scale 255 (which divides by zero), is reported
            // as an error.
            double resistance = 330.0 * tmp / (255 - tmp);
            if (resistance <= 0 || double.IsInfinity(resistance)) { return "ERROR: NaN"; }
            else
            {
                double result = 1 / ((2.2779043280182233 / 10000) * Math.Log(resistance / 100.0, Math.E) + 1 / (273.15 + 25)) - 273.15;
                return result.ToString("0.00");
            }
        }
        /// <summary>
        /// Searches depth-first; the top control itself is never included, and each parent comes
        /// before its own descendants.
        /// </summary>
        public static List<T> GetAllControls<T>(Control top) where T : Control
        {
            List<T> controls = new List<T>();
            foreach (Control c in top.Controls)
            {
                if (c is T) controls.Add((T)c);
                // Recurses into every child, matching or not, so matches nested inside other
                // containers are also found.
                controls.AddRange(GetAllControls<T>(c));
            }
            return controls;
        }
    }
}
