/*
 * Checks three typed strings with Calc's two byte checks and prints whether each passes, then
 * prints what each Calc decoder returns for fixed hex inputs. The text returned by satelliteMode
 * is kept and passed on to Bus5V, which scales by that mode text. Last, it builds a form with a
 * panel holding two text boxes and a button, plus one text box on the form itself, and prints the
 * name of each TextBox that GetAllControls finds.
 */
using System;
using System.Windows.Forms;

namespace VelreRia
{
    class Example
    {
        static void Main()
        {
            foreach (string typed in new string[] { "5A", "5G", "02" })
            {
                // The && means isHEX runs only on strings that already passed is2Char, and a
                // string is printed as valid only when both checks pass.
                if (Calc.is2Char(typed) && Calc.isHEX(typed)) { Console.WriteLine("valid: " + typed); }
                else { Console.WriteLine("skipped: " + typed); }
            }
            string mode = Calc.satelliteMode("59");
            Console.WriteLine("satelliteMode: " + mode);
            Console.WriteLine("SEP: " + Calc.SEP("59"));
            Console.WriteLine("RBF: " + Calc.RBF("59"));
            // Some decoders return text with line breaks, such as "Error:\nAbnormal Termination"
            // in the tests, so each "\n" is replaced to keep every result on one console line.
            Console.WriteLine("satError: " + Calc.satError("C3").Replace("\n", " "));
            Console.WriteLine("OBCError: " + Calc.OBCError("03").Replace("\n", " "));
            Console.WriteLine("batTemp: " + Calc.batTemp("02", "00"));
            Console.WriteLine("TrancieverTemp: " + Calc.TrancieverTemp("80"));
            Console.WriteLine("BatVoltage1: " + Calc.BatVoltage1("01", "00"));
            Console.WriteLine("BatVoltage2: " + Calc.BatVoltage2("01", "00"));
            Console.WriteLine("Bus3V: " + Calc.Bus3V("02", "E0"));
            Console.WriteLine("BatCurrent: " + Calc.BatCurrent("00", "20"));
            Console.WriteLine("Bus5V: " + Calc.Bus5V("03", "55", mode).Replace("\n", " "));
            Console.WriteLine("CmdID: " + Calc.CmdID("1F"));

            Form form = new Form();
            Panel panel = new Panel();
            // Two boxes sit inside the panel and one sits directly on the form, so the printed
            // names show that nested controls are found as well as top-level ones.
            panel.Controls.Add(new TextBox() { Name = "panelBox1" });
            panel.Controls.Add(new TextBox() { Name = "panelBox2" });
            panel.Controls.Add(new Button() { Name = "sendButton" });
            form.Controls.Add(panel);
            form.Controls.Add(new TextBox() { Name = "formBox" });
            foreach (TextBox box in Calc.GetAllControls<TextBox>(form))
            {
                Console.WriteLine("TextBox: " + box.Name);
            }
        }
    }
}
