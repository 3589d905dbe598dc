/*
 * Each test starts a new add-on whose setup statements switch features on and fill the listing
 * tables, then drives form 140 with script commands and asserts on the returned text. The row
 * tests count rows on matrix 38 after edits and menu clicks. The print tests read the report type
 * shown on the form and the [print] lines that show the report code and key.
 */
using System.Threading;
using Xunit;

namespace Premium.Tests
{
    /// <summary>
    /// J11: rows inserted and appended on a delivery's line matrix listed in @CT_PR_OLSP. J12: report
    /// type, layout key and printing of a delivery listed in @CT_PR_PRCF.
    /// </summary>
    public class UdoLineAndPrintTests
    {
        /// <summary>
        /// Without this switch, a listed column alone appends nothing, as the second block of the
        /// no-append test shows.
        /// </summary>
        const string Lines = "UPDATE \"@CT_PR_CONF\" SET U_EnUDOLine = 'Y' WHERE Code = '01'";
        const string LineColumn = "INSERT INTO \"@CT_PR_OLSP\" (Code, Name, U_Form, U_Item, U_Column) VALUES ('1', '1', '140', '38', 'ItemCode')";
        const string Crystal = "UPDATE \"@CT_PR_CONF\" SET U_EnCrystal = 'Y' WHERE Code = '01'";
        const string PrintConf = "INSERT INTO \"@CT_PR_PRCF\" (Code, Name, U_FormType, U_PHandle, U_Add) VALUES ('1', '1', '140', 'Y', @p0)";
        const string ReportType = "INSERT INTO RTYP (CODE, NAME, FRM_TYPE) VALUES (@p0, 'Delivery', '140')";

        /// <summary>Printing switched on, print on add as given, and the delivery's report types.</summary>
        static Addon StartPrinting(string printOnAdd, params string[] reportTypes) => Addon.Start(addon =>
        {
            addon.Execute(Crystal);
            addon.Execute(PrintConf, printOnAdd);
            foreach (var code in reportTypes)
                addon.Execute(ReportType, code);
        });

        [Fact]
        public void RightClickInsertsRowAndLastRowChangeAppendsOne()
        {
            using (var addon = Addon.Start(Lines, LineColumn))
            {
                // Filling ItemCode on the last row appends an empty row: after row 1 is set there
                // are 2 rows, and after row 2 is set there are 3.
                Assert.Contains("38 matrix 2 rows", addon.Run("open 140", "set 140 38 ItemCode 1 A1", "show 140"));
                Assert.Contains("38 matrix 3 rows", addon.Run("set 140 38 ItemCode 2 A2", "show 140"));

                // The menu id carries the matrix item and the clicked row, so one id names one
                // row.
                Assert.Contains("[menu] CT_UDOS|38|1 Wstaw wiersz", addon.Run("rclick 140 38 1"));
                // The insert goes below the clicked row: A1 stays at 1, a blank row takes 2, A2
                // moves to 3, and the trailing empty row makes 4.
                string shown = addon.Run("menu CT_UDOS|38|1", "show 140");
                Assert.Contains("38 matrix 4 rows", shown);
                Assert.Contains("38[1] ItemCode=A1 ", shown);
                Assert.Contains("38[2] ItemCode= ", shown);
                Assert.Contains("38[3] ItemCode=A2 ", shown);
            }
        }

        [Fact]
        public void ChangeOutsideLastRowOrListedColumnAppendsNothing()
        {
            using (var addon = Addon.Start(Lines, LineColumn))
            {
                addon.Run("open 140", "set 140 38 ItemCode 1 A1");
                // With row 2 last, editing row 1, repeating the same value, or changing the
                // unlisted Quantity column on row 2 leaves 2 rows.
                Assert.Contains("38 matrix 2 rows", addon.Run("set 140 38 ItemCode 1 B1", "set 140 38 ItemCode 1 B1", "set 140 38 Quantity 2 5", "show 140"));
            }
            // With only the column listed and the switch off, setting row 1 keeps 1 row.
            using (var addon = Addon.Start(LineColumn))
                Assert.Contains("38 matrix 1 rows", addon.Run("open 140", "set 140 38 ItemCode 1 A1", "show 140"));
        }

        [Fact]
        public void ReportTypeOnLoadAndLayoutKeyFromDocEntry()
        {
            using (var addon = StartPrinting("N", "DLN2"))
            {
                // With exactly one report type for form 140, opening a new delivery already shows
                // DLN2.
                Assert.Contains("type 140 mode fm_ADD_MODE title \"Delivery\" report DLN2", addon.Run("open 140", "show 140"));
                addon.Run("set 140 38 ItemCode 1 A1", "press 140 1", "set 140 38 ItemCode 1 A2", "press 140 1");
                // Two deliveries were added, so entry 2 is reopened and the print key equals its
                // DocEntry, 2.
                Assert.Contains("[print] F_2 report DLN2 key 2", addon.Run("open 140 2", "menu 520"));
            }
        }

        [Fact]
        public void AddPrintsTheAddedDocument()
        {
            using (var addon = StartPrinting("Y", "DLN2"))
            {
                Assert.DoesNotContain("[print]", addon.Run("open 140", "set 140 38 ItemCode 1 A1", "press 140 1"));
                // The print after add is not in the output of the press itself, so the test waits
                // before the next command shows it.
                Thread.Sleep(1000);
                Assert.Contains("[print] F_1 report DLN2 key 1", addon.Run("show 140"));
            }
        }

        [Fact]
        public void FormWithoutSingleReportTypeIsNotHandled()
        {
            // Two report types for the same form leave it unhandled: no report is set on load and
            // printing gets an empty report and key.
            using (var addon = StartPrinting("N", "DLN2", "DLN3"))
            {
                string output = addon.Run("open 140", "show 140", "set 140 38 ItemCode 1 A1", "press 140 1", "open 140 1", "menu 520");
                Assert.DoesNotContain("report DLN", output);
                Assert.Contains("[print] F_2 report  key " + System.Environment.NewLine, output);
            }
        }
    }
}
