/*
 * Checks ETSettings directly. Reading an empty registry must give the built-in option values in
 * both the current and the default set. SetCustomMenuItem must write only inside a known menu and
 * below that menu's NumButtonMax.
 */
using ETSettingsNS;
using Microsoft.Win32;
using Xunit;

namespace AlsaNia.Tests
{
    public class SettingsTests : TestBase
    {
        [Fact]
        public void MissingKeys_GiveTheBuiltInValues()
        {
            // These values differ from the built-in ones, so the asserts prove that
            // PopulateSettingsFromSystem overwrote them rather than left them in place.
            ETSettings.MenuOptions.nMenuBackgrounView = 1;
            ETSettings.MenuOptionsDefaults.nScrollWheelMultiplier = 1;
            ETSettings.PopulateSettingsFromSystem();
            Assert.Equal(new object[] { 0, 200, 0, 5, true, 5, true }, new object[] { ETSettings.MenuOptions.nMenuType,
                ETSettings.MenuOptions.nMenuBackgrounView, ETSettings.MenuOptions.nMenuBehaviorType, ETSettings.MenuOptions.nMenuAutoHideTimeout,
                ETSettings.MenuOptions.bScrollWheelEnabled, ETSettings.MenuOptions.nScrollWheelMultiplier, ETSettings.MenuOptions.bShowTrayIcon });
            Assert.Equal(new object[] { 0, 200, 0, 5, true, 5, true }, new object[] { ETSettings.MenuOptionsDefaults.nMenuType,
                ETSettings.MenuOptionsDefaults.nMenuBackgrounView, ETSettings.MenuOptionsDefaults.nMenuBehaviorType, ETSettings.MenuOptionsDefaults.nMenuAutoHideTimeout,
                ETSettings.MenuOptionsDefaults.bScrollWheelEnabled, ETSettings.MenuOptionsDefaults.nScrollWheelMultiplier, ETSettings.MenuOptionsDefaults.bShowTrayIcon });
            // A slot with no registry key gets button type -1.
            Assert.Equal(-1, ETSettings.CustomButtonTags[6].nButtonType);
        }

        [Fact]
        public void SetCustomMenuItem_WritesOnlyBelowNumButtonMax_AndOnlyForAKnownMenu()
        {
            ETSettings.ButtonTag tag = new ETSettings.ButtonTag();
            tag.strExePath = "/bin/true";
            // With NumButtonMax 3 under menu 1's key, slot 2 is written and slot 3 is skipped.
            SetValues(Registry.CurrentUser, @"SOFTWARE\Veltafen\GlidePath\CustomMenu", "NumButtonMax", 3);
            ETSettings.MenuOptions.SetCustomMenuItem(1, 2, tag);
            ETSettings.MenuOptions.SetCustomMenuItem(1, 3, tag);
            Assert.Equal("/bin/true", GetValue(Registry.CurrentUser, @"SOFTWARE\Veltafen\GlidePath\CustomMenu\2", "Path"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Veltafen\GlidePath\CustomMenu\3"));

            ETSettings.MenuOptions.SetCustomMenuItem(0, 0, tag);
            // Menu 0 maps to DefaultMenu, and writing there leaves NumButtonMax 7 in that key even
            // though none was set.
            Assert.Equal(7, GetValue(Registry.CurrentUser, @"SOFTWARE\Veltafen\GlidePath\DefaultMenu", "NumButtonMax"));

            ETSettings.MenuOptions.SetCustomMenuItem(3, 0, tag);
            // Menu 3 is not a known menu, so GlidePath still holds only the CustomMenu and
            // DefaultMenu subkeys.
            Assert.Equal(2, Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Veltafen\GlidePath").SubKeyCount);
        }
    }
}
