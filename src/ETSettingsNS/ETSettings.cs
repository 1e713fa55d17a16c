/*
 * Loads and saves the settings of a popup menu and scroll-wheel feature through the Windows
 * registry, holding them in static fields that the rest of the program reads directly.
 * PopulateSettingsFromSystem builds the help file path. GetSettings then copies per-user values
 * from HKEY_CURRENT_USER into MenuOptions and into the three ButtonTag arrays, and
 * GetDefaultSettings fills MenuOptionsDefaults from HKEY_LOCAL_MACHINE. Each Set method writes one
 * MenuOptions field back to the per-user key, and SetCustomMenuItem writes one button slot.
 * SetupClassicMenu checks for installed programs and the registered mail and web clients, rebuilds
 * the default menu's seven slots, then sends an update message over a named pipe. Registry
 * failures never propagate: every method catches them and either falls back to hardcoded values or
 * skips the write.
 */
using System;
using System.Runtime.InteropServices;
using NSNamedPipes;
 


namespace ETSettingsNS
{
		
	/// <summary>
	/// Every member is static, so all callers share one copy of the settings, the three button
	/// arrays and the defaults.
	/// </summary>
	internal class ETSettings
	{
		public static bool g_bUseAboutDialog;
		/// <summary>
		/// Full path of the ETouch.chm help file. It is null until GetHelpPath runs, and
		/// PopulateSettingsFromSystem calls GetHelpPath first.
		/// </summary>
		public static string strHelpFilePath;

		/// <summary>
		/// Sets the help path, loads the per-user values, then loads the machine defaults. Because
		/// GetDefaultSettings marks the defaults as populated, a later SetDefaultSettings reuses
		/// them instead of reading the registry again. Always returns 0, because every call it
		/// makes absorbs its own registry errors.
		/// </summary>
		public static int PopulateSettingsFromSystem()
		{
			GetHelpPath();			

			ETSettings.MenuOptions.GetSettings();
			ETSettings.MenuOptions.GetDefaultSettings();
			return 0;
		}

		
		//Generate the CHM Path.
		public static int GetHelpPath()
		{
			// Get CHM Help file path.

			Microsoft.Win32.RegistryKey rkBaseGP;
			string sPath;

			rkBaseGP = null;
			sPath = null;

			// Any exception from the registry read, such as denied access or a non-string
			// InstallPath, is caught and handled like a missing key, so a path is always produced.
			try
			{
				// Opens the machine-wide install key read-only. OpenSubKey returns null rather
				// than throwing when the key does not exist, and a null result selects the Program
				// Files fallback below.
				rkBaseGP = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( "SOFTWARE\\Veltafen\\GlidePath" );

				if( rkBaseGP != null )
				{
					// If the key exists but has no InstallPath value, the empty default leaves
					// only the separator and the file name, giving a result of \ETouch.chm.
					sPath = (string)rkBaseGP.GetValue( "InstallPath", "" );
	
					rkBaseGP.Close();
				}
				else
				{
					sPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Torritix EdgeTouch";
				}
			}
			catch( Exception excep5 )
			{
				// Return the default value if registry retrieval
				 // causes an exception for whatever reason.
				sPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Torritix EdgeTouch";
			}
			string sFilenameEnd = "ETouch.chm";
			// The separator is appended without checking whether the folder already ends in one.
			// GetInstallPath, by contrast, adds one only when it is missing.
			sPath = sPath + "\\" + sFilenameEnd;
			// The path is stored in the static field rather than returned; the int result is
			// always 0.
			strHelpFilePath = sPath;

			return 0;
		}

	
		//Read registry for install path
		public static string GetInstallPath()
		{
			// Get Install Path            
			Microsoft.Win32.RegistryKey rkBaseGP;
			// Uses the same lookup and fallback as GetHelpPath, but returns the folder itself
			// instead of storing a file path.
			string sPath = null;

			rkBaseGP = null;

			try
			{
				rkBaseGP = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( "SOFTWARE\\Veltafen\\GlidePath" );

				if( rkBaseGP != null )
				{
					sPath = (string)rkBaseGP.GetValue( "InstallPath", "" );
	
					rkBaseGP.Close();
				}
				else
				{
					sPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Torritix EdgeTouch";
				}
			}
			catch( Exception excep5 )
			{
				sPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Torritix EdgeTouch";
			}
			
			// Ensures a trailing backslash so callers can append a file name directly, as
			// SetupClassicMenu does with AlsaNia.exe. For example, C:\Apps\X becomes C:\Apps\X\,
			// and an empty InstallPath value becomes a lone backslash.
			if( ! sPath.EndsWith( @"\" ) )
			{
				sPath = sPath + @"\";
			}

			return sPath;
	
		}

		//Access registry to find the default web browser
		public static string GetRegDefaultsApp_Web()
		{
			Microsoft.Win32.RegistryKey rkBase = null;
			string sKey;
			string sPath = null;

			//
			// This function reads the registered StartMenuInternet client (current user first,
			// then local machine) and its \shell\open\command sub-key to compute what application
			// is set to open URLs. If no client is registered, HKCR\http\shell\open\command is used.
			//
			// The internah web browser (IEXPLORE.EXE) is the default value if we can't find it.
			//
			try
			{
                // The per-user registration wins over the machine-wide one. The HKLM key is
                // consulted only when the HKCU key is absent.
                rkBase = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Clients\\StartMenuInternet");
                if (rkBase == null)
                {
                    rkBase = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Clients\\StartMenuInternet");
                }

				if( rkBase != null )
				{
					sKey = "";
					// The key's unnamed default value holds the registered client's subkey name.
					// The empty string serves both as the value name and as the result when that
					// value is unset.
					sPath = (string)rkBase.GetValue( sKey, sKey );
					rkBase.Close();


	                string sDelim = "\\";
						// Builds the path of the client's open command by placing the client name
						// between the StartMenuInternet base key and shell\open\command.
						string sCommand = "SOFTWARE\\Clients\\StartMenuInternet" + sDelim + 
														sPath + sDelim +
						"\\shell\\open\\command";
						// The command subkey is again looked up per-user first and machine-wide
						// second, regardless of which hive supplied the client name.
						rkBase = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( sCommand );
						if( rkBase == null )
						{
							rkBase = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( sCommand );
						}


	                sKey = "";
					// The result is the raw command line as stored, which may contain quotes and
					// arguments. SetupClassicMenu splits it into an executable and parameters.
					sPath = (string)rkBase.GetValue( sKey, sKey );
					rkBase.Close();
				}
				else
				{
					// With no StartMenuInternet registration in either hive, the http protocol
					// handler's open command is used instead.
					rkBase = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey( "http\\shell\\open\\command" );

					if( rkBase != null )
					{
						sKey = "";
						sPath = (string)rkBase.GetValue( sKey, sKey );
						rkBase.Close();
					}

					else // Couldn't find one ...
					{
	                    // Reached only when neither registry source exists. The result is a bare
	                    // executable path with no arguments.
	                    sPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Internet Explorer\\IEXPLORE.EXE";
					}
				}
			}
			catch( Exception excep1 )
			{
                // Any exception ends at the same fallback path, so every exit returns a string and
                // callers can test Length without checking for null.
                sPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Internet Explorer\\IEXPLORE.EXE";
			}

			return sPath;
		}

		//Access registry to find the default contacts address book
		public static string GetRegDefaultsApp_Contacts()
		{
			// Uses the same two-step lookup as GetRegDefaultsApp_Web for the registered contacts
			// client. Here, however, every failure yields an empty string rather than a fallback
			// program, so an empty result means no client was found.
			Microsoft.Win32.RegistryKey rkBase= null;
			string sKey;
			string sPath = null;
			Microsoft.Win32.RegistryKey rkSub = null;
			string sTemp;

			try
			{
                rkBase = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Clients\\Contacts");
                if (rkBase == null)
                {
                    rkBase = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Clients\\Contacts");
                }

				if( rkBase != null )
				{
					sKey = "";
					sPath = (string)rkBase.GetValue( sKey, sKey );
					rkBase.Close();

					string sDelim = "\\";
						string sCommand = "SOFTWARE\\Clients\\Contacts" + sDelim + 
						sPath + sDelim +
						"\\shell\\open\\command";
						// The command key goes into rkSub, and the explicit null check below turns
						// a missing command key into an empty string.
						rkSub = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( sCommand );
						if( rkSub == null )
						{
							rkSub = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( sCommand );
						}
	
					if( rkSub != null )
					{
						sTemp = "";
						sPath = (string)rkSub.GetValue( sTemp, sTemp );
						rkSub.Close();
					}
					else
					{
	                    sPath = "";
					}
				}
				else
				{
	                sPath = "";
				}
			}
			catch( Exception excep1 )
			{
                sPath = "";
			}

			return sPath;
		}
		
		//Access registry to find the default mail application
		public static string GetRegDefaultsApp_Mail()
		{
			// Mirrors GetRegDefaultsApp_Contacts for the mail client. SetupClassicMenu skips the
			// email button entirely when this returns an empty string.
			Microsoft.Win32.RegistryKey rkBase = null;
			string sKey;
			string sPath = null;
			Microsoft.Win32.RegistryKey rkSub = null;
			string sTemp;

			try
			{
				rkBase = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( "SOFTWARE\\Clients\\Mail" );
                if (rkBase == null)
                {
                    rkBase = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Clients\\Mail");
                }

				if( rkBase != null )
				{
					sKey = "";
					sPath = (string)rkBase.GetValue( sKey, sKey );
					rkBase.Close();

					string sDelim = "\\";
						string sCommand = "SOFTWARE\\Clients\\Mail" + sDelim + 
						sPath + sDelim +
						"\\shell\\open\\command";
						rkSub = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( sCommand );
						if( rkSub == null )
						{
							rkSub = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( sCommand );
						}
	
					if( rkSub != null )
					{
						sTemp = "";
						// Returns the raw open command, for example a quoted executable followed
						// by switches. SetupClassicMenu parses that text.
						sPath = (string)rkSub.GetValue( sTemp, sTemp );
						rkSub.Close();
					}
					else
					{
						sPath = "";
					}
				}
				else
				{
	                sPath = "";
				}
			}
			catch( Exception excep1 )
			{
                sPath = "";
			}

			return sPath;
		}
		
		//Access registry to find out which application is set to be a default text editor.
		public static string GetRegDefaultsApp_Editor()
		{
			// Only HKEY_CLASSES_ROOT is searched. The first candidate key that exists wins, even
			// if its default value is empty, and in that case an empty string is returned instead
			// of the Notepad fallback.
			Microsoft.Win32.RegistryKey rkBase = null;
			string sPath = null;

			//
			// This function tries the registered edit/open commands of winword, wordpad and notepad
			// under HKCR\Applications to compute what application to edit text files with (defaults to notepad }.
			//
			try
			{
				//
				// Have a crack at winword's edit command...
				//
				rkBase = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey( "Applications" + "\\WINWORD.EXE" + "\\shell\\edit\\command" );

				// Once Word's edit command key exists, WordPad and Notepad are never consulted.
				if( rkBase != null )
				{
					string sKey = "";
					sPath = (string)rkBase.GetValue( sKey, sKey );
					rkBase.Close();
				}
				else
				{
					//
					// Try wordpad (boo!) ...
					//
					rkBase = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey( "Applications" + "\\WordPad.exe" + "\\shell\\open\\command" );

					if( rkBase != null )
					{
						string sKey = "";
						sPath = (string)rkBase.GetValue( sKey, sKey );
						rkBase.Close();
					}
					else
					{
						rkBase = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey( "Applications" + "\\Notepad.exe" + "\\shell\\open\\command" );

						if( rkBase != null )
						{
							string sKey = "";
							sPath = (string)rkBase.GetValue( sKey, sKey );
							rkBase.Close();
						}
						else
						{
							// Fall back to notepad in the system folder

							sPath = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\NOTEPAD.EXE";
						}
					}
				}
			}
			catch( Exception excep1 )
			{
				// Fall back to notepad in the system folder
				sPath = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\NOTEPAD.EXE";
			}

			// Unlike the mail and contacts lookups, this returns an empty string only when a found
			// command key has an empty default value.
			return sPath;
		}

		// Some utility functions for the listview
		public static void ListViewSetIconSpacing( System.Windows.Forms.ListView listView, int cx, int cy )
		{
			// Packs both spacings into one lParam, with horizontal spacing in the low 16 bits and
			// vertical spacing in the high 16 bits.
			const int LVM_SETICONSPACING = 0x1035;
			int lParam;
			IntPtr iLParam;

			// For example, cx = 64 and cy = 48 give 64 + (48 << 16) = 64 + 3145728 = 3145792. cx
			// is masked to 16 bits so it cannot spill into the cy half. cy is not masked, so any
			// bits it has above 16 are lost in the 32-bit shift.
			lParam = ( ( cx & 0xffff ) + ( cy << 16 ) );
			iLParam = (IntPtr)lParam;

			// Reading listView.Handle creates the native control if it does not exist yet. The
			// value returned by SendMessage is ignored.
			ImportFunctions.SendMessage(listView.Handle, LVM_SETICONSPACING, IntPtr.Zero, iLParam );
		}

        
        ///////////////////////////////////////////////////////////////////////////////
        // Function	                                                                 //
        //	SetupClassicMenu()                                                       //
        //                                                                            //
        // Called when the menu type is changed to/from "classic" mode.              //
        // Sets up the buttons in the classic popup menu                             //
        ///////////////////////////////////////////////////////////////////////////////
        public static void SetupClassicMenu()
        {
            // nButton is the next free slot in the default menu. Buttons are packed from slot 0
            // with no gaps, so each missing program shifts every later button up by one. For
            // example, if only the scan program is absent, Control Panel lands in slot 1 instead
            // of slot 2.
            int nButton = 0;

            //
            // Set the buttons in the custom menu 'as if' they came from the registry
            //

            //
            // Button 1: The automate capture
            //
            string AutomateExe;

            // Each optional program button is added only when its executable exists at this fixed
            // location under Program Files.
            AutomateExe = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Torritix\\FaceAware\\FACons.exe";

            if (System.IO.File.Exists(AutomateExe))
            {
                ETSettings.ButtonTag newTag;

                newTag = new ETSettings.ButtonTag();

                newTag.strParams = "";
                newTag.nButtonType = 5;
                newTag.nUniqueTypeID = 4;
                newTag.nMenuFootprint = 1;
                newTag.strExePath = AutomateExe;

                // Menu 0 is the DefaultMenu key, which GetSettings loads into
                // CustomButtonTagsClassic. This call writes only the registry, not the in-memory
                // array.
                ETSettings.MenuOptions.SetCustomMenuItem(0, 0, newTag);


                // Assigned rather than incremented because this button can only ever occupy slot
                // 0.
                nButton = 1;
            }

           
            // Button 2: Capture scan
            //
            string TorritixTExe;

            TorritixTExe = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\TORRITIX\\Torritix Capture\\ezscan.exe";

            if (System.IO.File.Exists(TorritixTExe))
            {
                ETSettings.ButtonTag newTag2;

                newTag2 = new ETSettings.ButtonTag();

                newTag2.strParams = "";
                newTag2.nButtonType = 6;
                newTag2.nUniqueTypeID = 5;
                newTag2.nMenuFootprint = 1;
                newTag2.strExePath = TorritixTExe;

                // Written at nButton, which is 0 or 1 depending on whether the first button was
                // added.
                ETSettings.MenuOptions.SetCustomMenuItem(0, nButton, newTag2);


                nButton++;
            }


            //
            // Button 3: Control Panel
            
            ETSettings.ButtonTag newTag3;

            // Control Panel needs no existence check and is always written, so at least one slot
            // is always a real button. It carries no executable or parameters.
            newTag3 = new ETSettings.ButtonTag();

            newTag3.strExePath = "";
            newTag3.strParams = "";
    
            newTag3.nButtonType = 3;
            newTag3.nUniqueTypeID = 0;
            newTag3.nMenuFootprint = 1;

            ETSettings.MenuOptions.SetCustomMenuItem(0, nButton, newTag3);

            nButton++;


            //
            // Button 4: Email
            // Set exepath to default app, if legal in the registry.
            
            string sMail;

            // An empty string means no mail client is registered, and the whole email button is
            // skipped.
            sMail = GetRegDefaultsApp_Mail();

            if (sMail.Length > 0 )
            {                
                ETSettings.ButtonTag newTag4;
          
                newTag4 = new ETSettings.ButtonTag();

                newTag4.strExePath = "";
                newTag4.strParams = "";

                newTag4.nButtonType = 0; // GP_BUTTON_TYPE_NORMAL;
                newTag4.nUniqueTypeID = 6; // GP_BUTTON_TYPETOOLTIP_EMAIL;
                newTag4.nMenuFootprint = 1;

                // now parse out the command portion

                int npos = sMail.IndexOf('"', 1);

                // The quote search starts at index 1 so it finds the closing quote. Tracing
                // "C:\m.exe" -u: the closing quote is at index 9, strExePath = Substring(1, 8) =
                // C:\m.exe, and strParams = Substring(10) = " -u", keeping its leading space.
                if ( sMail.StartsWith("\"") && npos > 0) // Command had quotes around path, and maybe params, so parse them out
                {
                                      
                    newTag4.strParams = sMail.Substring(npos + 1);
                    newTag4.strExePath = sMail.Substring(1, npos - 1);
                }
               
                else // No quotes around the path?
                {
                    // An unquoted command is first tested as a whole path, and only if no such
                    // file exists is it split at the first space. For example, C:\m.exe -u becomes
                    // executable C:\m.exe with parameters " -u". An unquoted path that itself
                    // contains a space is split at that space instead.
                    newTag4.strExePath = sMail;

                    int nSpace = sMail.IndexOf(' ');
                    if (!System.IO.File.Exists(sMail) && nSpace > 0) // Path, then params
                    {
                        newTag4.strParams = sMail.Substring(nSpace);
                        newTag4.strExePath = sMail.Substring(0, nSpace);
                    }
                }
                

                // The button is written only if the parsed executable exists on disk. A path
                // containing unexpanded environment variables fails this test, and in that case
                // nButton does not advance.
                if (System.IO.File.Exists(newTag4.strExePath ))
                {
                    ETSettings.MenuOptions.SetCustomMenuItem(0, nButton, newTag4);
                    nButton++;
                }
            }
           

            //
            //  Button 5: The internet
            //

            string sWeb;
            
            // GetRegDefaultsApp_Web returns a non-empty fallback path in its error cases, so this
            // check filters only a registered command that is empty.
            sWeb = GetRegDefaultsApp_Web();

            if (sWeb.Length > 0)
            {
                ETSettings.ButtonTag newTag5;
                newTag5 = new ETSettings.ButtonTag();

                newTag5.strExePath = "";
                newTag5.strParams = "";

                newTag5.nButtonType = 0; // GP_BUTTON_TYPE_NORMAL;
                newTag5.nUniqueTypeID = 7; // GP_BUTTON_TYPE_IEXPLORER;
                newTag5.nMenuFootprint = 1;

                
                // Uses the same quote and space parsing as the email button; the trace above
                // applies unchanged.
                int npos = sWeb.IndexOf('"', 1);

                if (sWeb.StartsWith("\"") && npos > 0) // Command had quotes around path, and maybe params, so parse them out
                {
                       
                        newTag5.strParams = sWeb.Substring(npos + 1);
                        newTag5.strExePath = sWeb.Substring(1, npos - 1);
                }
                
                else // No quotes around the path?
                {
                         newTag5.strExePath = sWeb;

                         int nSpace = sWeb.IndexOf(' ');
                         if (!System.IO.File.Exists(sWeb) && nSpace > 0) // Path, then params
                         {
                             newTag5.strParams = sWeb.Substring(nSpace);
                             newTag5.strExePath = sWeb.Substring(0, nSpace);
                         }
                }
                
                // As with email, a missing executable drops the web button and leaves nButton
                // where it was.
                if (System.IO.File.Exists(newTag5.strExePath))
                {
                    ETSettings.MenuOptions.SetCustomMenuItem(0, nButton, newTag5);
                    nButton++;
                }

            }

           
             //
             // Button 6: EdgeTouch settings
             //
            string cETouch;
            
            // GetInstallPath guarantees a trailing backslash, so the file name can be appended
            // directly.
            cETouch = GetInstallPath() + "AlsaNia.exe";

            if (System.IO.File.Exists(cETouch))
            {
                ETSettings.ButtonTag newTag6;

                newTag6 = new ETSettings.ButtonTag();

                newTag6.strParams = "";
                newTag6.nButtonType = 0;
                newTag6.nUniqueTypeID = 14;
                newTag6.nMenuFootprint = 1;
                newTag6.strExePath = cETouch;

                ETSettings.MenuOptions.SetCustomMenuItem(0, nButton, newTag6);

                nButton++;
            }

			 //
			 // Set the remaining menu types as its of type NONE (i.e., showing blank)
			 //

			ETSettings.ButtonTag blankTag = new ETSettings.ButtonTag();
			int index;

			// Fills the unused tail of the fixed seven slots; with four buttons added, for
			// example, slots 4, 5 and 6 are blanked. Unlike the earlier writes, these also update
			// CustomButtonTagsClassic in memory, and every blanked entry refers to the same
			// blankTag object.
			for( index = nButton; index < 7; index++ )
			{
				ETSettings.MenuOptions.SetCustomMenuItem( 0, index, blankTag );
				ETSettings.CustomButtonTagsClassic[ index ] = blankTag;
			}
			 
			// Tell the running service to update via the named pipe
			CNamedPipeClient namedPipe = new CNamedPipeClient();
			// Sent last, after every slot has been written to the registry. The result of
			// m_fnExchange is not examined.
			namedPipe.m_fnExchange(@"\\.\pipe\delledgetouch","DET:UPDATE");
        }

        ///////////////////////////////////////////////////////////////////////////////
        // Data			                                                             //
        //	CustomButtonTags[]                                                       //
        //                                                                           //
        // List of currently selected programs for the custom popup menu             //
        ///////////////////////////////////////////////////////////////////////////////
		public static ETSettings.ButtonTag[] CustomButtonTags = new ETSettings.ButtonTag[7];

		/// <summary>
		/// Holds the CustomMenu2 key's slots (menuNum 2 in SetCustomMenuItem). CustomButtonTags
		/// above holds the CustomMenu key's slots (menuNum 1). Entries stay null until GetSettings
		/// fills them, and slots at or beyond the stored NumButtonMax stay null.
		/// </summary>
		public static ETSettings.ButtonTag[] CustomButtonTags2 = new ETSettings.ButtonTag[7];

		/// <summary>
		/// Holds the DefaultMenu key's slots (menuNum 0). SetupClassicMenu also writes blank tags
		/// directly into its unused tail.
		/// </summary>
		public static ETSettings.ButtonTag[] CustomButtonTagsClassic = new ETSettings.ButtonTag[7];

	   ///////////////////////////////////////////////////////////////////////////////
        // Class		                                                             //
        //	ButtonTag                                                                //
        //                                                                           //
        // Class to hold a menu button"s type and launch data			             //
        ///////////////////////////////////////////////////////////////////////////////
		public class ButtonTag
		{
			/// <summary>
			/// A value of -1 marks an empty slot. It is both the constructor default and the value
			/// GetSettings assumes when ButtonType is missing. SetupClassicMenu uses 0, 3, 5 and 6
			/// for real buttons.
			/// </summary>
			public int nButtonType;
			public string strExePath;
			public string strParams;
			/// <summary>
			/// SetupClassicMenu assigns 4, 5, 6, 7 and 14 to its program buttons, and 0 to Control
			/// Panel and to blank slots.
			/// </summary>
			public int nUniqueTypeID;
			/// <summary>
			/// Every button SetupClassicMenu writes uses 1. The parameterless constructor uses 0,
			/// but GetSettings defaults a missing value to 1, so a newly created blank tag and an
			/// empty slot loaded from the registry differ in this field.
			/// </summary>
			public int nMenuFootprint;
			
			//copy constructor
			public ButtonTag(ETSettings.ButtonTag src)
			{
				// Copies each field value. Strings are immutable, so later reassignment on src
				// does not affect this copy. A null src throws NullReferenceException.
				nButtonType = src.nButtonType;
				this.strExePath = src.strExePath;
				this.strParams = src.strParams;
				nUniqueTypeID = src.nUniqueTypeID;
				nMenuFootprint = src.nMenuFootprint;
			}

			public ButtonTag()
			{
				// These defaults describe an empty slot. The strings start empty rather than null
				// so that SetCustomMenuItem can write them as registry String values.
				nButtonType = -1;
				this.strExePath = "";
				this.strParams = "";
				nUniqueTypeID = 0;
				nMenuFootprint = 0;
			}
		}

		///////////////////////////////////////////////////////////////////////////////
        // Class		                                                             //
        //	MenuOptions                                                              //
        //                                                                           //
        // Class to hold the user adjustable options affecting the popup menu        //
        // and scrollwheel					                                         //
        ///////////////////////////////////////////////////////////////////////////////
    	public class MenuOptions
		{
			///////////////////////////////////////////////////////////////////////////////
			// Function			                                                         //
			//	SetMenuType()                                                            //
			//                                                                           //
			// Set the popup menu type to the settings value					         //
			///////////////////////////////////////////////////////////////////////////////
			public static int SetMenuType()
			{
				// Writes the in-memory nMenuType to the per-user key as a DWORD. The key is opened
				// rather than created, so nothing is written if it does not exist yet. Every
				// failure is swallowed, and the result is always 0.
				Microsoft.Win32.RegistryKey rkBaseGP = null;

				int nLocalMenuType = ETSettings.MenuOptions.nMenuType;

				try
				{
					// The true argument requests write access, which SetValue requires.
					rkBaseGP =  Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Veltafen\\GlidePath", true);
					if( rkBaseGP != null )
					{
						rkBaseGP.SetValue( "MenuType", nLocalMenuType, Microsoft.Win32.RegistryValueKind.DWord);
						rkBaseGP.Close();
					}
				}
				catch( Exception excep2 )
				{
				}

				return 0;	
			}

			///////////////////////////////////////////////////////////////////////////////
			// Function			                                                         //
			//	SetMenuBackgroundView()                                                  //
			//                                                                           //
			// Set the popup menu background view percentage to						 //
			// the settings value											             //
			///////////////////////////////////////////////////////////////////////////////
			public static int SetMenuBackgroundView()
			{
				Microsoft.Win32.RegistryKey rkBaseGP = null;

				// Follows the same open-write-close pattern as SetMenuType, for the background
				// view value.
				int nLocalBackgrndView = ETSettings.MenuOptions.nMenuBackgrounView;

				try
				{
					rkBaseGP =  Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Veltafen\\GlidePath", true);
					if( rkBaseGP != null )
					{
						rkBaseGP.SetValue( "MenuBackgroundView", nLocalBackgrndView, Microsoft.Win32.RegistryValueKind.DWord);
						rkBaseGP.Close();
					}
				}
				catch( Exception excep3 )
				{
				}

				return 0;	
			}

			///////////////////////////////////////////////////////////////////////////////
			// Function			                                                         //
			//	SetMenuBehaviorType()                                                    //
			//                                                                           //
			// Set the popup menu behavior type to the settings value					 //
			///////////////////////////////////////////////////////////////////////////////
			public static int SetMenuBehaviorType()
			{
				Microsoft.Win32.RegistryKey rkBaseGP = null;

				// Follows the same pattern for the behavior bitfield. The value is written as-is,
				// with no check on which bits are set.
				int nLocalBehaviorType = ETSettings.MenuOptions.nMenuBehaviorType;

				try
				{
					rkBaseGP =  Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Veltafen\\GlidePath", true);
					if( rkBaseGP != null )
					{
						rkBaseGP.SetValue( "MenuBehaviorType", nLocalBehaviorType, Microsoft.Win32.RegistryValueKind.DWord);
						rkBaseGP.Close();
					}
				}
				catch( Exception excep )
				{
				}

				return 0;	
			}

			///////////////////////////////////////////////////////////////////////////////
			// Function			                                                         //
			//	SetMenuBehaviorTypeAutoHideTimeout()                                     //
			//                                                                           //
			// Set the popup menu behavior timeout value to the settings value			 //
			///////////////////////////////////////////////////////////////////////////////
			public static int SetMenuBehaviorTypeAutoHideTimeout()
			{
				Microsoft.Win32.RegistryKey rkBaseGP = null;

				// Follows the same pattern for the auto-hide timeout in seconds; GetSettings reads
				// it back with a default of 5.
				int nLocalAutoHideTimeout = ETSettings.MenuOptions.nMenuAutoHideTimeout;

				try
				{
					rkBaseGP =  Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Veltafen\\GlidePath", true);
					if( rkBaseGP != null )
					{
						rkBaseGP.SetValue( "MenuBehaviorAutoHideTimeout", nLocalAutoHideTimeout, Microsoft.Win32.RegistryValueKind.DWord);
						rkBaseGP.Close();
					}
				}
				catch( Exception excep )
				{
				}

				return 0;	
			}

			///////////////////////////////////////////////////////////////////////////////
			// Function			                                                         //
			//	SetScrollWheelEnabled()                                                  //
			//                                                                           //
			// Set the scroll wheel enabled value to the settings value					 //
			///////////////////////////////////////////////////////////////////////////////
			public static int SetScrollWheelEnabled()
			{
				Microsoft.Win32.RegistryKey rkBaseGP = null;

				int nLocalScrollWheelEnable;
				// Booleans are stored as DWORD 0 or 1. GetSettings reads any value above 0 back as
				// true.
				if (!ETSettings.MenuOptions.bScrollWheelEnabled)
				{
					nLocalScrollWheelEnable = 0;
				}
				else
				{
					nLocalScrollWheelEnable = 1;
				}

				try
				{
					rkBaseGP =  Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Veltafen\\GlidePath", true);
					if( rkBaseGP != null )
					{
						rkBaseGP.SetValue( "ScrollWheelEnabled", nLocalScrollWheelEnable, Microsoft.Win32.RegistryValueKind.DWord);
						rkBaseGP.Close();
					}
				}
				catch( Exception excep2 )
				{
				}

				return 0;	
			}

			///////////////////////////////////////////////////////////////////////////////
			// Function			                                                         //
			//	SetScrollWheelMultiplier()                                               //
			//                                                                           //
			// Set the scroll wheel multiplier value to the settings value			     //
			///////////////////////////////////////////////////////////////////////////////
			public static int SetScrollWheelMultiplier()
			{
				Microsoft.Win32.RegistryKey rkBaseGP = null;

				// Follows the same pattern for the multiplier, with no range check on the stored
				// number.
				int nLocalScrollWheelMultiplier = ETSettings.MenuOptions.nScrollWheelMultiplier;

				try
				{
					rkBaseGP =  Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Veltafen\\GlidePath", true);
					if( rkBaseGP != null )
					{
						rkBaseGP.SetValue( "ScrollWheelMultiplier", nLocalScrollWheelMultiplier, Microsoft.Win32.RegistryValueKind.DWord);
						rkBaseGP.Close();
					}
				}
				catch( Exception excep2 )
				{
				}

				return 0;	
			}

			///////////////////////////////////////////////////////////////////////////////
			// Function			                                                         //
			//	SetShowTrayIcon()                                                        //
			//                                                                           //
			// Set the show tray icon value											     //
			///////////////////////////////////////////////////////////////////////////////
			public static int SetShowTrayIcon()
			{
				Microsoft.Win32.RegistryKey rkBaseGP = null;

				int nLocalShowTray;

				// Stored as 0 or 1 just like the scroll-wheel flag, under the value name ShowTray.
				if( ! ETSettings.MenuOptions.bShowTrayIcon )
				{
					nLocalShowTray = 0;
				}
				else
				{
					nLocalShowTray = 1;
				}

				try
				{
					rkBaseGP =  Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Veltafen\\GlidePath", true);
					if( rkBaseGP != null )
					{
						rkBaseGP.SetValue( "ShowTray", nLocalShowTray, Microsoft.Win32.RegistryValueKind.DWord);
						rkBaseGP.Close();
					}
				}
				catch( Exception excep2 )
				{
				}

				return 0;	
			}

			///////////////////////////////////////////////////////////////////////////////
			// Function			                                                         //
			//	GetSettings()                                                            //
			//                                                                           //
			// Read in the user settings from the registry. If not found in the registry //
			// seed hardcode defaults.													 //
			///////////////////////////////////////////////////////////////////////////////
			public static int GetSettings()
			{
				// The reads happen in four independent try blocks: general options, then
				// CustomMenu, CustomMenu2 and DefaultMenu. A failure in one block leaves the other
				// three unaffected.
				Microsoft.Win32.RegistryKey rkBaseGP = null;		
				int tempValue;

				try
				{
                    // CreateSubKey opens the key or creates it empty. On first run, therefore,
                    // every GetValue below returns its fallback, producing the same values that
                    // the catch block sets.
                    rkBaseGP = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\Veltafen\\GlidePath");

					if( rkBaseGP != null )
					{
						// The int cast requires a DWORD. A value stored with any other type throws
						// InvalidCastException, and the catch block then resets all seven options
						// to the hardcoded defaults, discarding any values already read.
						tempValue = (int)rkBaseGP.GetValue( "MenuType", 0 );
						ETSettings.MenuOptions.nMenuType = tempValue;


						tempValue = (int)rkBaseGP.GetValue( "MenuBackgroundView", 200 );
						ETSettings.MenuOptions.nMenuBackgrounView = tempValue;


						tempValue = (int)rkBaseGP.GetValue( "MenuBehaviorType", 0 );
						ETSettings.MenuOptions.nMenuBehaviorType = tempValue;


						tempValue = (int)rkBaseGP.GetValue( "MenuBehaviorAutoHideTimeout", 5 );
						ETSettings.MenuOptions.nMenuAutoHideTimeout = tempValue;


						tempValue = (int)rkBaseGP.GetValue( "ScrollWheelEnabled", 1 );
						ETSettings.MenuOptions.bScrollWheelEnabled = ( tempValue > 0 );


						tempValue = (int)rkBaseGP.GetValue( "ScrollWheelMultiplier", 5 );
						ETSettings.MenuOptions.nScrollWheelMultiplier = tempValue;


						tempValue = (int)rkBaseGP.GetValue( "ShowTray", 1 );
						ETSettings.MenuOptions.bShowTrayIcon = ( tempValue > 0 );

						rkBaseGP.Close();
					}
					else
					{
						// Forces the catch path so that a null key gets the same defaults as a
						// failed read.
						throw new Exception("Value not found.");
					}
				}
				catch( Exception excep1 )
				{
					// Set reasonable defaults....
					ETSettings.MenuOptions.nMenuType = 0;
					ETSettings.MenuOptions.nMenuBackgrounView = 200;
					ETSettings.MenuOptions.nMenuBehaviorType = 0;
					ETSettings.MenuOptions.nMenuAutoHideTimeout = 5;
					ETSettings.MenuOptions.bScrollWheelEnabled = true;
					ETSettings.MenuOptions.nScrollWheelMultiplier = 5;
					ETSettings.MenuOptions.bShowTrayIcon = true;
				}

				Microsoft.Win32.RegistryKey rkBaseCM = null;

				try
				{
					rkBaseCM = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\Veltafen\\GlidePath\\CustomMenu");

					if( rkBaseCM != null )
					{

							// NumButtonMax decides how many numbered subkeys are read, but the
							// arrays hold only 7. A larger count throws IndexOutOfRangeException
							// at index 7, and the empty catch ends loading with slots 0 to 6
							// filled. A smaller count leaves the remaining slots untouched.
							tempValue = (int)rkBaseCM.GetValue( "NumButtonMax", 7 );
							// The base key is closed before the loop because each slot reopens its
							// own subkey into the same variable.
							rkBaseCM.Close();

                        int nNumButtons = tempValue;	

                        for (int index = 0; index < nNumButtons; index++)
							{
								ETSettings.ButtonTag newTag;

								newTag = new ETSettings.ButtonTag();

								string cMenuRegEntry = @"SOFTWARE\Veltafen\GlidePath\CustomMenu" + @"\" + index;

								// Creates the slot's numbered subkey, such as CustomMenu\3, if it
								// is missing. An unconfigured slot therefore loads as ButtonType
								// -1 and MenuFootprint 1, with empty strings.
								rkBaseCM = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( cMenuRegEntry );
								if( rkBaseCM != null )
								{
									tempValue = (int)rkBaseCM.GetValue( "ButtonType", -1 );
									newTag.nButtonType = tempValue;

									tempValue = (int)rkBaseCM.GetValue( "UniqueTypeID", 0 );
									newTag.nUniqueTypeID = tempValue;

									tempValue = (int)rkBaseCM.GetValue( "MenuFootprint", 1 );
									newTag.nMenuFootprint = tempValue;

									// The as operator yields null instead of throwing when Path is
									// stored with a non-string type, so strExePath can be null
									// after this line.
									newTag.strExePath = rkBaseCM.GetValue("Path", "") as string;

									newTag.strParams = rkBaseCM.GetValue("Args", "") as string;

									rkBaseCM.Close();

									// Set Custom Menu elements
									ETSettings.CustomButtonTags[index] = newTag;
								}
							}
						}
					else
					{
						// This branch runs only if CreateSubKey returned null. It replaces every
						// slot with a fresh blank tag.
						for (int index = 0; index < ETSettings.CustomButtonTags.Length; index++)
						{
							ETSettings.CustomButtonTags[index] = new ETSettings.ButtonTag();
						}
					}

				}
				catch( Exception excep2 )
				{
				}


				// "Other" custom menu
				Microsoft.Win32.RegistryKey rkBaseCM2 = null;

				try
				{
                    // Loads CustomMenu2 exactly as CustomMenu is loaded above, with the same
                    // seven-slot limit, into CustomButtonTags2.
                    rkBaseCM2 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\Veltafen\\GlidePath\\CustomMenu2");

					if( rkBaseCM2 != null )
					{

						tempValue = (int)rkBaseCM2.GetValue( "NumButtonMax", 7 );
						rkBaseCM2.Close();

						int nNumButtons = tempValue;
						int index;

						for( index = 0; index < nNumButtons; index++ )
						{
							ETSettings.ButtonTag newTag2;
	
							newTag2 = new ETSettings.ButtonTag();

							string cMenuRegEntry = @"SOFTWARE\Veltafen\GlidePath\CustomMenu2" + @"\" + index;

							rkBaseCM2 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( cMenuRegEntry );
							if( rkBaseCM2 != null )
							{
								tempValue = (int)rkBaseCM2.GetValue( "ButtonType", -1 );
								newTag2.nButtonType = tempValue;

								tempValue = (int)rkBaseCM2.GetValue( "UniqueTypeID", 0 );
								newTag2.nUniqueTypeID = tempValue;

								tempValue = (int)rkBaseCM2.GetValue( "MenuFootprint", 1 );
								newTag2.nMenuFootprint = tempValue;

								newTag2.strExePath = rkBaseCM2.GetValue("Path", "") as string;

								newTag2.strParams = rkBaseCM2.GetValue("Args", "") as string;

								rkBaseCM2.Close();

								// Set Custom Menu elements
                                ETSettings.CustomButtonTags2[index] = newTag2;
							}
						}
					}
					else
					{
						for (int index = 0; index < ETSettings.CustomButtonTags2.Length; index++)
						{
							ETSettings.CustomButtonTags2[index] = new ETSettings.ButtonTag();
						}
					}

				}
				catch( Exception excep2 )
				{
				}

				// "Classic" "Default" menu
				Microsoft.Win32.RegistryKey rkBaseCM3 = null;

				try
				{
					// DefaultMenu is the key that SetupClassicMenu writes through menuNum 0. This
					// block loads it into CustomButtonTagsClassic.
					rkBaseCM3 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\Veltafen\\GlidePath\\DefaultMenu");

					if( rkBaseCM3 != null )
					{
						tempValue = (int)rkBaseCM3.GetValue( "NumButtonMax", 7 );
						rkBaseCM3.Close();

						int nNumButtons = tempValue;
						int index;

						for( index = 0; index < nNumButtons; index++ )
						{
							ETSettings.ButtonTag newTag3;

							newTag3 = new ETSettings.ButtonTag();

							string cMenuRegEntry = @"SOFTWARE\Veltafen\GlidePath\DefaultMenu" + @"\" + index;

							rkBaseCM3 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( cMenuRegEntry );
							if( rkBaseCM3 != null )
							{
								tempValue = (int)rkBaseCM3.GetValue( "ButtonType", -1 );
								newTag3.nButtonType = tempValue;

								tempValue = (int)rkBaseCM3.GetValue( "UniqueTypeID", 0 );
								newTag3.nUniqueTypeID = tempValue;

								tempValue = (int)rkBaseCM3.GetValue( "MenuFootprint", 1 );
								newTag3.nMenuFootprint = tempValue;

								newTag3.strExePath = rkBaseCM3.GetValue("Path", "") as string;

								newTag3.strParams = rkBaseCM3.GetValue("Args", "") as string;

								rkBaseCM3.Close();

								// Set Custom Menu elements
								ETSettings.CustomButtonTagsClassic[index] = newTag3;
							}
						}
					}
					else
					{
						for (int index = 0; index < ETSettings.CustomButtonTagsClassic.Length; index++)
						{
							ETSettings.CustomButtonTagsClassic[index] = new ETSettings.ButtonTag();
						}
					}
				}
				catch( Exception excep3 )
				{
				}

				// Always returns 0, whether or not any read succeeded.
				return 0;
			}
		
			////////////////////////////////////////////////////////////////////////////////
			// Function			                                                          //
			//	SetDefaultSettings()                                                      //
			//                                                                            //
			// Set user controllable settings to the registry defaults. This also serve   //
			// as the "power-on defaults"												  //
			////////////////////////////////////////////////////////////////////////////////
			public static int SetDefaultSettings()
			{
				// Loads the machine defaults lazily, once. After the first load the cached values
				// are reused even if the registry changes.
				if( ! ETSettings.MenuOptionsDefaults.bDefaultsAlreadyPopulated )
				{
					GetDefaultSettings();
				}

				// Copies the defaults into the live options only and writes nothing to the
				// registry. The individual Set methods are what persist each value.
				ETSettings.MenuOptions.nMenuType = ETSettings.MenuOptionsDefaults.nMenuType;

				ETSettings.MenuOptions.nMenuBackgrounView = ETSettings.MenuOptionsDefaults.nMenuBackgrounView;

				ETSettings.MenuOptions.nMenuBehaviorType = ETSettings.MenuOptionsDefaults.nMenuBehaviorType;

				ETSettings.MenuOptions.nMenuAutoHideTimeout = ETSettings.MenuOptionsDefaults.nMenuAutoHideTimeout;

				ETSettings.MenuOptions.bScrollWheelEnabled = ETSettings.MenuOptionsDefaults.bScrollWheelEnabled;

				ETSettings.MenuOptions.nScrollWheelMultiplier = ETSettings.MenuOptionsDefaults.nScrollWheelMultiplier;

				ETSettings.MenuOptions.bShowTrayIcon = ETSettings.MenuOptionsDefaults.bShowTrayIcon;

				return 0;
			}

			////////////////////////////////////////////////////////////////////////////////
			// Function			                                                          //
			//	GetDefaultSettings()                                                      //
			//                                                                            //
			// Read the registry defaults for the user controllable settings. If not      //
			// found in the registry seed hardcoded defaults.							  //
			////////////////////////////////////////////////////////////////////////////////
			public static int GetDefaultSettings()
			{
				Microsoft.Win32.RegistryKey rkBaseGP = null;		
				int tempValue;

				try
				{
					// Opens the machine-wide key read-only and never creates it. A missing key
					// returns null, and the throw below turns that into the hardcoded defaults.
					rkBaseGP = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( "SOFTWARE\\Veltafen\\GlidePath_Default" );
					if( rkBaseGP != null )
					{
						tempValue = (int)rkBaseGP.GetValue( "MenuType", 0 );
						ETSettings.MenuOptionsDefaults.nMenuType = tempValue;

						tempValue = (int)rkBaseGP.GetValue( "MenuBackgroundView", 200 );
						ETSettings.MenuOptionsDefaults.nMenuBackgrounView = tempValue;


						tempValue = (int)rkBaseGP.GetValue( "MenuBehaviorType", 0 );
						ETSettings.MenuOptionsDefaults.nMenuBehaviorType = tempValue;


						tempValue = (int)rkBaseGP.GetValue( "MenuBehaviorAutoHideTimeout", 5 );
						ETSettings.MenuOptionsDefaults.nMenuAutoHideTimeout = tempValue;


						tempValue = (int)rkBaseGP.GetValue( "ScrollWheelEnabled", 1 );
						ETSettings.MenuOptionsDefaults.bScrollWheelEnabled = ( tempValue > 0 );

						tempValue = (int)rkBaseGP.GetValue( "ScrollWheelMultiplier", 5 );
						ETSettings.MenuOptionsDefaults.nScrollWheelMultiplier = tempValue;


						tempValue = (int)rkBaseGP.GetValue( "ShowTray", 1 );
						ETSettings.MenuOptionsDefaults.bShowTrayIcon = ( tempValue > 0 );

						rkBaseGP.Close();
					}
					else
					{
						throw new Exception("Value not found.");
					}
				}
				catch( Exception excep1 )
				{
					// Set reasonable defaults....
					ETSettings.MenuOptionsDefaults.nMenuType = 0;

					ETSettings.MenuOptionsDefaults.nMenuBackgrounView = 200;

					ETSettings.MenuOptionsDefaults.nMenuBehaviorType = 0;

					ETSettings.MenuOptionsDefaults.nMenuAutoHideTimeout = 5;

					ETSettings.MenuOptionsDefaults.bScrollWheelEnabled = true;

					ETSettings.MenuOptionsDefaults.nScrollWheelMultiplier = 5;

					ETSettings.MenuOptionsDefaults.bShowTrayIcon = true;

				}

				// Success or not, now populated.
				ETSettings.MenuOptionsDefaults.bDefaultsAlreadyPopulated = true;

				return 0;
			}

			///////////////////////////////////////////////////////////////////////////////
			// Function			                                                         //
			//	SetCustomMenuItem()                                                      //
			//                                                                           //
			// Set the registry values for an the specified custom menu slot			 //
			///////////////////////////////////////////////////////////////////////////////
			public static int SetCustomMenuItem( int menuNum, int index, ETSettings.ButtonTag buttonTag)
			{
				Microsoft.Win32.RegistryKey rkBaseCM = null;
				Microsoft.Win32.RegistryKey rkEntryCM = null;

				string cCustomMenuRegBase = null;
				rkBaseCM = null;
				string cCustomMenuRegEntry = null;		

				// Maps menuNum to a registry key: 0 is DefaultMenu, 1 is CustomMenu, 2 is
				// CustomMenu2. Any other value leaves the base path null, CreateSubKey then
				// throws, and because the catch is empty nothing is written.
				switch( menuNum )
				{
					case 0:
						cCustomMenuRegBase = @"SOFTWARE\Veltafen\GlidePath\DefaultMenu";
						break;
					case 1:
						cCustomMenuRegBase = @"SOFTWARE\Veltafen\GlidePath\CustomMenu";
						break;
					case 2:
						cCustomMenuRegBase = @"SOFTWARE\Veltafen\GlidePath\CustomMenu2";
						break;

					default:
						break;

				}//switch( menuNum )

				try
				{
					rkBaseCM = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( cCustomMenuRegBase );

					if( rkBaseCM != null )
					{
						// Seeds NumButtonMax with 7 on the first write, so GetSettings later reads
						// the same slot count back.
						if( rkBaseCM.GetValue( "NumButtonMax" ) == null )
						{
							rkBaseCM.SetValue( "NumButtonMax", 7, Microsoft.Win32.RegistryValueKind.DWord );
						}

						int nNumButtons = (int)rkBaseCM.GetValue( "NumButtonMax", 7 );

						// Indexes at or beyond the stored count, such as 7 with the default count,
						// are skipped without any error.
						if( index < nNumButtons )
						{
							cCustomMenuRegEntry = cCustomMenuRegBase + @"\" + System.Convert.ToString( index );

							rkEntryCM = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( cCustomMenuRegEntry );

							if( rkEntryCM != null )
							{
								// Writes all five values, replacing the slot completely. The value
								// names match those that GetSettings reads.
								rkEntryCM.SetValue( "ButtonType", buttonTag.nButtonType, Microsoft.Win32.RegistryValueKind.DWord );
								rkEntryCM.SetValue( "UniqueTypeID", buttonTag.nUniqueTypeID, Microsoft.Win32.RegistryValueKind.DWord );
								rkEntryCM.SetValue( "MenuFootprint", buttonTag.nMenuFootprint, Microsoft.Win32.RegistryValueKind.DWord );
								rkEntryCM.SetValue( "Path", buttonTag.strExePath, Microsoft.Win32.RegistryValueKind.String );
								rkEntryCM.SetValue( "Args", buttonTag.strParams, Microsoft.Win32.RegistryValueKind.String );
								rkEntryCM.Close();
							}
						}

						rkBaseCM.Close();
					}
				}
				catch( Exception excep2 )
				{
				}

				return 0;
			}


			/////////////////////////////////////////////////////////////////////////////////////////////////////////////
			// Data: all # constants will get defaults from the registry, or hardcoded if no registry entry 		   //
			/////////////////////////////////////////////////////////////////////////////////////////////////////////////
			

			////////////////////////////////////////////////////////////////////////////////
			// Menu Type:																  // 	
			//																			  //
			// BITFIELD																	  //
			// 0x01: Menu Label															  //
			////////////////////////////////////////////////////////////////////////////////
			public static int nMenuType = 0;


			////////////////////////////////////////////////////////////////////////////////
			// Menu Background View:													  //
			//																			  //
			// 0 <= n <= 254 __ levels of translucency appears static in registry.		  //				
			//																			  //
			// *** This must be on a TOTAL 0 <= n <= 255 scale							  //								
			////////////////////////////////////////////////////////////////////////////////
			public static int nMenuBackgrounView = 0;


			////////////////////////////////////////////////////////////////////////////////
			// Menu Behavior Type:														  //
			//																			  //
			// BITFIELD:																  //
			// 0x01: No Autohide
			// 0x02: Autohide on Timeout												  //
			// 0x04: Autohide on Deactivatation											  //
			// 0x08: Anim In only														  //
			// 0x10: Anim Out only														  //
			// 0x20: Synchronously Animate On											  //
			// 0x40: Synchronously Animate Off											  //
			// 0x80: x  x2.2 Smoothing in use (not static but resides in registry		  //
			//																			  //
			// If the BITFIELD has AUTOHIDE_DEACTIVATE and AUTOHIDE_TIMEOUT not set, then //
			// the "Stay in Midscreen even on Deactivate"								  //
			////////////////////////////////////////////////////////////////////////////////
			public static int nMenuBehaviorType = 0;

			////////////////////////////////////////////////////////////////////////////////
			// Number of seconds to wait before hiding									  //
			// dependent on AUTOHIDE_TIMEOUT											  //
			////////////////////////////////////////////////////////////////////////////////
			public static int nMenuAutoHideTimeout = 0;


			////////////////////////////////////////////////////////////////////////////////
			// Scroll Wheel																  //
			// Scroll Wheel Multiplier													  //
			////////////////////////////////////////////////////////////////////////////////
			public static bool bScrollWheelEnabled = true;

			/// <summary>
			/// Read from ScrollWheelMultiplier with a default of 5. It holds 0 only until
			/// GetSettings runs.
			/// </summary>
			public static int nScrollWheelMultiplier = 0;

			////////////////////////////////////////////////////////////////////////////////
			// Show System Tray icon													  //
			///////////////////////////////////////////////////////////////////////////////
			public static bool bShowTrayIcon = true;

		}//public class MenuOptions

	   ///////////////////////////////////////////////////////////////////////////////
       // Class		                                                             //
       //	MenuOptionsDefaults                                                      //
       //                                                                           //
       // Class to hold the defaults for the user adjustable options affecting the  //
	   // popup menu and scrollwheel                                                //
       ///////////////////////////////////////////////////////////////////////////////
		public class MenuOptionsDefaults
		{
			///////////////////////////////////////////////////////////////////////////////
			// Flag for initializing defaults											 //
			///////////////////////////////////////////////////////////////////////////////
			public static bool bDefaultsAlreadyPopulated = false;			
			

			////////////////////////////////////////////////////////////////////////////////
			// Menu Type:																  // 	
			//																			  //
			// BITFIELDS:																  //
			// 0x01 Label visible														  //
			// 0x02 Label Emboss														  //
			////////////////////////////////////////////////////////////////////////////////
			public static int nMenuType = 0;

			////////////////////////////////////////////////////////////////////////////////
			// Menu Background View:													  //
			//																			  //
			// 0 <= n <= 254 __ levels of translucency appears static in registry.		  //							
			//																			  //
			// *** This must be on a TOTAL 0 <= n <= 255 scale							  //												
			////////////////////////////////////////////////////////////////////////////////
			public static int nMenuBackgrounView = 0;
			

			////////////////////////////////////////////////////////////////////////////////
			// Menu Behavior Type:														  //
			//																			  //
			// BITFIELD:																  //
			// 0x01: No Autohide														  //
			// 0x02: Autohide on Timeout												  //
			// 0x04: Autohide on Deactivatation											  //
			// 0x08: Anim In only														  //
			// 0x10: Anim Out only														  //
			// 0x20: Synchronously Animate On											  //
			// 0x40: Synchronously Animate Off											  //
			// 0x80: x  x2.2 Smoothing in use (not static but resides in registry		  //
			//																			  //
			// If the BITFIELD has AUTOHIDE_DEACTIVATE and AUTOHIDE_TIMEOUT not set, then //
			// the "Stay in Midscreen even on Deactivate"								  //		
			//																			  //
			// Number of seconds to wait before hiding									  //
			// dependent on AUTOHIDE_TIMEOUT											  //
			////////////////////////////////////////////////////////////////////////////////
			public static int nMenuBehaviorType = 0;
			/// <summary>
			/// Set to 5 by GetDefaultSettings when no registry value exists; the field
			/// initializer's 0 applies only before that call.
			/// </summary>
			public static int nMenuAutoHideTimeout = 0;


			////////////////////////////////////////////////////////////////////////////////
			// Scroll Wheel																  //
			// Scroll Wheel Multiplier													  //
			////////////////////////////////////////////////////////////////////////////////
			public static bool bScrollWheelEnabled = true;
			/// <summary>
			/// Set to 5 by GetDefaultSettings when no registry value or key exists.
			/// </summary>
			public static int nScrollWheelMultiplier = 0;

			////////////////////////////////////////////////////////////////////////////////
			// Show System Tray icon													  //
			///////////////////////////////////////////////////////////////////////////////
			public static bool bShowTrayIcon = true;

		}//public class MenuOptionsDefaults

		///////////////////////////////////////////////////////////////////////////////
		// Class		                                                             //
		//	ImportFunctions															 //
		//                                                                           //
		// Some assorted functions imported from user32 etc for efficiency and ease	 //
		// of use																     //
		///////////////////////////////////////////////////////////////////////////////
		public class ImportFunctions
		{
			/// <summary>
			/// None of these declarations sets SetLastError, so Marshal.GetLastWin32Error is not
			/// meaningful after calling them. String parameters use the default ANSI marshalling.
			/// </summary>
			[DllImport( "USER32.DLL" )]
			public static extern IntPtr FindWindow( string lpClassName, string lpWindowName );

			[DllImport( "USER32.DLL" )]	
			public static extern int PostMessage(IntPtr hWnd,int msg,IntPtr wParam,IntPtr lParam);

			[DllImport( "USER32.DLL" )]	
			public	static extern int SystemParametersInfo(int Action,int uiParam,IntPtr pvParam,int fWinIni);

			/// <summary>
			/// Takes wParam and lParam as int rather than IntPtr, which limits them to 32-bit
			/// values.
			/// </summary>
			[DllImport( "USER32.DLL" )]
			public static extern bool SendMessageTimeout(
			   IntPtr hWnd, 
			   int Msg, 
			   int wParam, 
			   int lParam, 
			   int fuFlags, 
			   int uTimeout, 
			   IntPtr lpdwResult 
			   );

			/// <summary>
			/// This is the overload ListViewSetIconSpacing uses. SendMessage blocks until the
			/// target window has processed the message.
			/// </summary>
			[DllImport( "USER32.DLL" )]	
			public static extern int SendMessage(IntPtr hWnd,
			   int msg,
			   IntPtr wParam,
			   IntPtr lParam);

			[DllImport( "USER32.DLL" )]	
			public static extern bool SetForegroundWindow(IntPtr hWnd);

			[DllImport( "USER32.DLL" )]
			public static extern bool ShowWindowAsync(IntPtr hWnd, 
			int nCmdShow);

			[DllImport( "USER32.DLL" )]
			public static extern bool IsIconic(IntPtr hWnd);

			/// <summary>
			/// Returns a raw handle that the caller owns and must close; nothing in this class
			/// wraps it.
			/// </summary>
			[DllImport( "Kernel32.dll")]
			public static extern IntPtr CreateFile(string name,
			   uint desiredAccess,
			   uint shareMode,
			   IntPtr securityAttributes,
			   uint creationDisposition,
			   uint flagsAndAttributes,
			   IntPtr templateFile);
		
		}//public class ImportFunctions

	}//internal class ETsettings

}//namespace ETSettingsNS
