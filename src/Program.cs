using System;
using System.Windows.Forms;

namespace Touhou_Doujin_Reader
{
    static class Program
    {
        /// <summary>
        /// Entry point of the application: runs the Main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Main());
        }
    }
}
