/*
 * Copies numbering series from one period to another by calling NumberingSeriesForm directly on
 * the add-on's kernel, rather than through menu commands. xUnit runs the constructor again for
 * each test. It starts a new add-on, seeds periods, series in "Default" and 2025, document
 * defaults (ONNM) and per-user defaults (NNM2), and then loads only the Default series of objects
 * 13 and 17. Each test edits form.Rows and calls CreateSeries("2027"). It then checks the returned
 * summary text, each row's SeriesNrNew, and the NNM1, ONNM and NNM2 rows. Dispose frees the form
 * before the add-on deletes the database.
 */
using System;
using System.Linq;
using Premium.Data.NumberingSeries;
using Premium.Forms.Custom.NumberingSeries;
using Xunit;

namespace Premium.Tests
{
    /// <summary>
    /// J10: the series of invoices (13) and sales orders (17) in period "Default" are copied to
    /// period "2027" through the screen's logic, as the menu opens it behind the licence check.
    /// </summary>
    public class NumberingSeriesTests : IDisposable
    {
        readonly Addon addon;
        readonly NumberingSeriesForm form;

        public NumberingSeriesTests()
        {
            addon = Addon.Start();
            // 2027 is the target period and must be offered by Indicators(). 2025 only holds FV25,
            // which the "Default" filter has to leave out.
            addon.Execute("INSERT INTO OPID (Indicator, Descr) VALUES (@p0, @p1), (@p2, @p3)", "2025", "Rok 2025", "2027", "Rok 2027");
            const string series = "INSERT INTO NNM1 (ObjectCode, Series, SeriesName, InitialNum, NextNumber, LastNum, BeginStr, EndStr, Remark, Indicator) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)";
            addon.Execute(series, "13", 11, "FV26", 1, 57, 9999, "FV/", "/26", "Faktury 2026", "Default");
            // FVE26 starts at 100 and has no end string or remark, so the copy can be checked for
            // keeping InitialNum 100.
            addon.Execute(series, "13", 12, "FVE26", 100, 120, null, "FE/", null, null, "Default");
            addon.Execute(series, "17", 13, "ZS26", 1, 9, null, "ZS/", null, null, "Default");
            // FV25 is in period 2025, so LoadSeries(..., "Default") must not load it. Rows then
            // holds just FV26, FVE26 and ZS26.
            addon.Execute(series, "13", 14, "FV25", 1, 900, null, "FV/", "/25", null, "2025");
            // Invoices: FV26 is the default, FVE26 user 2's; orders: ZS26 is the default and user 3's.
            addon.Execute("INSERT INTO ONNM (ObjectCode, DfltSeries) VALUES (@p0, @p1), (@p2, @p3)", "13", 11, "17", 13);
            // NNM2 makes FVE26 user 2's invoice series and ZS26 user 3's order series. These are
            // the two user defaults the summary counts.
            addon.Execute("INSERT INTO NNM2 (ObjectCode, UserSign, Series) VALUES (@p0, @p1, @p2), (@p3, @p4, @p5)", "13", 2, 12, "17", 3, 13);
            form = new NumberingSeriesForm(addon.Kernel);
            // The Where keeps only invoices (13) and sales orders (17) from the document list.
            form.LoadSeries(DocumentModelsList.GetDocumentList(false, false).Where(d => d.ObjectCode == "13" || d.ObjectCode == "17"), "Default");
        }

        public void Dispose()
        {
            form.Dispose();
            addon.Dispose();
        }

        /// <summary>
        /// Single throws when no row or several rows have the name. A test that looks up a name no
        /// row has therefore fails at once.
        /// </summary>
        SeriesModel Row(string name) => form.Rows.Single(r => r.Name == name);

        object Scalar(string sql, params object[] args) => addon.Scalar(sql, args);

        [Fact]
        public void CopiesSeriesToTheNewPeriodWithTheirDefaults()
        {
            Assert.Contains("2027", form.Indicators());
            Assert.Equal(new[] { "FV26", "FVE26", "ZS26" }, form.Rows.Select(r => r.Name));
            Assert.Equal(("Faktury sprzedaży", "FV/", "/26", 9999), (Row("FV26").DocumentName, Row("FV26").Prefix, Row("FV26").Suffix, Row("FV26").LastNumber));
            foreach (var row in form.Rows.ToList())
            {
                // BeginEdit and EndEdit wrap each row's edits. CancelledRowEditIsNotCreated shows
                // that CancelEdit rolls such edits back instead.
                row.BeginEdit();
                row.Name = row.Name.Replace("26", "27");
                row.Suffix = row.Suffix.Replace("26", "27");
                row.Include = true;
                row.EndEdit();
            }

            var summary = form.CreateSeries("2027");

            // Three series are created. The two document defaults are FV27 for 13 and ZS27 for 17.
            // The two user defaults are FVE27 for user 2 and ZS27 for user 3, matching ONNM and
            // NNM2 as seeded.
            Assert.Contains("Utworzone serie: 3 (domyślne dla dokumentu: 2, domyślne użytkowników: 2)", summary);
            Assert.Equal(3L, Scalar("SELECT COUNT(*) FROM NNM1 WHERE Indicator = @p0", "2027"));
            // SeriesNrNew holds the Series number given to each row's new copy in NNM1.
            int fv = Row("FV27").SeriesNrNew, fve = Row("FVE27").SeriesNrNew, zs = Row("ZS27").SeriesNrNew;
            // FV27 keeps FV26's prefix, initial number 1, last number 9999 and remark; only its
            // name and suffix were edited. SQLite integers come back as long, hence the long
            // casts.
            Assert.Equal(("FV27", "FV/", "/27", 1L, 9999L, "Faktury 2026"), ((string)Scalar("SELECT SeriesName FROM NNM1 WHERE Series = @p0 AND Indicator = '2027'", fv),
                (string)Scalar("SELECT BeginStr FROM NNM1 WHERE Series = @p0", fv), (string)Scalar("SELECT EndStr FROM NNM1 WHERE Series = @p0", fv),
                (long)Scalar("SELECT InitialNum FROM NNM1 WHERE Series = @p0", fv), (long)Scalar("SELECT LastNum FROM NNM1 WHERE Series = @p0", fv),
                (string)Scalar("SELECT Remark FROM NNM1 WHERE Series = @p0", fv)));
            Assert.Equal(100L, Scalar("SELECT InitialNum FROM NNM1 WHERE Series = @p0", fve));
            // The defaults move to the new series. ONNM points 13 at FV27 and 17 at ZS27, and NNM2
            // points user 2's invoices at FVE27 and user 3's orders at ZS27.
            Assert.Equal((long)fv, Scalar("SELECT DfltSeries FROM ONNM WHERE ObjectCode = '13'"));
            Assert.Equal((long)zs, Scalar("SELECT DfltSeries FROM ONNM WHERE ObjectCode = '17'"));
            Assert.Equal((long)fve, Scalar("SELECT Series FROM NNM2 WHERE ObjectCode = '13' AND UserSign = 2"));
            Assert.Equal((long)zs, Scalar("SELECT Series FROM NNM2 WHERE ObjectCode = '17' AND UserSign = 3"));
        }

        [Fact]
        public void NameThatAlreadyExistsIsSkipped()
        {
            // FV26 is included under its own name, which already exists in NNM1. ZS26 is renamed
            // to ZS27 without BeginEdit before being included.
            Row("FV26").Include = true;
            var order = Row("ZS26");
            order.Name = "ZS27";
            order.Include = true;

            var summary = form.CreateSeries("2027");

            Assert.Contains("Utworzone serie: 1", summary);
            Assert.Contains("Pominięte, bo nazwa już istnieje: FV26 (Faktury sprzedaży)", summary);
            // The skipped row keeps SeriesNrNew 0 and no second FV26 is written, so ZS27 is the
            // only series in 2027.
            Assert.Equal(0, Row("FV26").SeriesNrNew);
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM NNM1 WHERE SeriesName = 'FV26'"));
            Assert.Equal("ZS27", Scalar("SELECT SeriesName FROM NNM1 WHERE Indicator = '2027'"));
        }

        [Fact]
        public void CancelledRowEditIsNotCreated()
        {
            var row = Row("FV26");
            row.BeginEdit();
            row.Name = "FV27";
            row.Include = true;
            // CancelEdit must restore both the name and Include, so CreateSeries finds nothing to
            // create.
            row.CancelEdit();

            Assert.Equal(("FV26", false), (row.Name, row.Include));
            Assert.Contains("Utworzone serie: 0", form.CreateSeries("2027"));
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM NNM1 WHERE Indicator = '2027' OR SeriesName = 'FV27'"));
        }
    }
}
