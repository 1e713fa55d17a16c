/*
 * Shows a resizable tool window with an HTML help page embedded in the assembly, in a docked
 * browser that cannot navigate away, accept dropped files or use browser shortcuts. On Load, the
 * handler maps the current culture's LCID to a manifest resource name and a matching resource set.
 * It streams that page into the browser, or shows a fixed "unavailable" page if the stream is
 * missing or any step throws. It then sets the caption from the chosen set's TX_HELP_TITLE string.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using System.Resources;

namespace AlsaNia
{
	/// <summary>
	/// This is the Help Documentation window.
	/// </summary>
	public class HelpDoc : System.Windows.Forms.Form
	{
		private System.Windows.Forms.WebBrowser webBrowser_HelpDoc;
		/// <summary>
		/// Nothing in this class assigns it, so it stays null, and the private Dispose checks for
		/// that before disposing it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public HelpDoc()
		{
			// If InitializeComponent throws, the half-built form is disposed before the exception
			// is rethrown, so no caller receives a partly initialized window.
			try {	InitializeComponent();	}
			catch { base.Dispose(true); throw; }
		}

		/// <summary>
		/// Called only from Dispose(bool) when disposing is true, ahead of the base form's
		/// disposal.
		/// </summary>
		private void Dispose()
		{
			if (components != null) 
			{
				components.Dispose();
			}			
		}
		/// <summary>
		/// The Load handler is wired here, so the help page and title are chosen when the form
		/// first loads, not in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpDoc));
			this.webBrowser_HelpDoc = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// webBrowser_HelpDoc
			// 
			this.webBrowser_HelpDoc.AllowNavigation = false;
			this.webBrowser_HelpDoc.AllowWebBrowserDrop = false;
			this.webBrowser_HelpDoc.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser_HelpDoc.Location = new System.Drawing.Point(0, 0);
			this.webBrowser_HelpDoc.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser_HelpDoc.Name = "webBrowser_HelpDoc";
			this.webBrowser_HelpDoc.Size = new System.Drawing.Size(492, 486);
			this.webBrowser_HelpDoc.TabIndex = 0;
			this.webBrowser_HelpDoc.WebBrowserShortcutsEnabled = false;
			// 
			// HelpDoc
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(492, 486);
			this.Controls.Add(this.webBrowser_HelpDoc);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "HelpDoc";
			this.Opacity = 0.95;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Torritix EdgeTouch Help";
			this.Load += new System.EventHandler(this.HelpDoc_Load);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// This is the Help Document Load Event handler; it picks the localized help file and title for the current culture.
		/// </summary>
		private void HelpDoc_Load(object sender, EventArgs e)
		{
			Assembly UIAssembly = null;
			ResourceManager Resmgr = null;
			string HelpFileName;
			Stream HelpFileStream;
			CultureInfo ci=null;
			Resmgr = null;
			try
			{
				UIAssembly = Assembly.GetExecutingAssembly();
				// If this throws, ci stays null, and the later GetString call with a null culture
				// uses the current UI culture instead.
				ci = new CultureInfo(CultureInfo.CurrentCulture.Name);
				// Several LCIDs share one page, for example 2070 and 1046 both load 1046.htm with
				// the AlsaNia.pt-BR resource set.
				switch (CultureInfo.CurrentCulture.LCID)
				{
					case 1046:
					case 2070:	
						HelpFileName="1046.htm";
						Resmgr = new ResourceManager("AlsaNia.pt-BR",UIAssembly);
						break;
					case 1028:
					case 3076:	
					case 4100:	
					case 5124:	
						HelpFileName="3076.htm";
						Resmgr = new ResourceManager("AlsaNia.zh-TW",UIAssembly);
						break;
					case 1034:
					case 2058:
					case 3082:	
					case 16394:	
					case 12298:	
					case 18442:	
					case 20490:	
					case 19466:	
					case 11274:	
					case 15370:	
					case 5130:	
					case 4106:	
					case 13322:	
					case 14346:
					case 6154:	
					case 7178:	
					case 9226:	
					case 8202:	
					case 17418:	
					case 10250:	
						// Every Spanish LCID maps to 1034.htm.
						HelpFileName="1034.htm";
						Resmgr = new ResourceManager("AlsaNia.es-ES",UIAssembly);
						break;
					case 1031:
					case 2055:	
					case 3079:	
					case 5127:	
					case 4103:	
						HelpFileName="1031.htm";
						Resmgr = new ResourceManager("AlsaNia.de-DE",UIAssembly);
						break;
					case 2052:
						HelpFileName="2052.htm";
						Resmgr = new ResourceManager("AlsaNia.zh-CN",UIAssembly);
						break;
					case 1036:
					case 2060:	
					case 3084:	
					case 5132:	
					case 4108:	
						HelpFileName="1036.htm";
						Resmgr = new ResourceManager("AlsaNia.fr-FR",UIAssembly);
						break;
					case 4105:
					case 1033:
					case 2057:
					case 3081:
					case 10249:
					case 9225:
					case 12297:
					case 5129:
					case 6153:
					case 11273:
					case 13321:
					case 8201:
					case 16393:
					case 14345:
					case 20489:
					case 19465:
					case 17417:
						HelpFileName="1033.htm";
						Resmgr = new ResourceManager("AlsaNia.en-US",UIAssembly);
						break;
					case 1041:
						HelpFileName="1041.htm";
						Resmgr = new ResourceManager("AlsaNia.ja-JA",UIAssembly);
						break;
					case 1040:	
					case 2064:
						HelpFileName="1040.htm";
						Resmgr = new ResourceManager("AlsaNia.it-IT",UIAssembly);
						break;
					case 1054:	
						HelpFileName="1054.htm";
						Resmgr = new ResourceManager("AlsaNia.th-TH",UIAssembly);
						break;
					case 1042:	
						HelpFileName="1042.htm";
						Resmgr = new ResourceManager("AlsaNia.ko-KO",UIAssembly);
						break;
					// Any LCID not listed gets the same page and resource set as the 1033.htm
					// group.
					default:
						HelpFileName="1033.htm";
						Resmgr = new ResourceManager("AlsaNia.en-US",UIAssembly);
						break;
				}
				if (UIAssembly != null)
				{
					// The resource is looked up by the bare file name, and a null stream means no
					// resource has that exact name.
					HelpFileStream= UIAssembly.GetManifestResourceStream(HelpFileName);
					if (HelpFileStream!= null)
					{
						webBrowser_HelpDoc.DocumentStream = HelpFileStream;
					}
					else
					{
						webBrowser_HelpDoc.DocumentText="<HTML><Body>Help file unavailable.</Body></HTML>";
					}
				}
				else
				{
					webBrowser_HelpDoc.DocumentText="<HTML><Body>Help file unavailable.</Body></HTML>";					
				}
			}
			catch (Exception) 
			{
				webBrowser_HelpDoc.DocumentText="<HTML><Body>Help file unavailable.</Body></HTML>";
				// This resets the title resources to the neutral AlsaNia set whenever anything
				// above throws, replacing whatever culture-specific manager the switch picked.
				Resmgr = new ResourceManager("AlsaNia.AlsaNia",UIAssembly);
			}
			// Resmgr is set on every path that reaches here, since each switch branch and the
			// catch assign it. The culture passed is ci, which stays null if the throw came before
			// ci was made.
			Text =Resmgr.GetString("TX_HELP_TITLE",ci);
		}
		/// <summary>
		/// With disposing true, components are released first, and base disposal still runs in the
		/// finally block if that throws; otherwise only the base disposal runs.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				try	{	Dispose();	}	finally	{base.Dispose( true );}
			}
			else
			{
				base.Dispose( false );
			}
		}
	}
}
