/*
 * Opens a URL or file path through the shell with Process.Start and shows launch failures in a
 * message box; GetInstance hands out one lazily created instance.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace Touhou_Doujin_Reader.Controller
{
    public class AboutBusiness
    {
        private static AboutBusiness Instance;

        private AboutBusiness()
        {
        }

        public static AboutBusiness GetInstance()
        {
            if (Instance == null)
            {
                Instance = new AboutBusiness();
            }
            return Instance;
        }

        public void OpenLink(string url)
        {
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch (Win32Exception noBrowser)
            {
                // Only this one Win32 error code is shown; any other Win32Exception is caught and
                // ignored.
                if (noBrowser.ErrorCode == -2147467259)
                    MessageBox.Show(noBrowser.Message);
            }
            catch (Exception other)
            {
                MessageBox.Show(other.Message);
            }
        }
    }
}
