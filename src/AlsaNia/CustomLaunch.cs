using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace AlsaNia
{
    public partial class CustomLaunch : Form
    {
        // Find Window: while the bullseye button holds the mouse, the program of the window under
        // the pointer is taken into the path box, with its icon.
        private void button_getWindow_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.button_getWindow.Capture)
            {
                return;
            }
            int nProcessID = 0;
            IntPtr hWnd = WindowFromPoint(this.button_getWindow.PointToScreen(e.Location));
            GetWindowThreadProcessId(hWnd, ref nProcessID);
            if (nProcessID == 0)
            {
                return;
            }
            try
            {
                String strAppPath = Process.GetProcessById(nProcessID).MainModule.FileName;
                using (Icon appIcon = Icon.ExtractAssociatedIcon(strAppPath))
                {
                    if (pictureBoxAppIcon.Image != null)
                        pictureBoxAppIcon.Image.Dispose();
                    pictureBoxAppIcon.Image = appIcon.ToBitmap();
                }
                this.textBox_Path.Text = strAppPath;
            }
            catch (Exception ex)
            {
                // The process has ended or its program cannot be read: keep the last pick.
            }
        }
    }
}
