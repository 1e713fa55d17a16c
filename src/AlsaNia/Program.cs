/*
 * Turns on visual styles and loads the settings from the system before the window exists, because
 * its Load handler reads them.
 */
using System;
using System.Windows.Forms;
using ETSettingsNS;

namespace AlsaNia
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            ETSettings.PopulateSettingsFromSystem();
            Application.Run(new AlsaNia());
        }
    }
}
