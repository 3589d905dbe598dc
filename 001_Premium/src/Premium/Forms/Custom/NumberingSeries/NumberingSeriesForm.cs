/*
 * Copies the numbering series of ticked documents from one period indicator to another through the
 * DI API, and carries their default series over to the new ones. Open starts a thread that builds
 * the window, which fills the period combos from Indicators. LoadClicked passes the ticked
 * documents to LoadSeries, which fills Rows. The grid edits those rows in place, and CreateClicked
 * passes the target period to CreateSeries, which adds a series per ticked row and then moves the
 * defaults. Rows is the state shared by the grid and the logic, and editedRow tracks the row whose
 * edit snapshot is open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Ninject;
using Premium.Connections;
using Premium.Data.NumberingSeries;
using Premium.Queries;
using Premium.Utilities;
using Premium.Utilities.SAP;
using SAPbobsCOM;

namespace Premium.Forms.Custom.NumberingSeries
{
    /// <summary>
    /// "Zakładanie serii numeracyjnych": copies the numbering series of chosen documents from one
    /// period indicator to another, together with the document's and the users' default series.
    /// The public methods hold the logic; the window only binds them to its controls.
    /// </summary>
    public class NumberingSeriesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used as the window caption by Build.
        /// </summary>
        public const string Title = "Zakładanie serii numeracyjnych";

        /// <summary>
        /// Resolves SAPConnection and Common at each use instead of holding them.
        /// </summary>
        private readonly IKernel kernel;

        private CheckedListBox lstDocuments;
        private CheckBox chkProjects, chkAssets;
        private ComboBox cmbSource, cmbTarget;
        private DataGridView grid;
        private Label lblStatus;
        /// <summary>
        /// The row whose BeginEdit snapshot is open, or null. CellBeginEdit sets it; RowValidated,
        /// Esc and LoadClicked clear it.
        /// </summary>
        private SeriesModel editedRow;

        /// <summary>The series of the source period, one grid row each.</summary>
        public BindingList<SeriesModel> Rows { get; } = new BindingList<SeriesModel>();

        /// <summary>
        /// Only stores the kernel. Build must run before the form is shown, as Open does.
        /// </summary>
        public NumberingSeriesForm(IKernel kernel)
        {
            this.kernel = kernel;
        }

        /// <summary>
        /// Windows Forms needs an STA thread, so the screen runs its own message loop there; the
        /// caller (the menu event) does not wait for it.
        /// </summary>
        public static void Open(IKernel kernel)
        {
            var thread = new Thread(() =>
            {
                try
                {
                    // Build runs inside the try, so a failing indicator query is also logged and
                    // reported below.
                    var form = new NumberingSeriesForm(kernel);
                    form.Build();
                    System.Windows.Forms.Application.Run(form);
                    // Under Mono the closed window stays on screen until its last messages are handled.
                    System.Windows.Forms.Application.DoEvents();
                }
                catch (Exception ex)
                {
                    // Whatever escapes Build or the message loop is logged and shown in the client
                    // status bar, and then the thread ends.
                    ErrorLogger.LogEx(ex);
                    kernel.Get<SAPConnection>().application.StatusBar.SetText(ex.Message, SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Error);
                }
            });
            // The apartment state has to be set before Start; afterwards it can no longer change.
            thread.SetApartmentState(ApartmentState.STA);
            // As a background thread, it does not keep the process alive once the host exits.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>The period indicators of OPID.</summary>
        public List<string> Indicators()
        {
            Recordset rs = null;
            var list = new List<string>();
            try
            {
                rs = kernel.Get<SAPConnection>().Company.GetBusinessObject(BoObjectTypes.BoRecordset);
                rs.DoQuery(MutualQueries.SelectIndices);
                // Reads the Indicator column row by row until EoF. An empty result leaves both
                // combos empty, and both click handlers then stop at their null checks.
                for (; !rs.EoF; rs.MoveNext())
                    list.Add(Convert.ToString(rs.Fields.Item("Indicator").Value));
                // The return runs before the finally block, so the recordset is released after the
                // list is complete.
                return list;
            }
            finally
            {
                Memory.ReleaseComObject(rs);
            }
        }

        /// <summary>
        /// Fills the rows with the series that the documents have in the source period; a row is
        /// included only once the user ticks it.
        /// </summary>
        public void LoadSeries(IEnumerable<DocumentModel> documents, string source)
        {
            // Cleared first, so a reload replaces every row, including the SeriesNrNew values from
            // earlier runs, even when nothing is ticked.
            Rows.Clear();
            // A code can be listed under two names (fixed assets, framework agreements): the first wins.
            var names = documents.GroupBy(d => d.ObjectCode).ToDictionary(g => g.Key, g => g.First().ObjectName);
            // With nothing ticked, no query runs and Rows stays empty.
            if (names.Count == 0)
                return;
            Recordset rs = null;
            Fields f = null;
            try
            {
                rs = kernel.Get<SAPConnection>().Company.GetBusinessObject(BoObjectTypes.BoRecordset);
                // Argument 0 is the list of codes as N-prefixed Unicode literals, such as N'A',
                // N'B'. Argument 1 is the source indicator, with quotes doubled by Escape.
                rs.DoQuery(string.Format(SAPConnection.Query.SelectNNM1, string.Join(", ", names.Keys.Select(c => "N'" + Escape(c) + "'")), Escape(source)));
                for (; !rs.EoF; rs.MoveNext())
                {
                    // f lives outside the loop, so the finally block can release the last Fields
                    // object read.
                    f = rs.Fields;
                    // The returned code is looked up in names to give the row the name chosen
                    // above.
                    string code = f.Item("ObjectCode").Value;
                    Rows.Add(new SeriesModel
                    {
                        Document = code,
                        DocumentName = names[code],
                        SeriesNr = f.Item("Series").Value,
                        Name = f.Item("SeriesName").Value,
                        Prefix = f.Item("BeginStr").Value,
                        Suffix = f.Item("EndStr").Value,
                        InitialNumber = f.Item("InitialNum").Value,
                        NextNumber = f.Item("NextNumber").Value,
                        LastNumber = f.Item("LastNum").Value,
                        Remarks = f.Item("Remark").Value,
                        PeriodIndicator = f.Item("Indicator").Value,
                        GroupCode = (BoSeriesGroupEnum)f.Item("GroupCode").Value,
                    });
                }
            }
            finally
            {
                Memory.ReleaseComObject(f, rs);
            }
        }

        /// <summary>
        /// Adds every included row not created yet as a series of the target period, skipping a
        /// name that the document already has; then the new series take over the defaults of their
        /// source series: the document's default first (for all users), then each user's own.
        /// Returns the summary shown to the user.
        /// </summary>
        public string CreateSeries(string target)
        {
            var created = new List<SeriesModel>();
            var skipped = new List<string>();
            var failed = new List<string>();
            var common = kernel.Get<Common>();
            CompanyService companyService = null;
            SeriesService service = null;
            try
            {
                companyService = kernel.Get<SAPConnection>().Company.GetCompanyService();
                service = companyService.GetBusinessService(ServiceTypes.SeriesService);
                // Only ticked rows that have no new number yet are processed. A row created by an
                // earlier click carries a non-zero SeriesNrNew, so clicking again does not add it
                // twice.
                foreach (var row in Rows.Where(r => r.Include && r.SeriesNrNew == 0))
                {
                    // Any non-empty result means the document already has a series with this name.
                    // The row then goes into the skipped list without an AddSeries call.
                    if (common.readValueFromRecord(string.Format(SAPConnection.Query.SelectSeries, Escape(row.Document), Escape(row.Name)), false) != "")
                    {
                        skipped.Add(Describe(row));
                        continue;
                    }
                    // Each row gets its own series and result objects, released in the finally
                    // block whether or not AddSeries succeeds.
                    Series series = null;
                    SeriesParams result = null;
                    try
                    {
                        series = service.GetDataInterface(SeriesServiceDataInterfaces.ssdiSeries);
                        series.Document = row.Document;
                        series.Name = row.Name;
                        series.Prefix = row.Prefix;
                        series.Suffix = row.Suffix;
                        series.InitialNumber = row.InitialNumber;
                        series.LastNumber = row.LastNumber;
                        series.Remarks = row.Remarks;
                        series.GroupCode = row.GroupCode;
                        // Only the period changes. Every other value comes from the row as it may
                        // have been edited in the grid, and NextNumber is not copied.
                        series.PeriodIndicator = target;
                        result = service.AddSeries(series);
                        // Storing the new number shows it in the "Nowa seria" column and excludes
                        // the row from later runs.
                        row.SeriesNrNew = result.Series;
                        created.Add(row);
                    }
                    catch (COMException ex)
                    {
                        // Only COM errors are collected per row. Any other exception ends the
                        // whole method, and Safe reports it.
                        failed.Add(Describe(row) + ": " + ex.Message);
                    }
                    finally
                    {
                        Memory.ReleaseComObject(result, series);
                    }
                }

                // All source defaults are read before any moves: a default for all users drops the
                // users' own defaults of that document.
                var documentDefaults = created.Where(r => common.readValueFromRecord(string.Format(SAPConnection.Query.SelectDefSeries, Escape(r.Document)), false) == r.SeriesNr.ToString()).ToList();
                // Like documentDefaults, this is materialised with ToList before the loops below,
                // so every query sees the defaults as they were. Example: the document default is
                // "12" and the row's SeriesNr is 12, so the row is included.
                var userDefaults = created.SelectMany(r => UserSigns(r).Select(user => new { Row = r, User = user })).ToList();
                // Each document whose default was the source series now defaults to the new series
                // for all users.
                foreach (var row in documentDefaults)
                {
                    DocumentSeriesParams p = service.GetDataInterface(SeriesServiceDataInterfaces.ssdiDocumentSeriesParams);
                    try
                    {
                        p.Document = row.Document;
                        p.Series = row.SeriesNrNew;
                        service.SetDefaultSeriesForAllUsers(p);
                    }
                    finally
                    {
                        Memory.ReleaseComObject(p);
                    }
                }
                // Then each user whose own default was the source series gets the new series,
                // restoring what the all-users call dropped.
                foreach (var d in userDefaults)
                {
                    DocumentSeriesUserParams p = service.GetDataInterface(SeriesServiceDataInterfaces.ssdiDocumentSeriesUserParams);
                    try
                    {
                        p.Document = d.Row.Document;
                        p.Series = d.Row.SeriesNrNew;
                        p.UserSign = d.User;
                        service.SetDefaultSeriesForUser(p);
                    }
                    finally
                    {
                        Memory.ReleaseComObject(p);
                    }
                }

                // userDefaults counts (row, user) pairs. Two users on one row therefore count as
                // two.
                var summary = $"Utworzone serie: {created.Count} (domyślne dla dokumentu: {documentDefaults.Count}, domyślne użytkowników: {userDefaults.Count}).";
                if (skipped.Count > 0)
                    summary += " Pominięte, bo nazwa już istnieje: " + string.Join(", ", skipped) + ".";
                if (failed.Count > 0)
                    summary += " Nieutworzone: " + string.Join("; ", failed) + ".";
                return summary;
            }
            finally
            {
                // Released after the summary is built, and also when something above throws.
                Memory.ReleaseComObject(service, companyService);
            }
        }

        /// <summary>The users whose default series of the document is the row's source series.</summary>
        private List<int> UserSigns(SeriesModel row)
        {
            // Queries by document and source series number, adding one user sign per returned row.
            // With no match, the list is empty.
            Recordset rs = null;
            var users = new List<int>();
            try
            {
                rs = kernel.Get<SAPConnection>().Company.GetBusinessObject(BoObjectTypes.BoRecordset);
                rs.DoQuery(string.Format(SAPConnection.Query.SelectUserSignAndSeries, Escape(row.Document), row.SeriesNr));
                for (; !rs.EoF; rs.MoveNext())
                    users.Add(Convert.ToInt32(rs.Fields.Item("UserSign").Value));
                return users;
            }
            finally
            {
                Memory.ReleaseComObject(rs);
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, for example a'b
        /// becomes a''b. Null becomes an empty string.
        /// </summary>
        private static string Escape(string value) => (value ?? "").Replace("'", "''");

        /// <summary>
        /// Formats a row as "name (document name)" for the skipped and failed lists.
        /// </summary>
        private static string Describe(SeriesModel row) => $"{row.Name} ({row.DocumentName})";

        #region Window

        /// <summary>
        /// Creates every control on the form's own thread. It also runs the indicator query and
        /// fills the document list at the end, so the window opens populated.
        /// </summary>
        private void Build()
        {
            Text = Title;
            Size = new Size(1150, 620);
            StartPosition = FormStartPosition.CenterScreen;
            // Keeps the screen in front of the client window, as the licence file dialog does.
            TopMost = true;

            chkProjects = new CheckBox { Text = "Zarządzanie projektami", AutoSize = true };
            chkAssets = new CheckBox { Text = "Środki trwałe", AutoSize = true };
            // Each switch change rebuilds the document list.
            chkProjects.CheckedChanged += (s, e) => FillDocuments();
            chkAssets.CheckedChanged += (s, e) => FillDocuments();
            // DisplayMember makes each DocumentModel item show its ObjectName.
            lstDocuments = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, DisplayMember = nameof(DocumentModel.ObjectName), IntegralHeight = false };
            var left = new TableLayoutPanel { Dock = DockStyle.Left, Width = 300, ColumnCount = 1, Padding = new Padding(6) };
            left.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            left.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            left.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // The first three rows size to the label and the two switches, and the fourth gives
            // the list all the remaining height.
            left.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            left.Controls.Add(new Label { Text = "Dokumenty:", AutoSize = true });
            left.Controls.Add(chkProjects);
            left.Controls.Add(chkAssets);
            left.Controls.Add(lstDocuments);

            var indicators = Indicators();
            // Each combo gets its own copy of the list. Two controls bound to the same list would
            // share one position, and choosing a source would then change the target as well.
            cmbSource = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 110, DataSource = indicators.ToList() };
            cmbTarget = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 110, DataSource = indicators.ToList() };
            var btnLoad = new Button { Text = "Wczytaj serie", AutoSize = true };
            var btnCreate = new Button { Text = "Utwórz serie", AutoSize = true };
            var btnClose = new Button { Text = "Zamknij", AutoSize = true };
            // Wrapped in Safe, so an exception shows in the status label instead of ending the
            // message loop.
            btnLoad.Click += (s, e) => Safe(LoadClicked);
            btnCreate.Click += (s, e) => Safe(CreateClicked);
            btnClose.Click += (s, e) => Close();
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(6), WrapContents = false };
            top.Controls.AddRange(new Control[]
            {
                new Label { Text = "Okres źródłowy:", AutoSize = true, Anchor = AnchorStyles.Left }, cmbSource,
                new Label { Text = "Okres docelowy:", AutoSize = true, Anchor = AnchorStyles.Left }, cmbTarget,
                btnLoad, btnCreate, btnClose,
            });

            // With AutoGenerateColumns off, only the columns added below appear.
            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
            };
            // true marks the display-only columns. MaxInputLength caps typed text at 8, 20 or 100
            // characters.
            grid.Columns.AddRange(new DataGridViewColumn[]
            {
                Column(new DataGridViewCheckBoxColumn(), nameof(SeriesModel.Include), "Utwórz"),
                Column(new DataGridViewTextBoxColumn(), nameof(SeriesModel.DocumentName), "Dokument", true),
                Column(new DataGridViewTextBoxColumn(), nameof(SeriesModel.SeriesNr), "Seria", true),
                Column(new DataGridViewTextBoxColumn { MaxInputLength = 8 }, nameof(SeriesModel.Name), "Nazwa"),
                Column(new DataGridViewTextBoxColumn { MaxInputLength = 20 }, nameof(SeriesModel.Prefix), "Prefiks"),
                Column(new DataGridViewTextBoxColumn { MaxInputLength = 20 }, nameof(SeriesModel.Suffix), "Sufiks"),
                Column(new DataGridViewTextBoxColumn(), nameof(SeriesModel.InitialNumber), "Pierwszy numer"),
                Column(new DataGridViewTextBoxColumn(), nameof(SeriesModel.NextNumber), "Następny numer", true),
                Column(new DataGridViewTextBoxColumn(), nameof(SeriesModel.LastNumber), "Ostatni numer"),
                Column(new DataGridViewTextBoxColumn { MaxInputLength = 100 }, nameof(SeriesModel.Remarks), "Uwagi"),
                Column(new DataGridViewTextBoxColumn(), nameof(SeriesModel.SeriesNrNew), "Nowa seria", true),
            });
            // Raised when a typed value does not convert, for example letters in a number column.
            // The message names the column, and Cancel keeps the cell's edit open for correcting
            // it.
            grid.DataError += (s, e) =>
            {
                lblStatus.Text = "Niepoprawna wartość w kolumnie „" + grid.Columns[e.ColumnIndex].HeaderText + "”.";
                e.Cancel = true;
            };
            // With this binding, grid edits write straight into the SeriesModel objects in Rows.
            grid.DataSource = Rows;
            // Mono's grid neither starts nor cancels the row edit of IEditableObject rows, so the
            // window does: the first cell edit in a row takes the snapshot, leaving the row keeps
            // the values, Esc outside a cell edit restores them (ProcessCmdKey).
            grid.CellBeginEdit += (s, e) =>
            {
                // Later cells of the same row keep the first snapshot, so Esc restores the whole
                // row.
                if (editedRow == Rows[e.RowIndex])
                    return;
                // Moving to another row closes the previous row's edit, keeping its values.
                editedRow?.EndEdit();
                editedRow = Rows[e.RowIndex];
                editedRow.BeginEdit();
            };
            // Leaving a validated row keeps its values and closes the snapshot.
            grid.RowValidated += (s, e) =>
            {
                editedRow?.EndEdit();
                editedRow = null;
            };

            lblStatus = new Label { Dock = DockStyle.Bottom, Height = 48, Padding = new Padding(6), Text = "Wybierz dokumenty i okres źródłowy, a następnie wczytaj serie." };

            // Docked controls added later are placed first. The status label and the top bar
            // therefore take their edges before the grid fills the rest, and left takes its side
            // before right fills the form.
            var right = new Panel { Dock = DockStyle.Fill };
            right.Controls.Add(grid);
            right.Controls.Add(top);
            right.Controls.Add(lblStatus);
            Controls.Add(right);
            Controls.Add(left);
            FillDocuments();
        }

        /// <summary>
        /// Esc is handled here only while a row snapshot is open, the grid has focus and no cell
        /// editor is active. Otherwise the grid's usual handling runs, which cancels a cell edit.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape && editedRow != null && grid.ContainsFocus && !grid.IsCurrentCellInEditMode)
            {
                editedRow.CancelEdit();
                // ResetItem repaints the restored values, and returning true consumes the key.
                Rows.ResetItem(Rows.IndexOf(editedRow));
                editedRow = null;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Applies binding, caption and read-only state to a column and returns it, so the columns
        /// can be listed inline.
        /// </summary>
        private static DataGridViewColumn Column(DataGridViewColumn column, string property, string header, bool readOnly = false)
        {
            column.DataPropertyName = property;
            column.HeaderText = header;
            column.ReadOnly = readOnly;
            // A cleared text cell gives an empty string, not DBNull, to the row's trimming setters.
            if (column is DataGridViewTextBoxColumn)
                column.DefaultCellStyle.DataSourceNullValue = "";
            return column;
        }

        /// <summary>Lists the documents for the two switches, keeping the ticks of those still listed.</summary>
        private void FillDocuments()
        {
            // Ticks are remembered by ObjectName because the list gets fresh items. A ticked
            // document that drops out when a switch is cleared loses its tick.
            var ticked = lstDocuments.CheckedItems.Cast<DocumentModel>().Select(d => d.ObjectName).ToList();
            lstDocuments.Items.Clear();
            foreach (var document in DocumentModelsList.GetDocumentList(chkProjects.Checked, chkAssets.Checked))
                lstDocuments.Items.Add(document, ticked.Contains(document.ObjectName));
        }

        private void LoadClicked()
        {
            var documents = lstDocuments.CheckedItems.Cast<DocumentModel>().ToList();
            // Both a document and a source period are needed before any query runs.
            if (documents.Count == 0 || cmbSource.SelectedItem == null)
            {
                lblStatus.Text = "Wybierz co najmniej jeden dokument i okres źródłowy.";
                return;
            }
            // The old rows are about to be replaced, so their snapshot is dropped without EndEdit.
            editedRow = null;
            LoadSeries(documents, (string)cmbSource.SelectedItem);
            grid.AutoResizeColumns();
            lblStatus.Text = Rows.Count == 0
                ? "Wybrane dokumenty nie mają serii w okresie " + cmbSource.SelectedItem + "."
                : $"Wczytane serie: {Rows.Count}. Zaznacz „Utwórz” przy seriach do założenia i nadaj im nowe nazwy (nazwa serii dokumentu musi być unikalna).";
        }

        private void CreateClicked()
        {
            // Commits a cell still being typed in, and the current row's edit, so values entered
            // just before the click reach Rows.
            grid.EndEdit();
            BindingContext[Rows].EndCurrentEdit();
            // Equals compares the two strings by value. The same period as source and target is
            // refused.
            if (cmbTarget.SelectedItem == null || Equals(cmbTarget.SelectedItem, cmbSource.SelectedItem))
            {
                lblStatus.Text = "Wybierz okres docelowy inny niż źródłowy.";
                return;
            }
            var summary = CreateSeries((string)cmbTarget.SelectedItem);
            // Refreshes every row so the new series numbers appear.
            Rows.ResetBindings();
            lblStatus.Text = summary;
            // The summary also goes to the client status bar, as the error path in Open does.
            kernel.Get<SAPConnection>().application.StatusBar.SetText(summary, SAPbouiCOM.BoMessageTime.bmt_Medium, SAPbouiCOM.BoStatusBarMessageType.smt_Success);
        }

        /// <summary>
        /// Runs a click handler, logs any exception and shows its message in the status label.
        /// </summary>
        private void Safe(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                ErrorLogger.LogEx(ex);
                lblStatus.Text = "Błąd: " + ex.Message;
            }
        }

        #endregion Window
    }
}
