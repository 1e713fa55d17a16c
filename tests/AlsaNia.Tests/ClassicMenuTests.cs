/*
 * xUnit tests for the classic-menu setup, the default-program registry lookups and the named-pipe
 * exchange with the service. Each test seeds registry values and files through TestBase helpers.
 * It then calls ETSettings directly or drives an AlsaNia window, and checks the list view, the tag
 * arrays and the values written under the default-menu key. Tests that need the service start a
 * stub script, wait for its ready line and kill it in a finally block. What the stub received is
 * read from its standard output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ETSettingsNS;
using Microsoft.Win32;
using NSNamedPipes;
using Xunit;

namespace AlsaNia.Tests
{
    public class ClassicMenuTests : TestBase
    {
        /// <summary>
        /// Each menu slot is a numbered subkey below this key, 0 to 6.
        /// </summary>
        private const string DefaultMenu = @"SOFTWARE\Veltafen\GlidePath\DefaultMenu\";

        /// <summary>
        /// Blocks until the stub prints its listening line, so the pipe exists before any client
        /// connects. The caller must kill the returned process.
        /// </summary>
        private static Process StartService()
        {
            ProcessStartInfo info = new ProcessStartInfo("python3", Path.Combine(RepositoryFolder(), "stubs", "service.py"));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            Process service = Process.Start(info);
            Assert.StartsWith("listening", service.StandardOutput.ReadLine());
            return service;
        }

        private static void Register(string strClients, string strName, string strCommand)
        {
            // The chosen client name goes under the current user, and that client's open command
            // under the local machine.
            SetValues(Registry.CurrentUser, @"SOFTWARE\Clients\" + strClients, "", strName);
            SetValues(Registry.LocalMachine, @"SOFTWARE\Clients\" + strClients + @"\" + strName + @"\shell\open\command", "", strCommand);
        }

        [Fact]
        public void ClassicMenu_FillsTheDefaultMenu_AndTellsTheService()
        {
            string strMail = NewFile("mail.exe");
            string strWeb = NewFile("web.exe");
            NewFile("AlsaNia.exe");
            // The quoted command should split into the bare path and the remaining " -compose",
            // with its leading space kept, as checked below.
            Register("Mail", "TestMail", "\"" + strMail + "\" -compose");
            Register("StartMenuInternet", "TestWeb", strWeb);
            // The install folder holds the AlsaNia.exe created above, which the fourth slot is
            // expected to point at.
            SetValues(Registry.LocalMachine, @"SOFTWARE\Veltafen\GlidePath", "InstallPath", m_strFolder);
            Process service = StartService();
            try
            {
                ETSettings.PopulateSettingsFromSystem();
                using (AlsaNia window = new AlsaNia())
                {
                    window.Show();
                    // Starting on menu 1 shows that the classic button switches the view back to
                    // menu 0.
                    Find<ComboBox>(window, "comboBox_Menu").SelectedIndex = 1;
                    Find<Button>(window, "button_ClassicMenu").PerformClick();
                    Assert.Equal(0, Find<ComboBox>(window, "comboBox_Menu").SelectedIndex);
                    ListView listView = Find<ListView>(window, "listView_Buttons");
                    string[] aNames = new string[listView.Items.Count];
                    for (int nSlot = 0; nSlot < aNames.Length; nSlot++)
                    {
                        aNames[nSlot] = listView.Items[nSlot].Text;
                    }
                    // Slots 0 and 4 to 6 hold no program path, so their labels are empty; the
                    // others are file names without extension.
                    Assert.Equal(new[] { "", "mail", "web", "AlsaNia", "", "", "" }, aNames);
                }
                // The stub prints the command it received during the click, and this line is read
                // only after the window is disposed.
                Assert.Equal("DET:UPDATE", service.StandardOutput.ReadLine());
            }
            finally
            {
                service.Kill();
            }
            // These are read after the service is killed, from what SetupClassicMenu wrote to the
            // registry.
            Assert.Equal(3, GetValue(Registry.CurrentUser, DefaultMenu + "0", "ButtonType"));
            Assert.Equal(6, GetValue(Registry.CurrentUser, DefaultMenu + "1", "UniqueTypeID"));
            Assert.Equal(strMail, GetValue(Registry.CurrentUser, DefaultMenu + "1", "Path"));
            Assert.Equal(" -compose", GetValue(Registry.CurrentUser, DefaultMenu + "1", "Args"));
            Assert.Equal(7, GetValue(Registry.CurrentUser, DefaultMenu + "2", "UniqueTypeID"));
            Assert.Equal(strWeb, GetValue(Registry.CurrentUser, DefaultMenu + "2", "Path"));
            Assert.Equal(14, GetValue(Registry.CurrentUser, DefaultMenu + "3", "UniqueTypeID"));
            Assert.Equal(m_strFolder + @"\AlsaNia.exe", GetValue(Registry.CurrentUser, DefaultMenu + "3", "Path"));
            for (int nSlot = 4; nSlot < 7; nSlot++)
            {
                Assert.Equal(-1, GetValue(Registry.CurrentUser, DefaultMenu + nSlot, "ButtonType"));
            }
        }

        [Fact]
        public void ClassicMenu_WithNothingRegistered_HoldsOnlyTheControlPanel()
        {
            ETSettings.ButtonTag customTag = new ETSettings.ButtonTag();
            // A tag placed in the Custom menu must be the same object afterwards, showing that
            // only the classic array is rebuilt.
            ETSettings.CustomButtonTags[6] = customTag;
            ETSettings.SetupClassicMenu();
            Assert.Same(customTag, ETSettings.CustomButtonTags[6]);
            Assert.Equal(-1, ETSettings.CustomButtonTagsClassic[6].nButtonType);
            // Without registered programs only slot 0 gets a button type other than -1.
            Assert.Equal(3, GetValue(Registry.CurrentUser, DefaultMenu + "0", "ButtonType"));
            for (int nSlot = 1; nSlot < 7; nSlot++)
            {
                Assert.Equal(-1, GetValue(Registry.CurrentUser, DefaultMenu + nSlot, "ButtonType"));
            }
        }

        [Fact]
        public void DefaultProgramLookups_ReadTheRegisteredCommands()
        {
            // Each lookup reads the per-user client name, then that client's open command.
            Register("Mail", "M", "mail-command");
            Register("StartMenuInternet", "W", "web-command");
            Register("Contacts", "C", "contacts-command");
            SetValues(Registry.ClassesRoot, @"Applications\WordPad.exe\shell\open\command", "", "editor-command");
            Assert.Equal("mail-command", ETSettings.GetRegDefaultsApp_Mail());
            Assert.Equal("web-command", ETSettings.GetRegDefaultsApp_Web());
            Assert.Equal("contacts-command", ETSettings.GetRegDefaultsApp_Contacts());
            Assert.Equal("editor-command", ETSettings.GetRegDefaultsApp_Editor());

            // Once the second application's edit command exists, it takes precedence over the
            // first one's open command.
            SetValues(Registry.ClassesRoot, @"Applications\WINWORD.EXE\shell\edit\command", "", "word-command");
            Assert.Equal("word-command", ETSettings.GetRegDefaultsApp_Editor());

            // Per-user client commands take precedence over the machine-wide ones registered
            // above.
            foreach (string strClients in new[] { "Mail", "StartMenuInternet", "Contacts" })
            {
                SetValues(Registry.CurrentUser, @"SOFTWARE\Clients\" + strClients, "", "U");
                SetValues(Registry.CurrentUser, @"SOFTWARE\Clients\" + strClients + @"\U\shell\open\command", "", "user-command");
            }
            Assert.Equal(new[] { "user-command", "user-command", "user-command" },
                new[] { ETSettings.GetRegDefaultsApp_Mail(), ETSettings.GetRegDefaultsApp_Web(), ETSettings.GetRegDefaultsApp_Contacts() });
        }

        [Fact]
        public void DefaultProgramLookups_WithNothingRegistered_GiveTheFallbacks()
        {
            // With no client registered, mail and contacts give an empty string, while web and
            // editor fall back to fixed program paths.
            Assert.Equal("", ETSettings.GetRegDefaultsApp_Mail());
            Assert.Equal("", ETSettings.GetRegDefaultsApp_Contacts());
            Assert.EndsWith(@"\Internet Explorer\IEXPLORE.EXE", ETSettings.GetRegDefaultsApp_Web());
            Assert.EndsWith(@"\NOTEPAD.EXE", ETSettings.GetRegDefaultsApp_Editor());

            // A registered http open command replaces the web fallback.
            SetValues(Registry.ClassesRoot, @"http\shell\open\command", "", "http-command");
            Assert.Equal("http-command", ETSettings.GetRegDefaultsApp_Web());
        }

        [Fact]
        public void Exchange_SendsTheCommand_OrReportsTheFailure()
        {
            Process service = StartService();
            try
            {
                // Returns 0 when the server takes the message, which the stub then prints.
                Assert.Equal(0u, new CNamedPipeClient().m_fnExchange(@"\\.\pipe\delledgetouch", "DET:UPDATE"));
                Assert.Equal("DET:UPDATE", service.StandardOutput.ReadLine());
            }
            finally
            {
                service.Kill();
            }
            // With no server on that pipe name the call returns 2 instead of throwing.
            Assert.Equal(2u, new CNamedPipeClient().m_fnExchange(@"\\.\pipe\alsania-test-nobody", "DET:UPDATE"));
        }
    }
}
