/*
 * Starts the application with visual styles and runs the image-enhance form as the main window
 * until it closes.
 */
using System;
using System.Windows.Forms;

namespace AlraRix
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormImageEnhanceTest());
        }
    }
}
