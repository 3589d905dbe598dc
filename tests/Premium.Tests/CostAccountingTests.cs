/*
 * Drives the add-on's journal-entry screen 392 with Addon.Run commands on a new company database,
 * then checks by SQL on OJDT and JDT1 which cost-accounting entries were written. Start turns the
 * feature on in configuration row '01' and seeds accounts, three cost centres and two distribution
 * rules; it can also mark dimension 1 for cost accounting. AddEntry posts a balanced entry of 100,
 * CostEntries counts entries flagged U_IsCA, and Sum totals one SQL expression over the lines of
 * one entry. Each test disposes its Addon, which deletes the database file.
 */
using System;
using Xunit;

namespace Premium.Tests
{
    /// <summary>
    /// J13: a journal entry added on form 392 whose line carries a distribution rule of the
    /// cost-accounting dimension, on an account open to settlement, posts the cost-centre entry;
    /// changing the rule later posts the adjustment.
    /// </summary>
    public class CostAccountingTests
    {
        /// <summary>
        /// With dimension false, ODIM is left untouched; NoDimensionConfiguredPostsNothing relies
        /// on this to show that nothing is posted without a cost-accounting dimension.
        /// </summary>
        static Addon Start(bool dimension)
        {
            var addon = Addon.Start("UPDATE \"@CT_PR_CONF\" SET U_EnCA = 'Y' WHERE Code = '01'");
            // Only 401 has U_RozliczKonto490 'T'. 201 has 'N', so
            // AccountNotMarkedForSettlementPostsNothing puts the rule on 201 instead. Centre
            // accounts 501 to 503 and contra account 490 carry no flag.
            addon.Execute("INSERT INTO OACT (AcctCode, AcctName, U_RozliczKonto490) VALUES ('401', 'Koszty', 'T'), ('201', 'Rozrachunki', 'N'), ('501', 'A', NULL), ('502', 'B', NULL), ('503', 'C', NULL), ('490', 'Rozliczenie', NULL)");
            addon.Execute("INSERT INTO OPRC (PrcCode, PrcName, U_CT_Acct5, U_CT_ContrAcct) VALUES ('A', 'A', '501', '490'), ('B', 'B', '502', '490'), ('C', 'C', '503', '490')");
            // R3 gives A, B and C each a PrcAmount of 1 out of an OcrTotal of 3, a third each. RA
            // puts 1 of 1, the whole amount, on A.
            addon.Execute("INSERT INTO OCR1 (OcrCode, PrcCode, PrcAmount, OcrTotal) VALUES ('R3', 'A', 1, 3), ('R3', 'B', 1, 3), ('R3', 'C', 1, 3), ('RA', 'A', 1, 1)");
            if (dimension)
                addon.Execute("UPDATE ODIM SET U_CADimId = 1 WHERE DimCode = 1");
            return addon;
        }

        /// <summary>100 debit with the rule R3 on the first account, 100 credit on the other.</summary>
        static void AddEntry(Addon addon, string debitAccount, string creditAccount)
        {
            string output = addon.Run("open 392", "set 392 76 Account 1 " + debitAccount, "set 392 76 Debit 1 100", "set 392 76 ProfitCode 1 R3",
                "set 392 76 Account 2 " + creditAccount, "set 392 76 Credit 2 100", "press 392 1");
            // Any error line or error status in the printed output fails the test, so a rejected
            // entry cannot pass as "posted nothing".
            Assert.DoesNotContain("[error]", output);
            Assert.DoesNotContain("[status Error]", output);
        }

        /// <summary>
        /// SQLite gives COUNT(*) back as a long, hence the cast. The Assert.Equal(1, ...) calls
        /// then compare it as a long.
        /// </summary>
        static long CostEntries(Addon addon) => (long)addon.Scalar("SELECT COUNT(*) FROM OJDT WHERE U_IsCA = 'Y'");

        /// <summary>
        /// SQLite's TOTAL gives 0.0 rather than NULL when the CASE picks no line. Rounding to 6
        /// places lets three thirds of 100 compare equal to exactly 100.
        /// </summary>
        static double Sum(Addon addon, string what, long transId)
            => Math.Round(Convert.ToDouble(addon.Scalar("SELECT TOTAL(" + what + ") FROM JDT1 WHERE TransId = @p0", transId)), 6);

        [Fact]
        public void EntryOnThreeEqualCentresPostsPairsAddingUpToTheAmount()
        {
            using (var addon = Start(true))
            {
                AddEntry(addon, "401", "201");
                Assert.Equal(1, CostEntries(addon));
                // The source entry is TransId 1, so its cost entry is found by base type '30',
                // BaseRef 1 and BaseJERef '1'.
                long ca = (long)addon.Scalar("SELECT TransId FROM OJDT WHERE U_IsCA = 'Y' AND U_TransType = '30' AND U_BaseRef = 1 AND U_BaseJERef = '1'");
                Assert.Equal(6L, addon.Scalar("SELECT COUNT(*) FROM JDT1 WHERE TransId = @p0 AND U_LineNumRef = 0", ca));
                Assert.Equal(100, Sum(addon, "CASE WHEN Account IN ('501', '502', '503') AND ContraAct = '490' THEN Debit END", ca));
                Assert.Equal(100, Sum(addon, "CASE WHEN Account = '490' THEN Credit END", ca));
                // 100 / 3 = 33.3333…, so each debit rounded to 4 places must be 33.3333 or
                // 33.3334. Three distinct accounts must hold such debits, and together with the
                // sum check above, the leftover cent goes to one centre.
                Assert.Equal(3L, addon.Scalar("SELECT COUNT(DISTINCT Account) FROM JDT1 WHERE TransId = @p0 AND ROUND(Debit, 4) IN (33.3333, 33.3334)", ca));

                // The base-reference link on the cost entry opens the entry it came from.
                string form = addon.Run("open 392 " + ca, "press 392 lBaseRef", "show 392");
                Assert.Contains("Number (OJDT.Number) = 1", form);
            }
        }

        [Fact]
        public void ChangedRulePostsReversingAndNewLines()
        {
            using (var addon = Start(true))
            {
                AddEntry(addon, "401", "201");
                string output = addon.Run("open 392 1", "set 392 76 ProfitCode 1 RA", "press 392 1");
                Assert.DoesNotContain("[error]", output);
                Assert.Equal(2, CostEntries(addon));
                // MAX(TransId) picks the later of the two cost entries linked to entry 1, which is
                // the adjustment.
                long adjustment = (long)addon.Scalar("SELECT MAX(TransId) FROM OJDT WHERE U_IsCA = 'Y' AND U_BaseJERef = '1'");
                // The adjustment reverses the old split with negative amounts totalling -100 on
                // each side. It then posts the new split: all 100 on 501 against 490.
                Assert.Equal(-100, Sum(addon, "CASE WHEN Debit < 0 THEN Debit END", adjustment));
                Assert.Equal(-100, Sum(addon, "CASE WHEN Credit < 0 THEN Credit END", adjustment));
                Assert.Equal(100, Sum(addon, "CASE WHEN Account = '501' AND Debit > 0 THEN Debit END", adjustment));
                Assert.Equal(100, Sum(addon, "CASE WHEN Account = '490' AND Credit > 0 THEN Credit END", adjustment));
            }
        }

        [Fact]
        public void ChangedRuleOfEntryWithStornoLinksTheAdjustmentToTheStorno()
        {
            using (var addon = Start(true))
            {
                AddEntry(addon, "401", "201");
                // Entry 3 is inserted by hand as a storno of entry 1 (StornoToTr = 1), with debit
                // and credit swapped on the same accounts and rule.
                addon.Execute("INSERT INTO OJDT (TransId, Number, TransType, BaseRef, CreatedBy, StornoToTr) VALUES (3, 3, '30', '1', 1, 1)");
                addon.Execute("INSERT INTO JDT1 (TransId, Line_ID, Account, Debit, Credit, ProfitCode) VALUES (3, 0, '401', 0, 100, 'R3'), (3, 1, '201', 100, 0, NULL)");
                Assert.DoesNotContain("[error]", addon.Run("open 392 1", "set 392 76 ProfitCode 1 RA", "press 392 1"));
                // TransId > 3 skips the first cost entry and the storno. The adjustment must name
                // entry 3, the storno, in U_BaseJERef, not the original entry '1'.
                Assert.Equal("3", addon.Scalar("SELECT U_BaseJERef FROM OJDT WHERE U_IsCA = 'Y' AND TransId > 3"));
            }
        }

        [Fact]
        public void FieldTheDatabaseRejectsStopsTheStart()
        {
            // The setup SQL runs between the add-on's two starts, so the second start finds
            // U_BaseRef already on OJDT. The exception it throws must name OJDT.BaseRef.
            var error = Assert.ThrowsAny<Exception>(() => Addon.Start(
                "UPDATE \"@CT_PR_CONF\" SET U_EnCA = 'Y' WHERE Code = '01'", "ALTER TABLE OJDT ADD COLUMN U_BaseRef INTEGER"));
            Assert.Contains("OJDT.BaseRef", error.Message);
        }

        [Fact]
        public void NoDimensionConfiguredPostsNothing()
        {
            using (var addon = Start(false))
            {
                AddEntry(addon, "401", "201");
                Assert.Equal(0, CostEntries(addon));
                Assert.Equal(1L, addon.Scalar("SELECT COUNT(*) FROM OJDT"));
            }
        }

        [Fact]
        public void AccountNotMarkedForSettlementPostsNothing()
        {
            using (var addon = Start(true))
            {
                AddEntry(addon, "201", "401");
                Assert.Equal(0, CostEntries(addon));
                Assert.Equal(1L, addon.Scalar("SELECT COUNT(*) FROM OJDT"));
            }
        }
    }
}
