/*
 * Drives the main settings window against a prepared registry. Values written under the user's
 * GlidePath key must show in the controls on start. OK must write the edited controls back, Cancel
 * must write nothing, and Defaults must load the machine-wide default key. The custom-launch
 * dialog must store its pick in the slot of the chosen menu. Each window comes from Start, which
 * loads ETSettings from the registry before constructing the form.
 */
using System.Windows.Forms;
using ETSettingsNS;
using Microsoft.Win32;
using Xunit;

namespace AlsaNia.Tests
{
    public class MainWindowTests : TestBase
    {
        private const string GlidePath = @"SOFTWARE\Veltafen\GlidePath";

        private static AlsaNia Start()
        {
            ETSettings.PopulateSettingsFromSystem();
            AlsaNia window = new AlsaNia();
            window.Show();
            return window;
        }

        [Fact]
        public void Start_ShowsTheRegistryValues()
        {
            string strEditor = NewFile("editor.exe");
            // These values fix the mapping the asserts check. MenuType 1 checks the menu label
            // box, and MenuBehaviorType 0x04 leaves the timeout box unchecked and the deactivate
            // box checked. Values of 0 clear the scroll wheel and tray boxes.
            SetValues(Registry.CurrentUser, GlidePath, "MenuType", 1, "MenuBackgroundView", 120, "MenuBehaviorType", 0x04,
                "MenuBehaviorAutoHideTimeout", 9, "ScrollWheelEnabled", 0, "ScrollWheelMultiplier", 3, "ShowTray", 0);
            SetValues(Registry.CurrentUser, GlidePath + @"\DefaultMenu\1", "ButtonType", 0, "Path", strEditor, "Args", "");
            using (AlsaNia window = Start())
            {
                Assert.True(Find<CheckBox>(window, "checkBox_MenuLabel").Checked);
                Assert.Equal(120m, Find<NumericUpDown>(window, "numericUpDown_BackgroundView").Value);
                Assert.False(Find<CheckBox>(window, "checkBox_AutoHideTimeout").Checked);
                Assert.True(Find<CheckBox>(window, "checkBox_AutoHideDeactivate").Checked);
                Assert.Equal(9m, Find<NumericUpDown>(window, "numericUpDown_AutoHideTimeout").Value);
                Assert.False(Find<CheckBox>(window, "checkBox_ScrollWheel").Checked);
                Assert.Equal(3m, Find<NumericUpDown>(window, "numericUpDown_ScrollWheelMultiplier").Value);
                Assert.False(Find<CheckBox>(window, "checkBox_ShowTrayIcon").Checked);
                ListView listView = Find<ListView>(window, "listView_Buttons");
                // The list always has seven rows, one per slot. Slot 0 has no key, so its text is
                // empty. Slot 1 shows the file name without folder or extension ("editor") with
                // image 0.
                Assert.Equal(7, listView.Items.Count);
                Assert.Equal("", listView.Items[0].Text);
                Assert.Equal("editor", listView.Items[1].Text);
                Assert.Equal(0, listView.Items[1].ImageIndex);
            }
        }

        [Fact]
        public void OK_WritesTheChangedOptions_AndCancelWritesNothing()
        {
            SetValues(Registry.CurrentUser, GlidePath, "MenuType", 2, "MenuBehaviorType", 0x08 | 0x02);
            using (AlsaNia window = Start())
            {
                Find<CheckBox>(window, "checkBox_MenuLabel").Checked = true;
                Find<CheckBox>(window, "checkBox_ShowTrayIcon").Checked = false;
                // After Cancel the registry must still hold MenuType 2 and no ShowTray value at
                // all, although both boxes were changed.
                Find<Button>(window, "button_Cancel").PerformClick();
            }
            Assert.Equal(2, GetValue(Registry.CurrentUser, GlidePath, "MenuType"));
            Assert.Null(GetValue(Registry.CurrentUser, GlidePath, "ShowTray"));

            using (AlsaNia window = Start())
            {
                Find<CheckBox>(window, "checkBox_MenuLabel").Checked = true;
                Find<NumericUpDown>(window, "numericUpDown_BackgroundView").Value = 77;
                Find<CheckBox>(window, "checkBox_AutoHideTimeout").Checked = false;
                Find<CheckBox>(window, "checkBox_AutoHideDeactivate").Checked = true;
                Find<NumericUpDown>(window, "numericUpDown_AutoHideTimeout").Value = 12;
                Find<CheckBox>(window, "checkBox_ScrollWheel").Checked = false;
                Find<NumericUpDown>(window, "numericUpDown_ScrollWheelMultiplier").Value = 8;
                Find<CheckBox>(window, "checkBox_ShowTrayIcon").Checked = false;
                Find<Button>(window, "button_OK").PerformClick();
                Assert.False(window.Visible);
            }
            // Traced from the edits, MenuType 2 with the label box checked becomes 3 (2 | 1).
            // MenuBehaviorType 0x08 | 0x02 loses 0x02 and gains 0x04 from the two auto-hide boxes,
            // while 0x08 is kept. Unchecked boxes are stored as 0.
            Assert.Equal(3, GetValue(Registry.CurrentUser, GlidePath, "MenuType"));
            Assert.Equal(77, GetValue(Registry.CurrentUser, GlidePath, "MenuBackgroundView"));
            Assert.Equal(0x08 | 0x04, GetValue(Registry.CurrentUser, GlidePath, "MenuBehaviorType"));
            Assert.Equal(12, GetValue(Registry.CurrentUser, GlidePath, "MenuBehaviorAutoHideTimeout"));
            Assert.Equal(0, GetValue(Registry.CurrentUser, GlidePath, "ScrollWheelEnabled"));
            Assert.Equal(8, GetValue(Registry.CurrentUser, GlidePath, "ScrollWheelMultiplier"));
            Assert.Equal(0, GetValue(Registry.CurrentUser, GlidePath, "ShowTray"));
        }

        [Fact]
        public void Defaults_ShowsTheDefaultOptions_WhichOKSaves()
        {
            // The machine key holds only two values, so Defaults must take the other options from
            // built-in values: the timeout shows 5 even though the user key holds 40.
            SetValues(Registry.LocalMachine, @"SOFTWARE\Veltafen\GlidePath_Default", "MenuBackgroundView", 30, "ScrollWheelEnabled", 0);
            SetValues(Registry.CurrentUser, GlidePath, "MenuBackgroundView", 90, "MenuBehaviorAutoHideTimeout", 40);
            using (AlsaNia window = Start())
            {
                Find<Button>(window, "button_Defaults").PerformClick();
                Assert.Equal(30m, Find<NumericUpDown>(window, "numericUpDown_BackgroundView").Value);
                Assert.Equal(5m, Find<NumericUpDown>(window, "numericUpDown_AutoHideTimeout").Value);
                Assert.False(Find<CheckBox>(window, "checkBox_ScrollWheel").Checked);
                // Defaults only changes the controls; the user key keeps 90 until OK writes 30 and
                // 5.
                Assert.Equal(90, GetValue(Registry.CurrentUser, GlidePath, "MenuBackgroundView"));
                Find<Button>(window, "button_OK").PerformClick();
            }
            Assert.Equal(30, GetValue(Registry.CurrentUser, GlidePath, "MenuBackgroundView"));
            Assert.Equal(5, GetValue(Registry.CurrentUser, GlidePath, "MenuBehaviorAutoHideTimeout"));
        }

        [Fact]
        public void CustomLaunch_StoresThePickInTheChosenMenuSlot()
        {
            string strOld = NewFile("old.exe");
            string strNew = NewFile("new.exe");
            SetValues(Registry.CurrentUser, GlidePath + @"\CustomMenu2\3", "ButtonType", 0, "Path", strOld, "Args", "-a");
            using (AlsaNia window = Start())
            {
                // Index 2 in comboBox_Menu selects the CustomMenu2 key and
                // ETSettings.CustomButtonTags2, and the selected row 3 selects subkey 3.
                Find<ComboBox>(window, "comboBox_Menu").SelectedIndex = 2;
                ListView listView = Find<ListView>(window, "listView_Buttons");
                listView.Items[3].Selected = true;
                string strShownPath = null, strShownArgs = null;
                // The dialog must open prefilled with the stored path and args of the selected
                // slot. The handler records them, then enters the new pick and confirms.
                WhenShown<CustomLaunch>(delegate(CustomLaunch dialog)
                {
                    strShownPath = dialog.FilePath;
                    strShownArgs = dialog.FileParams;
                    dialog.FilePath = strNew;
                    dialog.FileParams = "-b";
                    Find<Button>(dialog, "button_OK").PerformClick();
                });
                Find<Button>(window, "button_CustomLaunch").PerformClick();

                Assert.Equal(strOld, strShownPath);
                Assert.Equal("-a", strShownArgs);
                Assert.Equal(strNew, ETSettings.CustomButtonTags2[3].strExePath);
                Assert.Equal("new", listView.Items[3].Text);
                Assert.Equal(strNew, GetValue(Registry.CurrentUser, GlidePath + @"\CustomMenu2\3", "Path"));
                Assert.Equal("-b", GetValue(Registry.CurrentUser, GlidePath + @"\CustomMenu2\3", "Args"));
                // A successful pick also writes MenuFootprint 1 into the slot's key.
                Assert.Equal(1, GetValue(Registry.CurrentUser, GlidePath + @"\CustomMenu2\3", "MenuFootprint"));

                listView.Items[3].Selected = true;
                WhenShown<CustomLaunch>(delegate(CustomLaunch dialog)
                {
                    // A path to a file that does not exist must be rejected, so the registry and
                    // the row keep the previous pick.
                    dialog.FilePath = strNew + ".missing";
                    Find<Button>(dialog, "button_OK").PerformClick();
                });
                Find<Button>(window, "button_CustomLaunch").PerformClick();
                Assert.Equal(strNew, GetValue(Registry.CurrentUser, GlidePath + @"\CustomMenu2\3", "Path"));
                Assert.Equal("new", listView.Items[3].Text);
            }
        }
    }
}
