/*
 * Inserts four partners with different tax ids and groups, then calls VatStatusCheckForm's static
 * methods directly with addon.Kernel. SelectPartners chooses partners by all, group or JPK date
 * range, and Run checks each one against the PL and EU registers. Run returns one count per check
 * and writes status and date fields on OCRD, which the tests read back through SQL. xUnit builds a
 * new instance per test, so each test gets its own add-on from the constructor and loses it in
 * Dispose.
 */
using System;
using System.Linq;
using Premium.Data.Enumerations;
using Premium.Forms.Custom.License;
using Xunit;

namespace Premium.Tests
{
    /// <summary>
    /// J9: the batch check "Czynny podatnik VAT" over a few partners, against the registers stand-in.
    /// </summary>
    public class VatStatusCheckTests : IDisposable
    {
        readonly Addon addon;

        public VatStatusCheckTests()
        {
            // StartRegisters is called before the add-on starts, here and in WhiteListTests.
            Addon.StartRegisters();
            addon = Addon.Start();
            // K1 active in MF and VIES, K2 exempt (inactive) and not in VIES, K3 without a tax id,
            // K4 French: VIES does not answer for it.
            foreach (var (code, group, taxId) in new[] { ("K1", 100, "PL6260181591"), ("K2", 101, "671-177-77-43"), ("K3", 100, null), ("K4", 101, "FR58417263901") })
                addon.Execute("INSERT INTO OCRD (CardCode, CardName, GroupCode, LicTradNum) VALUES (@p0, @p1, @p2, @p3)", code, "Kontrahent " + code, group, taxId);
        }

        public void Dispose() => addon.Dispose();

        /// <summary>
        /// Convert.ToString maps both null and DBNull to "", so an unset status reads as an empty
        /// string.
        /// </summary>
        string Status(string field, string cardCode) => Convert.ToString(addon.Scalar($"SELECT {field} FROM OCRD WHERE CardCode = @p0", cardCode));

        [Fact]
        public void BothChecksCountAndWriteStatuses()
        {
            // K4 is left out so that each of the two checks sees K1 active, K2 inactive and K3
            // unverified, one apiece.
            var partners = VatStatusCheckForm.SelectPartners(addon.Kernel, VatStatusCheckForm.PartnerSelection.All, 0, DateTime.Today, DateTime.Today)
                .Where(p => p.CardCode != "K4").ToList();
            var counts = VatStatusCheckForm.Run(addon.Kernel, partners, true, true);

            // Run returns one entry per switched-on check, PL first and then UE.
            Assert.Equal(new[] { VatViesEnum.VatPL, VatViesEnum.VatUE }.Select(v => v.ToString()), counts.Select(c => c.VatVies.ToString()));
            Assert.All(counts, c => Assert.Equal((1, 1, 1), (c.Active, c.InActive, c.Unverified)));
            Assert.Equal(("Y", "Y"), (Status("U_VatPLStat", "K1"), Status("U_VatEUStat", "K1")));
            // A confirmed status also stamps today's date in the matching update field.
            Assert.Equal(DateTime.Today, Convert.ToDateTime(addon.Scalar("SELECT U_VatPLStatU FROM OCRD WHERE CardCode = 'K1'")));
            Assert.Equal(DateTime.Today, Convert.ToDateTime(addon.Scalar("SELECT U_VatEUStatU FROM OCRD WHERE CardCode = 'K1'")));
            Assert.Equal(("N", "N"), (Status("U_VatPLStat", "K2"), Status("U_VatEUStat", "K2")));
            Assert.Equal(("", ""), (Status("U_VatPLStat", "K3"), Status("U_VatEUStat", "K3")));
            // K3 is never sent, so its in-memory status stays unset and shows as
            // "niezweryfikowany".
            Assert.Equal("niezweryfikowany", VatStatusCheckForm.StatusText(partners.Single(p => p.CardCode == "K3").VatPLStat));
            // Two checks of K1 and K2 are logged; K3 is not sent.
            Assert.Equal(4L, addon.Scalar("SELECT COUNT(*) FROM \"@CT_WL_LOG\" WHERE U_Ref = @p0", VatStatusCheckForm.LogRef));
        }

        [Fact]
        public void SelectsByGroupAndByJpkRange()
        {
            addon.Execute("INSERT INTO \"@JPK_VAT_17\" (Code, Name, U_Kod_VAT) VALUES ('1', 'Sprzedaż 23%', 'S23')");
            // K1 has two March rows and K3 has one April row. The March range must give K1 once,
            // despite the two rows, and must leave out K3.
            addon.Execute("INSERT INTO B1_VatView (Code, LicTradNum, CardCode, CardName, VatDate) VALUES ('S23', @p0, 'K1', 'K1', '2024-03-05'), ('S23', @p0, 'K1', 'K1', '2024-03-20'), ('S23', '', 'K3', 'K3', '2024-04-02')", "6260181591");

            var group = VatStatusCheckForm.SelectPartners(addon.Kernel, VatStatusCheckForm.PartnerSelection.Group, 101, DateTime.Today, DateTime.Today);
            var jpk = VatStatusCheckForm.SelectPartners(addon.Kernel, VatStatusCheckForm.PartnerSelection.Jpk, 0, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));

            // Sorted before comparing, so the assertion does not depend on the order
            // SelectPartners returns.
            Assert.Equal(new[] { "K2", "K4" }, group.Select(p => p.CardCode).OrderBy(c => c));
            Assert.Equal(new[] { "K1" }, jpk.Select(p => p.CardCode));
            // The group name "Dostawcy" is not inserted by this test, so it comes from the
            // database the add-on starts with.
            Assert.Contains(VatStatusCheckForm.SelectGroups(addon.Kernel), g => g.Key == 101 && g.Value == "Dostawcy");
        }

        [Fact]
        public void RegisterThatDoesNotAnswerLeavesPartnerUnverified()
        {
            // A stored Y on K4 shows that an unanswered check leaves the saved status untouched.
            addon.Execute("UPDATE OCRD SET U_VatEUStat = 'Y' WHERE CardCode = 'K4'");
            var partners = VatStatusCheckForm.SelectPartners(addon.Kernel, VatStatusCheckForm.PartnerSelection.Group, 101, DateTime.Today, DateTime.Today)
                .Where(p => p.CardCode == "K4").ToList();

            // Only the EU check runs, so Single takes its one count: 0 active, 0 inactive, 1
            // unverified.
            var counts = VatStatusCheckForm.Run(addon.Kernel, partners, false, true).Single();

            Assert.Equal((0, 0, 1), (counts.Active, counts.InActive, counts.Unverified));
            Assert.Null(partners[0].VatUEStat);
            Assert.Equal("Y", Status("U_VatEUStat", "K4"));
            // The log row keeps the register's raw response text for the unanswered request.
            Assert.Contains("MS_UNAVAILABLE", Convert.ToString(addon.Scalar("SELECT U_RequestResponse FROM \"@CT_WL_LOG\" WHERE U_RequestedBP = 'K4'")));
        }
    }
}
