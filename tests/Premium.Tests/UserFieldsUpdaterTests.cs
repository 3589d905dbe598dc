/*
 * Each test enables the user-field updater, adds a delivery whose first line holds U_NumAtCard
 * "stara", reopens it and double-clicks that column on matrix 38. The updater form CT_UFU_Form is
 * checked through script output, and the stored value is read straight from DLN1. Negative cases
 * check that unsaved documents, title rows and unlisted fields open nothing.
 */
using System;
using Xunit;

namespace Premium.Tests
{
    /// <summary>
    /// J14: a double-click on a listed line field of a delivery opens the updater form; its OK writes
    /// the value to the line and reopens the delivery.
    /// </summary>
    public class UserFieldsUpdaterTests
    {
        /// <summary>
        /// The add must report no error or the test stops here. The newest DocEntry is taken as the
        /// new delivery, and the returned add-on is still open, so each caller disposes it.
        /// </summary>
        static Addon StartWithDelivery(out long entry)
        {
            var addon = Addon.Start("UPDATE \"@CT_PR_CONF\" SET U_EnUserFldUpd = 'Y' WHERE Code = '01'");
            Assert.DoesNotContain("[error]", addon.Run("open 140", "set 140 4 K1", "set 140 38 ItemCode 1 A1", "set 140 38 U_NumAtCard 1 stara", "press 140 1"));
            entry = (long)addon.Scalar("SELECT MAX(DocEntry) FROM ODLN");
            addon.Run("open 140 " + entry);
            return addon;
        }

        /// <summary>
        /// Matrix row 1 on the form is LineNum 0 in DLN1.
        /// </summary>
        static object LineValue(Addon addon, long entry) => addon.Scalar("SELECT U_NumAtCard FROM DLN1 WHERE DocEntry = @p0 AND LineNum = 0", entry);

        [Fact]
        public void OkWritesTheLineFieldAndReopensTheDelivery()
        {
            using (var addon = StartWithDelivery(out long entry))
            {
                // The updater reads its labels from the clicked row: the document name, the line
                // table DLN1, the field and the current value "stara".
                string form = addon.Run("dblclick 140 38 U_NumAtCard 1", "show CT_UFU_Form");
                Assert.Contains("(Document) = Dokument Wz", form);
                Assert.Contains("(Object) = DLN1", form);
                Assert.Contains("(Field) = U_NumAtCard", form);
                Assert.Contains("(PrevValue) = stara", form);

                // A bare "show" lists the open forms, so the absence of CT_UFU_Form proves OK
                // closed it, and "show 140" proves the delivery was reopened with the new value.
                string output = addon.Run("set CT_UFU_Form txtNewValue nowa 7", "press CT_UFU_Form 0", "show", "show 140");
                Assert.DoesNotContain("[error]", output);
                Assert.DoesNotContain("CT_UFU_Form", output);
                Assert.Contains("U_NumAtCard=nowa 7", output);
                Assert.Equal("nowa 7", LineValue(addon, entry));
            }
        }

        [Fact]
        public void ValueWithQuoteIsWrittenAsTyped()
        {
            using (var addon = StartWithDelivery(out long entry))
            {
                // Single quotes, including the N'..' pattern, must reach the row unchanged and not
                // break the statement that writes them.
                addon.Run("dblclick 140 38 U_NumAtCard 1", "set CT_UFU_Form txtNewValue O'Brien N'12'", "press CT_UFU_Form 0");
                Assert.Equal("O'Brien N'12'", LineValue(addon, entry));
            }
        }

        [Fact]
        public void RejectedUpdateKeepsTheUpdaterOpenAndSaysSo()
        {
            using (var addon = StartWithDelivery(out long entry))
            {
                // The trigger aborts every update on DLN1, so the updater's write fails.
                addon.Execute("CREATE TRIGGER locked BEFORE UPDATE ON DLN1 BEGIN SELECT RAISE(ABORT, 'wiersz zablokowany'); END");
                string output = addon.Run("dblclick 140 38 U_NumAtCard 1", "set CT_UFU_Form txtNewValue nowa", "press CT_UFU_Form 0", "show");
                // On failure the updater reports an error status, stays open, and the line keeps
                // "stara".
                Assert.Contains("[status Error] Nie zapisano wartości", output);
                Assert.Contains("CT_UFU_Form", output);
                Assert.Equal("stara", LineValue(addon, entry));
            }
        }

        [Fact]
        public void DoubleClickOnUnsavedDocumentOrTitleRowOpensNothing()
        {
            using (var addon = Addon.Start("UPDATE \"@CT_PR_CONF\" SET U_EnUserFldUpd = 'Y' WHERE Code = '01'"))
            {
                // This document is added so that it can be reopened as a saved document of form
                // 182.
                addon.Run("open 182", "set 182 4 K1", "set 182 38 ItemCode 1 A1", "press 182 1");
                // Row 0 is the title row of a saved document, and form 180 is opened without an
                // entry, so it is unsaved. Neither double-click may open the updater.
                string output = addon.Run("open 182 1", "dblclick 182 38 U_NumAtCard 0", "open 180", "dblclick 180 38 U_NumAtCard 1", "show");
                Assert.DoesNotContain("[error]", output);
                Assert.DoesNotContain("CT_UFU", output);
            }
        }

        [Fact]
        public void FieldNotListedOpensNothing()
        {
            using (var addon = StartWithDelivery(out long entry))
            {
                // ItemCode is not in the list of updatable fields, so the double-click must open
                // nothing.
                string output = addon.Run("dblclick 140 38 ItemCode 1", "show");
                Assert.DoesNotContain("[error]", output);
                Assert.DoesNotContain("CT_UFU", output);
            }
        }
    }
}
