/*
 * Checks that the program's visible texts come from the resource set that matches the thread
 * culture, and that every resource set and help page the code asks for is embedded. The theory
 * switches CurrentCulture, opens CustomLaunch and the main window's help, and compares the texts
 * shown. The fact reads each set and page straight from the assembly.
 */
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AlsaNia.Tests
{
    public class LanguageTests : TestBase
    {
        /// <summary>
        /// Registers the WhenShown handler before the click, because the click does not return
        /// while HelpDoc is showing. The handler reads the title and closes the form, so
        /// PerformClick can return with strTitle set.
        /// </summary>
        private static string HelpTitleThroughTheMainWindow()
        {
            string strTitle = null;
            using (AlsaNia window = new AlsaNia())
            {
                window.Show();
                WhenShown<HelpDoc>(delegate(HelpDoc helpDoc)
                {
                    strTitle = helpDoc.Text;
                    helpDoc.Close();
                });
                Find<Button>(window, "button_Help").PerformClick();
            }
            return strTitle;
        }

        /// <summary>
        /// nl-NL expects the English texts, so a culture with no set of its own falls back to
        /// English. Only CurrentCulture is changed, so these texts follow it, not CurrentUICulture;
        /// the finally restores it so later tests see the original.
        /// </summary>
        [Theory]
        [InlineData("de-DE", "Benutzerdefinierter Start", "Durchsuchen", "Torritix EdgeTouch-Hilfe")]
        [InlineData("nl-NL", "Custom Launch", "Browse", "Torritix EdgeTouch Help")]
        public void Texts_ComeFromTheSetOfTheUsersLanguage(string strCulture, string strLaunchTitle, string strBrowse, string strHelpTitle)
        {
            CultureInfo previous = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(strCulture);
            try
            {
                using (CustomLaunch dialog = new CustomLaunch())
                {
                    dialog.Show();
                    Assert.Equal(strLaunchTitle, dialog.Text);
                    Assert.Equal(strBrowse, Find<Button>(dialog, "button_Browse").Text);
                }
                Assert.Equal(strHelpTitle, HelpTitleThroughTheMainWindow());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }

        [Fact]
        public void EverySetAndPageThatTheCodeNames_IsInTheProgram()
        {
            Assembly program = typeof(CustomLaunch).Assembly;
            string[] aKeys = { "BT_BROWSE", "TX_PATH", "TX_ARGS", "OFD_FILTER", "BT_OK", "TX_FIND", "TX_ADVANCED", "TX_CUSTOM_LAUNCH", "TX_DRAGDROP_DESC", "TX_HELP_TITLE" };
            foreach (string strSet in new[] { "AlsaNia", "en-US", "pt-BR", "zh-TW", "es-ES", "de-DE", "zh-CN", "fr-FR", "ja-JA", "it-IT", "th-TH", "ko-KO" })
            {
                ResourceManager resources = new ResourceManager("AlsaNia." + strSet, program);
                foreach (string strKey in aKeys)
                {
                    Assert.False(string.IsNullOrEmpty(resources.GetString(strKey, CultureInfo.InvariantCulture)), strSet + " " + strKey);
                }
                // Assigning the filter makes OpenFileDialog parse it, so a malformed OFD_FILTER in
                // any set throws here.
                new OpenFileDialog().Filter = resources.GetString("OFD_FILTER", CultureInfo.InvariantCulture);
            }
            foreach (string strPage in new[] { "1033", "1046", "3076", "1034", "1031", "2052", "1036", "1041", "1040", "1054", "1042" })
            {
                using (Stream page = program.GetManifestResourceStream(strPage + ".htm"))
                {
                    Assert.True(page != null && page.Length > 0, strPage);
                }
            }
        }
    }
}
