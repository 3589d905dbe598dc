/*
 * Opens the licence screen through the menu P_M_Lic on a new add-on and reads its fields from the
 * printed form. It also checks what the Save and Test buttons print and store in configuration row
 * '01'. After Save, the address must also be visible in Premium.Utilities.Common.LicSerAd, not
 * only in the database.
 */
using System;
using Xunit;

namespace Premium.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void LicenceScreenShowsRefusedLicenceAndSavesServerAddress()
        {
            using (var addon = Addon.Start())
            {
                string shown = addon.Run("menu P_M_Lic", "show PremiumLicence");
                Assert.Contains("(status) = License is not valid", shown);
                Assert.Contains("(days) = 0", shown);
                Assert.Contains("(version) = 1.00.0200", shown);
                // The hardware key is checked by shape only: four groups of five word characters
                // joined by hyphens.
                Assert.Matches(@"\(hkey\) = \w{5}-\w{5}-\w{5}-\w{5}", shown);
                Assert.Contains("(licuid) = localhost", shown);
                Assert.Contains("(portuid) = 30002", shown);

                string saved = addon.Run("set PremiumLicence txtLic lic.example.test", "set PremiumLicence txtPort 40000", "press PremiumLicence btnSave");
                Assert.Contains("Configuration has been saved.", saved);
                Assert.Contains("Poprawne połączenie z serwerem licencji.", saved);
                Assert.Equal("lic.example.test", addon.Scalar("SELECT U_LicSerAd FROM \"@CT_PR_CONF\" WHERE Code = '01'"));
                Assert.Equal("40000", addon.Scalar("SELECT U_LicSerPr FROM \"@CT_PR_CONF\" WHERE Code = '01'"));
                Assert.Equal("lic.example.test", Premium.Utilities.Common.LicSerAd);
            }
        }

        [Fact]
        public void SecondLicenceScreenIsFilledToo()
        {
            using (var addon = Addon.Start())
            {
                // Opening the menu twice checks that the second screen is filled as well, not only
                // the first.
                string shown = addon.Run("menu P_M_Lic", "menu P_M_Lic", "show PremiumLicence");
                Assert.Contains("(status) = License is not valid", shown);
            }
        }

        [Fact]
        public void TestConnectionWithEmptyPortFails()
        {
            using (var addon = Addon.Start())
            {
                // txtPort is set with no value, and pressing Test must then print the
                // failed-connection message.
                string output = addon.Run("menu P_M_Lic", "set PremiumLicence txtPort", "press PremiumLicence btnTest");
                Assert.Contains("Niewłaściwe połączenie z serwerem licencji.", output);
            }
        }
    }
}
