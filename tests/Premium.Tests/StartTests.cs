/*
 * Checks what Addon.Start leaves in a fresh database: the configuration row with its white-list
 * defaults, the log object, user fields on OCRD and on the configuration table, and the menus. It
 * also checks that the licensed menu P_M_DS is built only when its series switch is set, and that
 * even then it refuses to run without a licence.
 */
using Xunit;

namespace Premium.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartCreatesTablesFieldsConfigurationAndMenus()
        {
            using (var addon = Addon.Start())
            {
                // Addon.Start starts twice on the same database: nothing may be added twice.
                Assert.Equal("localhost|30002|Y|15000", addon.Scalar("SELECT U_LicSerAd || '|' || U_LicSerPr || '|' || U_EnWList || '|' || U_CT_WL_Amount FROM \"@CT_PR_CONF\""));
                Assert.Equal(1L, addon.Scalar("SELECT COUNT(*) FROM OUDO WHERE Code = 'CT_WL_Log'"));
                Assert.Equal(1L, addon.Scalar("SELECT COUNT(*) FROM CUFD WHERE TableID = 'OCRD' AND AliasID = 'VatPLStat'"));
                Assert.Equal(1L, addon.Scalar("SELECT COUNT(*) FROM CUFD WHERE TableID = '@CT_PR_CONF' AND AliasID = 'EnCA'"));
                Assert.True(addon.App.Menus.Exists("P_M_Lic"));
                Assert.True(addon.App.Menus.Exists("T_A_N"));
                // P_M_DS is absent while U_EnCpSeries keeps its default, so the menu depends on
                // that switch and not on the licence.
                Assert.False(addon.App.Menus.Exists("P_M_DS"));
            }
        }

        [Fact]
        public void LicensedMenuStaysClosedWithoutLicence()
        {
            // The update has to take effect before menus are built, since the menu existing
            // afterwards is what tells it apart from the first test.
            using (var addon = Addon.Start("UPDATE \"@CT_PR_CONF\" SET U_EnCpSeries = 'Y' WHERE Code = '01'"))
            {
                Assert.True(addon.App.Menus.Exists("P_M_DS"));
                Assert.Contains("Brak ważnej licencji Premium.", addon.Run("menu P_M_DS"));
            }
        }
    }
}
