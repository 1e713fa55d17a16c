/*
 * xUnit tests that drive the CustomLaunch dialog. They check that OK accepts only a file that
 * exists, and that the arguments box shows when arguments are set or the advanced link is clicked.
 * A dragged file must fill the path and icon, and the window picker must take the program under
 * the pointer. Protected handlers are reached through a subclass or the TestBase Raise helper
 * instead of real input.
 */
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AlsaNia.Tests
{
    public class CustomLaunchTests : TestBase
    {
        /// <summary>
        /// Exposes the protected drag handlers so a test can feed DragEventArgs without a real
        /// drag.
        /// </summary>
        private class DropTarget : CustomLaunch
        {
            public void Enter(DragEventArgs e) { OnDragEnter(e); }
            public void Leave() { OnDragLeave(System.EventArgs.Empty); }
        }

        [Fact]
        public void OK_ClosesWithOK_OnlyForAFileThatExists()
        {
            using (CustomLaunch dialog = new CustomLaunch())
            {
                dialog.FilePath = NewFile("program.exe");
                // ShowDialog blocks, so the click is queued through WhenShown to run once the
                // dialog appears.
                WhenShown<CustomLaunch>(d => Find<Button>(d, "button_OK").PerformClick());
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
            }
            using (CustomLaunch dialog = new CustomLaunch())
            {
                dialog.FilePath = m_strFolder + "/missing.exe";
                WhenShown<CustomLaunch>(d => Find<Button>(d, "button_OK").PerformClick());
                // For a path to no file, OK does not close with OK, and the dialog ends with
                // Cancel.
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
            }
        }

        [Fact]
        public void Load_ShowsTheArgumentsOnlyWhenSet_AndAdvancedTogglesThem()
        {
            using (CustomLaunch dialog = new CustomLaunch())
            {
                dialog.FileParams = "-x";
                dialog.Show();
                Assert.True(Find<TextBox>(dialog, "textBox_Params").Visible);
            }
            using (CustomLaunch dialog = new CustomLaunch())
            {
                dialog.Show();
                TextBox textBox = Find<TextBox>(dialog, "textBox_Params");
                Assert.False(textBox.Visible);
                LinkLabel linkLabel = Find<LinkLabel>(dialog, "linkLabel_Advanced");
                // Calls the protected OnLinkClicked with the first link, as a real click would.
                Raise(linkLabel, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(linkLabel.Links[0]));
                Assert.True(textBox.Visible);
                Assert.True(Find<Label>(dialog, "label_Args").Visible);
            }
        }

        [Fact]
        public void DraggedFile_FillsPathAndIcon_AndLeavingClearsThem()
        {
            string strProgram = NewFile("dropped.exe");
            using (DropTarget dialog = new DropTarget())
            {
                dialog.Show();
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { strProgram });
                DragEventArgs e = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                dialog.Enter(e);
                // Entering with one existing file offers Copy and fills the path and icon before
                // any drop.
                Assert.Equal(DragDropEffects.Copy, e.Effect);
                Assert.Equal(strProgram, dialog.FilePath);
                Assert.NotNull(Find<PictureBox>(dialog, "pictureBoxAppIcon").Image);
                dialog.Leave();
                Assert.Equal("", dialog.FilePath);
                Assert.Null(Find<PictureBox>(dialog, "pictureBoxAppIcon").Image);

                // A folder is not taken as a program, so the path stays empty.
                dialog.Enter(new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { m_strFolder }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None));
                Assert.Equal("", dialog.FilePath);
            }
        }

        [Fact]
        public void FindWindow_TakesTheProgramOfTheWindowUnderThePointer()
        {
            // The window spans screen x 850 to 950 and y 600 to 700, so the point (900, 650) used
            // below falls in its middle.
            Process clock = Process.Start("xclock", "-geometry 100x100+850+600");
            try
            {
                using (CustomLaunch dialog = new CustomLaunch())
                {
                    dialog.Show();
                    Button button = Find<Button>(dialog, "button_getWindow");
                    // The button gets mouse capture, as it would while being pressed and dragged.
                    button.Capture = true;
                    // Retries up to 50 times, 100 ms apart (about 5 seconds), because the window
                    // may not be on screen yet when the first moves arrive.
                    for (int nTry = 0; nTry < 50 && dialog.FilePath.Length == 0; nTry++)
                    {
                        Thread.Sleep(100);
                        // MouseEventArgs carries client coordinates, so the screen point is
                        // converted relative to the button.
                        Point location = button.PointToClient(new Point(900, 650));
                        MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 0, location.X, location.Y, 0);
                        Raise(button, "OnMouseMove", e);
                    }
                    Assert.Equal("/usr/bin/xclock", dialog.FilePath);
                    Assert.NotNull(Find<PictureBox>(dialog, "pictureBoxAppIcon").Image);
                }
            }
            finally
            {
                clock.Kill();
            }
        }
    }
}
