/*
 * Gives each test a fresh temp folder, a cleared set of registry keys and reset static ETSettings.
 * It also offers helpers to write and read registry values, create empty files, find controls,
 * raise protected events and act on forms shown in a modal loop. Both the constructor and Dispose
 * clear the registry, so no test sees another test's leftovers.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ETSettingsNS;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlsaNia.Tests
{
    // Each test starts from an empty registry (the runner points HOME and MONO_REGISTRY_PATH at a
    // fresh folder) and from the settings as the program has them before it reads the registry.
    public abstract class TestBase : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance keeps test folders apart; Dispose deletes the folder with all
        /// its files.
        /// </summary>
        protected readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "alsania-test-" + Guid.NewGuid().ToString("N"));

        protected TestBase()
        {
            Directory.CreateDirectory(m_strFolder);
            ClearRegistry();
            // ETSettings is static and outlives a test, so the defaults flag is cleared and each
            // of the three button arrays is replaced with seven fresh slots.
            ETSettings.MenuOptionsDefaults.bDefaultsAlreadyPopulated = false;
            ETSettings.CustomButtonTags = new ETSettings.ButtonTag[7];
            ETSettings.CustomButtonTags2 = new ETSettings.ButtonTag[7];
            ETSettings.CustomButtonTagsClassic = new ETSettings.ButtonTag[7];
        }

        public void Dispose()
        {
            ClearRegistry();
            Directory.Delete(m_strFolder, true);
        }

        private static void ClearRegistry()
        {
            // Passing false makes a missing tree a no-op instead of an exception, so clearing an
            // already empty registry succeeds.
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Veltafen", false);
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Clients", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Veltafen", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Clients", false);
            Registry.ClassesRoot.DeleteSubKeyTree("http", false);
            Registry.ClassesRoot.DeleteSubKeyTree("Applications", false);
        }

        protected static void SetValues(RegistryKey root, string strKey, params object[] aNamesAndValues)
        {
            using (RegistryKey key = root.CreateSubKey(strKey))
            {
                // Arguments come in name, value pairs: "MenuType", 1, "ShowTray", 0 writes two
                // values, and the key is created if absent.
                for (int i = 0; i < aNamesAndValues.Length; i += 2)
                {
                    key.SetValue((string)aNamesAndValues[i], aNamesAndValues[i + 1]);
                }
            }
        }

        protected static object GetValue(RegistryKey root, string strKey, string strName)
        {
            using (RegistryKey key = root.OpenSubKey(strKey))
            {
                // A missing key gives null just as a missing value does, so callers can assert
                // Null for either.
                return key == null ? null : key.GetValue(strName);
            }
        }

        protected string NewFile(string strName)
        {
            string strPath = Path.Combine(m_strFolder, strName);
            File.WriteAllText(strPath, "");
            return strPath;
        }

        protected static T Find<T>(Control parent, string strName) where T : Control
        {
            return (T)parent.Controls.Find(strName, true)[0];
        }

        // Raises a control's event as Windows Forms does, through its protected On<Event> method.
        protected static void Raise(Control control, string strMethod, EventArgs e)
        {
            MethodInfo method = null;
            // DeclaredOnly looks at one type at a time, so the loop climbs base types until it
            // reaches the class that declares the protected method.
            for (Type type = control.GetType(); method == null; type = type.BaseType)
            {
                method = type.GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            }
            method.Invoke(control, new object[] { e });
        }

        // Runs action on the first visible form of type T once a modal loop shows it.
        protected static void WhenShown<T>(Action<T> action) where T : Form
        {
            // A Windows Forms timer ticks through the UI message loop, including a modal dialog's
            // loop, so this must be called before the call that opens the form. The timer stops at
            // the first match, so each call acts once.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is T && form.Visible)
                    {
                        timer.Stop();
                        action((T)form);
                        return;
                    }
                }
            };
            timer.Start();
        }

        protected static string RepositoryFolder()
        {
            string strFolder = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs parent folders until one holds a "stubs" folder. Trimming the trailing slash
            // makes GetDirectoryName return the parent rather than the same folder.
            while (!Directory.Exists(Path.Combine(strFolder, "stubs")))
            {
                strFolder = Path.GetDirectoryName(strFolder.TrimEnd('/'));
            }
            return strFolder;
        }
    }
}
