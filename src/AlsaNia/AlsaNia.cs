/*
 * A fixed-size dialog that shows the popup-menu options held in ETSettings.MenuOptions and the
 * program slots of one of three button menus. On load the option controls are filled from
 * MenuOptions and the first menu is listed. Choosing another menu in the combo box relists its
 * slots from the matching ETSettings array. Editing a slot goes through the CustomLaunch dialog
 * and is written at once with SetCustomMenuItem, while the option controls go back to MenuOptions
 * only when OK is pressed. Cancel therefore discards option changes but not slot edits already
 * made.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ETSettingsNS;

namespace AlsaNia
{
    /// <summary>
    /// The main settings window: the popup-menu, scroll-wheel and tray options, and the programs
    /// of the three button menus.
    /// </summary>
    public class AlsaNia : Form
    {
        private CheckBox checkBox_MenuLabel;
        private Label label_BackgroundView;
        private NumericUpDown numericUpDown_BackgroundView;
        private CheckBox checkBox_AutoHideTimeout;
        private CheckBox checkBox_AutoHideDeactivate;
        private Label label_AutoHideTimeout;
        private NumericUpDown numericUpDown_AutoHideTimeout;
        private CheckBox checkBox_ScrollWheel;
        private Label label_ScrollWheelMultiplier;
        private NumericUpDown numericUpDown_ScrollWheelMultiplier;
        private CheckBox checkBox_ShowTrayIcon;
        private Label label_Menu;
        /// <summary>
        /// Its SelectedIndex is the menu number passed to SetCustomMenuItem and switched on in
        /// GetMenuTags.
        /// </summary>
        private ComboBox comboBox_Menu;
        private ListView listView_Buttons;
        /// <summary>
        /// Cleared and refilled together with listView_Buttons in ShowMenu, so an item's ImageIndex
        /// always refers to an icon added in the same pass.
        /// </summary>
        private ImageList imageList_Buttons;
        private Button button_CustomLaunch;
        private Button button_ClassicMenu;
        private Button button_Defaults;
        private Button button_Help;
        private Button button_OK;
        private Button button_Cancel;
        private System.ComponentModel.Container components;
        public AlsaNia()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The NumericUpDown maxima set here (255, 3600, 100) are the bounds SetValue clamps to.
        /// The order of the combo box items fixes the menu numbers that GetMenuTags maps.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.checkBox_MenuLabel = new System.Windows.Forms.CheckBox();
            this.label_BackgroundView = new System.Windows.Forms.Label();
            this.numericUpDown_BackgroundView = new System.Windows.Forms.NumericUpDown();
            this.checkBox_AutoHideTimeout = new System.Windows.Forms.CheckBox();
            this.checkBox_AutoHideDeactivate = new System.Windows.Forms.CheckBox();
            this.label_AutoHideTimeout = new System.Windows.Forms.Label();
            this.numericUpDown_AutoHideTimeout = new System.Windows.Forms.NumericUpDown();
            this.checkBox_ScrollWheel = new System.Windows.Forms.CheckBox();
            this.label_ScrollWheelMultiplier = new System.Windows.Forms.Label();
            this.numericUpDown_ScrollWheelMultiplier = new System.Windows.Forms.NumericUpDown();
            this.checkBox_ShowTrayIcon = new System.Windows.Forms.CheckBox();
            this.label_Menu = new System.Windows.Forms.Label();
            this.comboBox_Menu = new System.Windows.Forms.ComboBox();
            this.listView_Buttons = new System.Windows.Forms.ListView();
            this.imageList_Buttons = new System.Windows.Forms.ImageList(this.components);
            this.button_CustomLaunch = new System.Windows.Forms.Button();
            this.button_ClassicMenu = new System.Windows.Forms.Button();
            this.button_Defaults = new System.Windows.Forms.Button();
            this.button_Help = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BackgroundView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_AutoHideTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ScrollWheelMultiplier)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBox_MenuLabel
            // 
            this.checkBox_MenuLabel.AutoSize = true;
            this.checkBox_MenuLabel.Location = new System.Drawing.Point(13, 12);
            this.checkBox_MenuLabel.Name = "checkBox_MenuLabel";
            this.checkBox_MenuLabel.TabIndex = 0;
            this.checkBox_MenuLabel.Text = "Show the menu label";
            // 
            // label_BackgroundView
            // 
            this.label_BackgroundView.AutoSize = true;
            this.label_BackgroundView.Location = new System.Drawing.Point(13, 42);
            this.label_BackgroundView.Name = "label_BackgroundView";
            this.label_BackgroundView.TabIndex = 1;
            this.label_BackgroundView.Text = "Menu background view (0-255)";
            // 
            // numericUpDown_BackgroundView
            // 
            this.numericUpDown_BackgroundView.Location = new System.Drawing.Point(260, 40);
            this.numericUpDown_BackgroundView.Maximum = new decimal(255);
            this.numericUpDown_BackgroundView.Name = "numericUpDown_BackgroundView";
            this.numericUpDown_BackgroundView.Size = new System.Drawing.Size(70, 20);
            this.numericUpDown_BackgroundView.TabIndex = 2;
            // 
            // checkBox_AutoHideTimeout
            // 
            this.checkBox_AutoHideTimeout.AutoSize = true;
            this.checkBox_AutoHideTimeout.Location = new System.Drawing.Point(13, 70);
            this.checkBox_AutoHideTimeout.Name = "checkBox_AutoHideTimeout";
            this.checkBox_AutoHideTimeout.TabIndex = 3;
            this.checkBox_AutoHideTimeout.Text = "Hide the menu after the timeout";
            // 
            // checkBox_AutoHideDeactivate
            // 
            this.checkBox_AutoHideDeactivate.AutoSize = true;
            this.checkBox_AutoHideDeactivate.Location = new System.Drawing.Point(13, 96);
            this.checkBox_AutoHideDeactivate.Name = "checkBox_AutoHideDeactivate";
            this.checkBox_AutoHideDeactivate.TabIndex = 4;
            this.checkBox_AutoHideDeactivate.Text = "Hide the menu when it is deactivated";
            // 
            // label_AutoHideTimeout
            // 
            this.label_AutoHideTimeout.AutoSize = true;
            this.label_AutoHideTimeout.Location = new System.Drawing.Point(13, 126);
            this.label_AutoHideTimeout.Name = "label_AutoHideTimeout";
            this.label_AutoHideTimeout.TabIndex = 5;
            this.label_AutoHideTimeout.Text = "Autohide timeout (seconds)";
            // 
            // numericUpDown_AutoHideTimeout
            // 
            this.numericUpDown_AutoHideTimeout.Location = new System.Drawing.Point(260, 124);
            this.numericUpDown_AutoHideTimeout.Maximum = new decimal(3600);
            this.numericUpDown_AutoHideTimeout.Name = "numericUpDown_AutoHideTimeout";
            this.numericUpDown_AutoHideTimeout.Size = new System.Drawing.Size(70, 20);
            this.numericUpDown_AutoHideTimeout.TabIndex = 6;
            // 
            // checkBox_ScrollWheel
            // 
            this.checkBox_ScrollWheel.AutoSize = true;
            this.checkBox_ScrollWheel.Location = new System.Drawing.Point(13, 154);
            this.checkBox_ScrollWheel.Name = "checkBox_ScrollWheel";
            this.checkBox_ScrollWheel.TabIndex = 7;
            this.checkBox_ScrollWheel.Text = "Scroll wheel on";
            // 
            // label_ScrollWheelMultiplier
            // 
            this.label_ScrollWheelMultiplier.AutoSize = true;
            this.label_ScrollWheelMultiplier.Location = new System.Drawing.Point(13, 184);
            this.label_ScrollWheelMultiplier.Name = "label_ScrollWheelMultiplier";
            this.label_ScrollWheelMultiplier.TabIndex = 8;
            this.label_ScrollWheelMultiplier.Text = "Scroll wheel multiplier";
            // 
            // numericUpDown_ScrollWheelMultiplier
            // 
            this.numericUpDown_ScrollWheelMultiplier.Location = new System.Drawing.Point(260, 182);
            this.numericUpDown_ScrollWheelMultiplier.Maximum = new decimal(100);
            this.numericUpDown_ScrollWheelMultiplier.Name = "numericUpDown_ScrollWheelMultiplier";
            this.numericUpDown_ScrollWheelMultiplier.Size = new System.Drawing.Size(70, 20);
            this.numericUpDown_ScrollWheelMultiplier.TabIndex = 9;
            // 
            // checkBox_ShowTrayIcon
            // 
            this.checkBox_ShowTrayIcon.AutoSize = true;
            this.checkBox_ShowTrayIcon.Location = new System.Drawing.Point(13, 210);
            this.checkBox_ShowTrayIcon.Name = "checkBox_ShowTrayIcon";
            this.checkBox_ShowTrayIcon.TabIndex = 10;
            this.checkBox_ShowTrayIcon.Text = "Show the tray icon";
            // 
            // label_Menu
            // 
            this.label_Menu.AutoSize = true;
            this.label_Menu.Location = new System.Drawing.Point(13, 246);
            this.label_Menu.Name = "label_Menu";
            this.label_Menu.TabIndex = 11;
            this.label_Menu.Text = "Menu";
            // 
            // comboBox_Menu
            // 
            this.comboBox_Menu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Menu.Items.AddRange(new object[] { "Default", "Custom", "Custom 2" });
            this.comboBox_Menu.Location = new System.Drawing.Point(60, 243);
            this.comboBox_Menu.Name = "comboBox_Menu";
            this.comboBox_Menu.Size = new System.Drawing.Size(150, 21);
            this.comboBox_Menu.TabIndex = 12;
            this.comboBox_Menu.SelectedIndexChanged += new System.EventHandler(this.comboBox_Menu_SelectedIndexChanged);
            // 
            // imageList_Buttons
            // 
            this.imageList_Buttons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList_Buttons.ImageSize = new System.Drawing.Size(32, 32);
            // 
            // listView_Buttons
            // 
            this.listView_Buttons.HideSelection = false;
            this.listView_Buttons.LargeImageList = this.imageList_Buttons;
            this.listView_Buttons.Location = new System.Drawing.Point(13, 272);
            this.listView_Buttons.MultiSelect = false;
            this.listView_Buttons.Name = "listView_Buttons";
            this.listView_Buttons.Size = new System.Drawing.Size(584, 90);
            this.listView_Buttons.TabIndex = 13;
            this.listView_Buttons.View = System.Windows.Forms.View.LargeIcon;
            // 
            // button_CustomLaunch
            // 
            this.button_CustomLaunch.Location = new System.Drawing.Point(13, 370);
            this.button_CustomLaunch.Name = "button_CustomLaunch";
            this.button_CustomLaunch.Size = new System.Drawing.Size(120, 23);
            this.button_CustomLaunch.TabIndex = 14;
            this.button_CustomLaunch.Text = "Custom Launch...";
            this.button_CustomLaunch.Click += new System.EventHandler(this.button_CustomLaunch_Click);
            // 
            // button_ClassicMenu
            // 
            this.button_ClassicMenu.Location = new System.Drawing.Point(139, 370);
            this.button_ClassicMenu.Name = "button_ClassicMenu";
            this.button_ClassicMenu.Size = new System.Drawing.Size(120, 23);
            this.button_ClassicMenu.TabIndex = 15;
            this.button_ClassicMenu.Text = "Classic Menu";
            this.button_ClassicMenu.Click += new System.EventHandler(this.button_ClassicMenu_Click);
            // 
            // button_Defaults
            // 
            this.button_Defaults.Location = new System.Drawing.Point(13, 410);
            this.button_Defaults.Name = "button_Defaults";
            this.button_Defaults.Size = new System.Drawing.Size(75, 23);
            this.button_Defaults.TabIndex = 16;
            this.button_Defaults.Text = "Defaults";
            this.button_Defaults.Click += new System.EventHandler(this.button_Defaults_Click);
            // 
            // button_Help
            // 
            this.button_Help.Location = new System.Drawing.Point(94, 410);
            this.button_Help.Name = "button_Help";
            this.button_Help.Size = new System.Drawing.Size(75, 23);
            this.button_Help.TabIndex = 17;
            this.button_Help.Text = "Help";
            this.button_Help.Click += new System.EventHandler(this.button_Help_Click);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(441, 410);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 18;
            this.button_OK.Text = "OK";
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(522, 410);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 19;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // AlsaNia
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(610, 445);
            this.Controls.Add(this.checkBox_MenuLabel);
            this.Controls.Add(this.label_BackgroundView);
            this.Controls.Add(this.numericUpDown_BackgroundView);
            this.Controls.Add(this.checkBox_AutoHideTimeout);
            this.Controls.Add(this.checkBox_AutoHideDeactivate);
            this.Controls.Add(this.label_AutoHideTimeout);
            this.Controls.Add(this.numericUpDown_AutoHideTimeout);
            this.Controls.Add(this.checkBox_ScrollWheel);
            this.Controls.Add(this.label_ScrollWheelMultiplier);
            this.Controls.Add(this.numericUpDown_ScrollWheelMultiplier);
            this.Controls.Add(this.checkBox_ShowTrayIcon);
            this.Controls.Add(this.label_Menu);
            this.Controls.Add(this.comboBox_Menu);
            this.Controls.Add(this.listView_Buttons);
            this.Controls.Add(this.button_CustomLaunch);
            this.Controls.Add(this.button_ClassicMenu);
            this.Controls.Add(this.button_Defaults);
            this.Controls.Add(this.button_Help);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "AlsaNia";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Touchpad Settings";
            this.Load += new System.EventHandler(this.AlsaNia_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BackgroundView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_AutoHideTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ScrollWheelMultiplier)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private void AlsaNia_Load(object sender, EventArgs e)
        {
            ETSettings.ListViewSetIconSpacing(this.listView_Buttons, 82, 70);
            this.ShowSettings();
            // The combo box starts with no selection (-1), so this assignment raises
            // SelectedIndexChanged and lists the first menu through ShowMenu.
            this.comboBox_Menu.SelectedIndex = 0;
        }
        private void ShowSettings()
        {
            // Bit 0x01 of nMenuType and bits 0x02 and 0x04 of nMenuBehaviorType each drive one
            // check box. Their other bits are not shown and are kept by button_OK_Click.
            this.checkBox_MenuLabel.Checked = (ETSettings.MenuOptions.nMenuType & 0x01) != 0;
            SetValue(this.numericUpDown_BackgroundView, ETSettings.MenuOptions.nMenuBackgrounView);
            this.checkBox_AutoHideTimeout.Checked = (ETSettings.MenuOptions.nMenuBehaviorType & 0x02) != 0;
            this.checkBox_AutoHideDeactivate.Checked = (ETSettings.MenuOptions.nMenuBehaviorType & 0x04) != 0;
            SetValue(this.numericUpDown_AutoHideTimeout, ETSettings.MenuOptions.nMenuAutoHideTimeout);
            this.checkBox_ScrollWheel.Checked = ETSettings.MenuOptions.bScrollWheelEnabled;
            SetValue(this.numericUpDown_ScrollWheelMultiplier, ETSettings.MenuOptions.nScrollWheelMultiplier);
            this.checkBox_ShowTrayIcon.Checked = ETSettings.MenuOptions.bShowTrayIcon;
        }
        /// <summary>
        /// Clamps before assigning, because NumericUpDown.Value throws for values outside
        /// Minimum..Maximum. A stored background view of 300 shows as 255, and -5 shows as the
        /// default minimum, 0.
        /// </summary>
        private static void SetValue(NumericUpDown numericUpDown, int nValue)
        {
            numericUpDown.Value = Math.Max(numericUpDown.Minimum, Math.Min(numericUpDown.Maximum, nValue));
        }
        // The menus in the order of the menu numbers of SetCustomMenuItem.
        private ETSettings.ButtonTag[] GetMenuTags()
        {
            // Returns the shared ETSettings array itself, so writes into it change the stored
            // menu. Index 0 and any unlisted index, including -1, give the classic array.
            switch (this.comboBox_Menu.SelectedIndex)
            {
                case 1:
                    return ETSettings.CustomButtonTags;
                case 2:
                    return ETSettings.CustomButtonTags2;
                default:
                    return ETSettings.CustomButtonTagsClassic;
            }
        }
        /// <summary>
        /// Adds one item per slot, empty slots included, so an item's index always equals its slot
        /// number. BeginUpdate and EndUpdate keep the view from redrawing after every item.
        /// </summary>
        private void ShowMenu()
        {
            ETSettings.ButtonTag[] aTags = this.GetMenuTags();
            this.listView_Buttons.BeginUpdate();
            this.listView_Buttons.Items.Clear();
            this.imageList_Buttons.Images.Clear();
            foreach (ETSettings.ButtonTag tag in aTags)
            {
                ListViewItem item = new ListViewItem("");
                // A null tag, or one without a path, stays as a blank item with no icon.
                if (tag != null && !String.IsNullOrEmpty(tag.strExePath))
                {
                    // Backslashes become slashes so the directory is stripped whatever the
                    // platform separator is; a path ending in \mail.exe gets the label mail.
                    item.Text = Path.GetFileNameWithoutExtension(tag.strExePath.Replace('\\', '/'));
                    // A path to a missing file keeps its label but gets no icon, so ImageIndex
                    // stays unset.
                    if (File.Exists(tag.strExePath))
                    {
                        this.imageList_Buttons.Images.Add(Icon.ExtractAssociatedIcon(tag.strExePath));
                        item.ImageIndex = this.imageList_Buttons.Images.Count - 1;
                    }
                }
                this.listView_Buttons.Items.Add(item);
            }
            this.listView_Buttons.EndUpdate();
        }
        private void comboBox_Menu_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ShowMenu();
        }
        private void button_CustomLaunch_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one index is selected, and with none the click does
            // nothing.
            if (this.listView_Buttons.SelectedIndices.Count == 0)
            {
                return;
            }
            int nSlot = this.listView_Buttons.SelectedIndices[0];
            ETSettings.ButtonTag[] aTags = this.GetMenuTags();
            using (CustomLaunch customLaunch = new CustomLaunch())
            {
                // An empty slot opens the dialog blank; otherwise its path and arguments are
                // filled in first.
                if (aTags[nSlot] != null)
                {
                    customLaunch.FilePath = aTags[nSlot].strExePath;
                    customLaunch.FileParams = aTags[nSlot].strParams;
                }
                if (customLaunch.ShowDialog(this) == DialogResult.OK)
                {
                    // The new tag always has button type 0, unique ID 0 and footprint 1; only the
                    // path and arguments come from the dialog.
                    ETSettings.ButtonTag newTag = new ETSettings.ButtonTag();
                    newTag.nButtonType = 0;
                    newTag.nUniqueTypeID = 0;
                    newTag.nMenuFootprint = 1;
                    newTag.strExePath = customLaunch.FilePath;
                    newTag.strParams = customLaunch.FileParams;
                    // Stores under the combo box index as the menu number. The tag is then also
                    // put into the array from GetMenuTags, so the relist shows it without
                    // rereading settings.
                    ETSettings.MenuOptions.SetCustomMenuItem(this.comboBox_Menu.SelectedIndex, nSlot, newTag);
                    aTags[nSlot] = newTag;
                    this.ShowMenu();
                }
            }
        }
        private void button_ClassicMenu_Click(object sender, EventArgs e)
        {
            // Settings are reread after the classic menu is rebuilt. Setting index 0 raises no
            // event when it is already 0, so ShowMenu is called explicitly; it runs twice when the
            // index does change.
            ETSettings.SetupClassicMenu();
            ETSettings.MenuOptions.GetSettings();
            this.comboBox_Menu.SelectedIndex = 0;
            this.ShowMenu();
        }
        private void button_Defaults_Click(object sender, EventArgs e)
        {
            // Resets only the option controls; menus are untouched and nothing is stored until OK.
            ETSettings.MenuOptions.SetDefaultSettings();
            this.ShowSettings();
        }
        private void button_Help_Click(object sender, EventArgs e)
        {
            using (HelpDoc helpDoc = new HelpDoc())
            {
                helpDoc.ShowDialog(this);
            }
        }
        private void button_OK_Click(object sender, EventArgs e)
        {
            // Only bit 0x01 of nMenuType is replaced; its other bits survive.
            ETSettings.MenuOptions.nMenuType = (ETSettings.MenuOptions.nMenuType & ~0x01) | (this.checkBox_MenuLabel.Checked ? 0x01 : 0);
            ETSettings.MenuOptions.nMenuBackgrounView = (int)this.numericUpDown_BackgroundView.Value;
            // Each check box replaces only its own bit. With 0x07 stored, timeout unchecked and
            // deactivate checked: 0x07 & ~0x06 = 0x01, then | 0x04 gives 0x05.
            ETSettings.MenuOptions.nMenuBehaviorType = (ETSettings.MenuOptions.nMenuBehaviorType & ~0x06)
                | (this.checkBox_AutoHideTimeout.Checked ? 0x02 : 0) | (this.checkBox_AutoHideDeactivate.Checked ? 0x04 : 0);
            ETSettings.MenuOptions.nMenuAutoHideTimeout = (int)this.numericUpDown_AutoHideTimeout.Value;
            ETSettings.MenuOptions.bScrollWheelEnabled = this.checkBox_ScrollWheel.Checked;
            ETSettings.MenuOptions.nScrollWheelMultiplier = (int)this.numericUpDown_ScrollWheelMultiplier.Value;
            ETSettings.MenuOptions.bShowTrayIcon = this.checkBox_ShowTrayIcon.Checked;
            // All fields are assigned before any of these Set calls is made.
            ETSettings.MenuOptions.SetMenuType();
            ETSettings.MenuOptions.SetMenuBackgroundView();
            ETSettings.MenuOptions.SetMenuBehaviorType();
            ETSettings.MenuOptions.SetMenuBehaviorTypeAutoHideTimeout();
            ETSettings.MenuOptions.SetScrollWheelEnabled();
            ETSettings.MenuOptions.SetScrollWheelMultiplier();
            ETSettings.MenuOptions.SetShowTrayIcon();
            this.Close();
        }
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Leaves MenuOptions untouched. Esc takes the same path, since this button is the
            // form's CancelButton.
            this.Close();
        }
        protected override void Dispose(bool disposing)
        {
            // components owns the image list, which was created with it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
