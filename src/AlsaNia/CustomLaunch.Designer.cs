using System.Runtime.InteropServices;
using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.Reflection;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace AlsaNia
{
    public partial class CustomLaunch : Form
    {
        private Image m_imageBullseye;
        private string m_strOFDFilter;
        private Cursor m_curBullseye;
        private Button button_Browse;
        private TextBox textBox_Path;
        private TextBox textBox_Params;
        private Label label_Path;
        private Label label_Args;
        private OpenFileDialog openFileDialog1;
        private Button button_OK;
        private Button button_getWindow;
        private LinkLabel linkLabel_Advanced;
        protected bool m_bShowAdvanced = false;
        private Label label_DragDropDescription;
        private PictureBox pictureBoxAppIcon;
        private string m_strPathBeforeDrag;
        private Image m_imageBeforeDrag;
        private System.ComponentModel.Container components;
        [DllImport("user32.dll", EntryPoint="WindowFromPoint")]
        private static extern IntPtr WindowFromPoint(Point Point);
        [DllImport("user32.dll", EntryPoint="GetWindowThreadProcessId")]
        private static extern long GetWindowThreadProcessId(IntPtr handle, ref int lpdwProcessID);
        public CustomLaunch()
        {
            var bInitialized = false;
            try
            {
                InitializeComponent();
                var oResManager = new ResourceManager("AlsaNia.Graphics", Assembly.GetExecutingAssembly());
                m_imageBullseye = (Image)oResManager.GetObject("Target1");
                try
                {
                    m_curBullseye = new Cursor(Assembly.GetExecutingAssembly().GetManifestResourceStream("Target.cur"));
                }
                catch (Exception ex)
                {
                    m_curBullseye = Cursors.Cross;
                }
                m_strOFDFilter = "";
                bInitialized = true;
            }
            finally
            {
                if (!bInitialized)
                    base.Dispose(true);
            }
        }
        public string FilePath
        {
            set
            {
                textBox_Path.Text = value;
            }

            get
            {
                return textBox_Path.Text;
            }
        }
        public string FileParams
        {
            set
            {
                textBox_Params.Text = value;
            }

            get
            {
                return textBox_Params.Text;
            }
        }
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomLaunch));
            this.button_Browse = new System.Windows.Forms.Button();
            this.textBox_Path = new System.Windows.Forms.TextBox();
            this.textBox_Params = new System.Windows.Forms.TextBox();
            this.label_Path = new System.Windows.Forms.Label();
            this.label_Args = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_getWindow = new System.Windows.Forms.Button();
            this.linkLabel_Advanced = new System.Windows.Forms.LinkLabel();
            this.label_DragDropDescription = new System.Windows.Forms.Label();
            this.pictureBoxAppIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAppIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // button_Browse
            // 
            this.button_Browse.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button_Browse.Location = new System.Drawing.Point(368, 138);
            this.button_Browse.Name = "button_Browse";
            this.button_Browse.Size = new System.Drawing.Size(89, 23);
            this.button_Browse.TabIndex = 0;
            this.button_Browse.Text = "Browse";
            this.button_Browse.UseVisualStyleBackColor = true;
            this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
            // 
            // textBox_Path
            // 
            this.textBox_Path.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox_Path.Location = new System.Drawing.Point(13, 140);
            this.textBox_Path.Name = "textBox_Path";
            this.textBox_Path.Size = new System.Drawing.Size(349, 21);
            this.textBox_Path.TabIndex = 1;
            // 
            // textBox_Params
            // 
            this.textBox_Params.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox_Params.Location = new System.Drawing.Point(13, 204);
            this.textBox_Params.Name = "textBox_Params";
            this.textBox_Params.Size = new System.Drawing.Size(213, 21);
            this.textBox_Params.TabIndex = 2;
            // 
            // label_Path
            // 
            this.label_Path.AutoSize = true;
            this.label_Path.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label_Path.Location = new System.Drawing.Point(13, 122);
            this.label_Path.Name = "label_Path";
            this.label_Path.Size = new System.Drawing.Size(32, 15);
            this.label_Path.TabIndex = 3;
            this.label_Path.Text = "Path";
            // 
            // label_Args
            // 
            this.label_Args.AutoSize = true;
            this.label_Args.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label_Args.Location = new System.Drawing.Point(13, 186);
            this.label_Args.Name = "label_Args";
            this.label_Args.Size = new System.Drawing.Size(114, 15);
            this.label_Args.TabIndex = 4;
            this.label_Args.Text = "Custom Arguments";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Exe files|*.exe|All files|*.*";
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(382, 216);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 5;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_getWindow
            // 
            this.button_getWindow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_getWindow.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_getWindow.Location = new System.Drawing.Point(341, 27);
            this.button_getWindow.Name = "button_getWindow";
            this.button_getWindow.Size = new System.Drawing.Size(116, 45);
            this.button_getWindow.TabIndex = 6;
            this.button_getWindow.Text = "Find Window";
            this.button_getWindow.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_getWindow.UseVisualStyleBackColor = true;
            this.button_getWindow.MouseCaptureChanged += new System.EventHandler(this.button_getWindow_MouseCaptureChanged);
            this.button_getWindow.MouseMove += new System.Windows.Forms.MouseEventHandler(this.button_getWindow_MouseMove);
            this.button_getWindow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_getWindow_MouseDown);
            // 
            // linkLabel_Advanced
            // 
            this.linkLabel_Advanced.AutoSize = true;
            this.linkLabel_Advanced.Location = new System.Drawing.Point(156, 172);
            this.linkLabel_Advanced.Name = "linkLabel_Advanced";
            this.linkLabel_Advanced.Size = new System.Drawing.Size(97, 13);
            this.linkLabel_Advanced.TabIndex = 7;
            this.linkLabel_Advanced.TabStop = true;
            this.linkLabel_Advanced.Text = "Advanced Settings";
            this.linkLabel_Advanced.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Advanced_LinkClicked);
            // 
            // label_DragDropDescription
            // 
            this.label_DragDropDescription.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label_DragDropDescription.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.label_DragDropDescription.Location = new System.Drawing.Point(10, 8);
            this.label_DragDropDescription.Name = "label_DragDropDescription";
            this.label_DragDropDescription.Size = new System.Drawing.Size(321, 112);
            this.label_DragDropDescription.TabIndex = 8;
            this.label_DragDropDescription.Text = resources.GetString("label_DragDropDescription.Text");
            // 
            // pictureBoxAppIcon
            // 
            this.pictureBoxAppIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBoxAppIcon.Location = new System.Drawing.Point(295, 172);
            this.pictureBoxAppIcon.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxAppIcon.Name = "pictureBoxAppIcon";
            this.pictureBoxAppIcon.Size = new System.Drawing.Size(64, 64);
            this.pictureBoxAppIcon.TabIndex = 9;
            this.pictureBoxAppIcon.TabStop = false;
            // 
            // CustomLaunch
            // 
            this.AcceptButton = this.button_OK;
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(467, 249);
            this.Controls.Add(this.pictureBoxAppIcon);
            this.Controls.Add(this.label_DragDropDescription);
            this.Controls.Add(this.linkLabel_Advanced);
            this.Controls.Add(this.button_getWindow);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.label_Args);
            this.Controls.Add(this.label_Path);
            this.Controls.Add(this.textBox_Params);
            this.Controls.Add(this.textBox_Path);
            this.Controls.Add(this.button_Browse);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CustomLaunch";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Custom Launch";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CustomLaunch_Load);
            this.DragLeave += new System.EventHandler(this.CustomLaunch_DragLeave);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.CustomLaunch_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.CustomLaunch_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAppIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private void button_Browse_Click(object sender, EventArgs e)
        {
            if (this.textBox_Path.Text.Length > 0)
            {
                this.openFileDialog1.InitialDirectory = File.Exists(this.textBox_Path.Text) ? Path.GetDirectoryName(this.textBox_Path.Text) : this.textBox_Path.Text;
            }
            else
            {
                this.openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            }
            this.openFileDialog1.Filter = this.m_strOFDFilter;
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.textBox_Path.Text = this.openFileDialog1.FileName;
                using (Icon appIcon = Icon.ExtractAssociatedIcon(this.openFileDialog1.FileName))
                {
                    if (pictureBoxAppIcon.Image != null)
                        pictureBoxAppIcon.Image.Dispose();
                    pictureBoxAppIcon.Image = appIcon.ToBitmap();
                }
            }
        }
        private void CustomLaunch_DragEnter(object sender, DragEventArgs e)
        {
            this.m_strPathBeforeDrag = this.textBox_Path.Text;
            this.m_imageBeforeDrag = this.pictureBoxAppIcon.Image;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
                String strAppPath;
                String[] astrFiles = (String[])e.Data.GetData(DataFormats.FileDrop);
                if (astrFiles.Length > 0)
                {
                    strAppPath = astrFiles[0];
                    if (File.Exists(strAppPath))
                    {
                        using (Icon appIcon = Icon.ExtractAssociatedIcon(strAppPath))
                        {
                            pictureBoxAppIcon.Image = appIcon.ToBitmap();
                        }
                        this.textBox_Path.Text = strAppPath;
                    }
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        private void CustomLaunch_DragDrop(object sender, DragEventArgs e)
        {
            if (this.m_imageBeforeDrag != null && this.m_imageBeforeDrag != this.pictureBoxAppIcon.Image)
                this.m_imageBeforeDrag.Dispose();
            this.m_strPathBeforeDrag = null;
        }
        private void CustomLaunch_DragLeave(object sender, EventArgs e)
        {
            // A drag that has already been dropped or left has nothing to put back.
            if (this.m_strPathBeforeDrag == null)
                return;
            if (this.pictureBoxAppIcon.Image != this.m_imageBeforeDrag)
                this.pictureBoxAppIcon.Image.Dispose();
            this.pictureBoxAppIcon.Image = this.m_imageBeforeDrag;
            this.textBox_Path.Text = this.m_strPathBeforeDrag;
            this.m_strPathBeforeDrag = null;
        }
        private void button_getWindow_MouseDown(object sender, MouseEventArgs e)
        {
            this.button_getWindow.Image = null;
            this.Cursor = this.m_curBullseye;
        }
        private void button_getWindow_MouseCaptureChanged(object sender, EventArgs e)
        {
            this.button_getWindow.Image = this.m_imageBullseye;
            if (!this.button_getWindow.Capture)
            {
                this.Cursor = Cursors.Default;
            }
        }
        private void linkLabel_Advanced_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!this.m_bShowAdvanced)
            {
                this.m_bShowAdvanced = true;
                this.textBox_Params.Show();
                this.label_Args.Show();
            }
            else
            {
                this.m_bShowAdvanced = false;
                this.textBox_Params.Hide();
                this.label_Args.Hide();
            }
        }
        private void CustomLaunch_Load(object sender, EventArgs e)
        {
            this.button_getWindow.Image = this.m_imageBullseye;
            this.LoadLocalizeStrings();
            if (this.textBox_Params.Text.Length > 0)
            {
                this.m_bShowAdvanced = true;
                this.textBox_Params.Show();
                this.label_Args.Show();
            }
            else
            {
                this.m_bShowAdvanced = false;
                this.textBox_Params.Hide();
                this.label_Args.Hide();
            }
        }
        private void button_OK_Click(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(FilePath) == true)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
            this.Close();
        }
        private void LoadLocalizeStrings()
        {
            ResourceManager oResManager;
            Assembly oExecAssembly = null;
            CultureInfo oCultInfo = null;
			oResManager = null;
            try
            {
                oExecAssembly = Assembly.GetExecutingAssembly();
                oCultInfo = new CultureInfo(CultureInfo.CurrentCulture.Name);
                int LCID = CultureInfo.CurrentCulture.LCID;
                switch (LCID)
                {
                    case 1040:
                    case 2064:
                        {
                            oResManager = new ResourceManager("AlsaNia.it-IT", oExecAssembly);
                            break;
                        }
                    case 1041:
                        {
                            oResManager = new ResourceManager("AlsaNia.ja-JA", oExecAssembly);
                            break;
                        }
                    case 1042:
                        {
                            oResManager = new ResourceManager("AlsaNia.ko-KO", oExecAssembly);
                            break;
                        }
                    case 1031:
                    case 2055:
                    case 3079:
                    case 4103:
                    case 5127:
                        {
                            oResManager = new ResourceManager("AlsaNia.de-DE", oExecAssembly);
                            break;
                        }
                    case 1036:
                    case 2060:
                    case 3084:
                    case 4108:
                    case 5132:
                        {
                            oResManager = new ResourceManager("AlsaNia.fr-FR", oExecAssembly);
                            break;
                        }
                    case 1034:
                    case 2058:
                    case 3082:
                    case 4106:
                    case 5130:
                    case 6154:
                    case 7178:
                    case 8202:
                    case 9226:
                    case 10250:
                    case 11274:
                    case 12298:
                    case 13322:
                    case 14346:
                    case 15370:
                    case 16394:
                    case 17418:
                    case 18442:
                    case 19466:
                    case 20490:
                        {
                            oResManager = new ResourceManager("AlsaNia.es-ES", oExecAssembly);
                            break;
                        }
                    case 1046:
                    case 2070:
                        {
                            oResManager = new ResourceManager("AlsaNia.pt-BR", oExecAssembly);
                            break;
                        }
                    case 1054:
                        {
                            oResManager = new ResourceManager("AlsaNia.th-TH", oExecAssembly);
                            break;
                        }
                    case 1028:
                    case 3076:
                    case 4100:
                    case 5124:
                        {
                            oResManager = new ResourceManager("AlsaNia.zh-TW", oExecAssembly);
                            break;
                        }
                    case 2052:
                        {
                            oResManager = new ResourceManager("AlsaNia.zh-CN", oExecAssembly);
                            break;
                        }
                    default:
                        {
                            oResManager = new ResourceManager("AlsaNia.en-US", oExecAssembly);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                oResManager = new ResourceManager("AlsaNia.AlsaNia", oExecAssembly);
            }
            this.button_Browse.Text = oResManager.GetString("BT_BROWSE", oCultInfo);
            this.label_Path.Text = oResManager.GetString("TX_PATH", oCultInfo);
            this.label_Args.Text = oResManager.GetString("TX_ARGS", oCultInfo);
            this.openFileDialog1.Filter = oResManager.GetString("OFD_FILTER", oCultInfo);
            this.button_OK.Text = oResManager.GetString("BT_OK", oCultInfo);
            this.button_getWindow.Text = oResManager.GetString("TX_FIND", oCultInfo);
            this.linkLabel_Advanced.Text = oResManager.GetString("TX_ADVANCED", oCultInfo);
            this.Text = oResManager.GetString("TX_CUSTOM_LAUNCH", oCultInfo);
            this.label_DragDropDescription.Text = oResManager.GetString("TX_DRAGDROP_DESC", oCultInfo);
            this.m_strOFDFilter = oResManager.GetString("OFD_FILTER", oCultInfo);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
