using System;
using System.Windows.Forms;
using ESRI.SensorModel.CSM.View;

namespace ESRI.SensorModel.CSM.Example
{
    /// <summary>
    /// Asks the user for a string and prints the dialog's result and the value.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Opens the input box with the first argument as the initial value.
        /// </summary>
        /// <param name="aArgs">The command line arguments; the first is the initial value.</param>
        [STAThread]
        public static void Main(String[] aArgs)
        {
            String strValue = 0 < aArgs.Length ? aArgs[0] : "";
            DialogResult oResult = InputBox.Show(ref strValue, "Input Box Example", "Type a value and press Enter");

            Console.WriteLine(oResult + ": " + strValue);
        }
    }
}
