// Stand-in of the SAP Business One UI API (SAPbouiCOM): the open forms, a form built from SAP
// form XML, and the system forms (Forms/<type>.xml) that read, add and update their record in the
// company database.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml.Linq;

namespace SAPbouiCOM
{
    public class Forms : IEnumerable
    {
        readonly Application app;
        internal readonly List<Form> list = new List<Form>();
        internal Form active;
        int seq;

        internal Forms(Application app) { this.app = app; }

        internal static string Dir => Path.Combine(Path.GetDirectoryName(new Uri(typeof(Forms).Assembly.CodeBase).LocalPath), "Forms");

        public Form ActiveForm => (active != null && list.Contains(active) ? active : list.LastOrDefault()) ?? throw new Exception("Form - No active form");

        public Form Item(object Index)
            => Index is int i ? list[i] : list.FirstOrDefault(f => f.UniqueID == (string)Index) ?? throw new Exception($"Form - Invalid Form {Index}");

        /// <summary>The Count-th (0-based) open form of the type, in the order they were opened.</summary>
        public Form GetForm(string Type, int Count)
            => list.Where(f => f.TypeEx == Type).ElementAtOrDefault(Count) ?? throw new Exception($"Form - Invalid Form {Type}/{Count}");

        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();

        /// <summary>A form named by its UID, or the newest open form of that type.</summary>
        internal Form Find(string name)
            => list.FirstOrDefault(f => f.UniqueID == name) ?? list.LastOrDefault(f => f.TypeEx == name) ?? throw new Exception($"Form - No open form {name}");

        internal Form Add(XElement f, string uid, string xml)
        {
            if (list.Any(x => x.UniqueID == uid)) throw new Exception($"Form - Form {uid} already exists");
            var form = new Form(app, f, uid, xml);
            var used = list.Where(x => x.TypeEx == form.TypeEx).Select(x => x.TypeCount).ToList();
            form.TypeCount = Enumerable.Range(1, used.Count + 1).First(n => !used.Contains(n));
            list.Add(form);
            active = form;
            return form;
        }

        internal void Close(Form f, bool user)
        {
            if (!list.Contains(f)) throw new Exception($"Form - Invalid Form {f.UniqueID}");
            if (user && !f.Ev(BoEventTypes.et_FORM_CLOSE, true)) return;
            list.Remove(f);
            if (user) f.Ev(BoEventTypes.et_FORM_CLOSE, false);
            f.Ev(BoEventTypes.et_FORM_UNLOAD, false);
        }

        /// <summary>The type of the system form that shows objects of the type (e.g. "15" -> "140").</summary>
        internal static string TypeOf(string objectType)
            => Directory.GetFiles(Dir, "*.xml").Select(p => Path.GetFileNameWithoutExtension(p))
                .FirstOrDefault(t => X.A(X.FormOf(XDocument.Load(Path.Combine(Dir, t + ".xml"))), "ObjectType") == objectType)
               ?? throw new Exception($"Form - No system form for object {objectType}");

        /// <summary>Opens a system form: in add mode on a new record, or on the record with the key.</summary>
        internal Form Open(string type, string key)
        {
            var path = Path.Combine(Dir, type + ".xml");
            if (!File.Exists(path)) throw new Exception($"Form - No system form {type}");
            var xml = File.ReadAllText(path);
            var form = Add(X.FormOf(XDocument.Parse(xml)), "F_" + ++seq, xml);
            if (!form.Ev(BoEventTypes.et_FORM_LOAD, true)) { list.Remove(form); return null; }
            form.AddUserFields();
            form.NewRecord();
            form.Ev(BoEventTypes.et_FORM_LOAD, false);
            if (!string.IsNullOrEmpty(key)) form.Load(key);
            form.Visible = true;
            return form;
        }
    }

    /// <summary>Reading of SAP form XML; element and attribute names match case-insensitively.</summary>
    static class X
    {
        internal static string A(XElement e, string name)
            => e?.Attributes().FirstOrDefault(a => string.Equals(a.Name.LocalName, name, StringComparison.OrdinalIgnoreCase))?.Value ?? "";

        internal static int I(XElement e, string name) => int.TryParse(A(e, name), out var v) ? v : 0;

        internal static IEnumerable<XElement> P(XElement e, string path)
        {
            IEnumerable<XElement> cur = new[] { e };
            foreach (var n in path.Split('/'))
                cur = cur.SelectMany(x => x.Elements().Where(c => string.Equals(c.Name.LocalName, n, StringComparison.OrdinalIgnoreCase))).ToList();
            return cur;
        }

        internal static XElement FormOf(XDocument d) => d.Descendants().First(e => e.Name.LocalName == "form");
    }

    public class Form
    {
        internal readonly Application app;
        /// <summary>
        /// The form XML exactly as read when the form was created; GetAsXML returns it unchanged.
        /// SAP's GetAsXML instead describes the form as it stands, including items added or changed
        /// since it was loaded (here, for example, the user-field items added by AddUserFields are
        /// not in it).
        /// </summary>
        readonly string xml;
        BoFormMode mode = BoFormMode.fm_OK_MODE;
        bool visible, shown;

        internal Form(Application app, XElement f, string uid, string xml)
        {
            this.app = app;
            this.xml = xml;
            UniqueID = uid;
            TypeEx = X.A(f, "FormType");
            Title = X.A(f, "title");
            ObjectType = X.A(f, "ObjectType");
            visible = X.A(f, "visible") != "0";
            if (ObjectType != "") mode = BoFormMode.fm_ADD_MODE;
            Items = new Items(this);
            DataSources = new DataSource(this);
            foreach (var d in X.P(f, "datasources/dbdatasources/action/datasource")) DataSources.DBDataSources.Add(X.A(d, "tablename"));
            foreach (var d in X.P(f, "datasources/userdatasources/action/datasource")) DataSources.UserDataSources.Add(X.A(d, "uid"), (BoDataType)X.I(d, "type"), X.I(d, "size"));
            foreach (var e in X.P(f, "items/action/item")) LoadItem(e);
            foreach (var it in Items.list.ToList())
            {
                if (Missing(it.DataBind)) Items.list.Remove(it);
                if (it.Spec is Matrix m) m.Columns.list.RemoveAll(c => Missing(c.DataBind));
            }
        }

        void LoadItem(XElement e)
        {
            var it = Items.Add(X.A(e, "uid"), (BoFormItemTypes)X.I(e, "type"));
            it.Left = X.I(e, "left");
            it.Top = X.I(e, "top");
            it.Width = X.I(e, "width");
            it.Height = X.I(e, "height");
            it.Visible = X.A(e, "visible") != "0";
            it.Enabled = X.A(e, "enabled") != "0";
            it.AffectsFormMode = X.A(e, "AffectsFormMode") != "0";
            it.LinkTo = X.A(e, "linkto");
            var s = X.P(e, "specific").FirstOrDefault();
            if (s == null) return;
            it.caption = X.A(s, "caption");
            Bind(it.DataBind, s);
            var sp = it.Spec;
            if (sp is CheckBox cb) { cb.ValOn = X.A(s, "val_on") == "" ? "Y" : X.A(s, "val_on"); cb.ValOff = X.A(s, "val_off") == "" ? "N" : X.A(s, "val_off"); }
            if (sp is ComboBox co) foreach (var v in X.P(s, "ValidValues/action/ValidValue")) co.ValidValues.Add(X.A(v, "value"), X.A(v, "description"));
            if (sp is Folder fo) fo.AutoPaneSelection = X.A(s, "AutoPaneSelection") == "1";
            if (sp is LinkedButton lb) lb.LinkedObjectType = X.A(s, "LinkedObjectType") != "" ? X.A(s, "LinkedObjectType") : X.A(s, "linkedObject");
            if (sp is PictureBox pb && X.A(s, "picture") != "") pb.Picture = X.A(s, "picture");
            if (sp is Matrix m)
                foreach (var c in X.P(s, "columns/action/column"))
                {
                    var col = m.Columns.Add(X.A(c, "uid"), (BoFormItemTypes)X.I(c, "type"));
                    col.Editable = X.A(c, "editable") != "0";
                    col.Visible = X.A(c, "visible") != "0";
                    Bind(col.DataBind, c);
                    foreach (var v in X.P(c, "ValidValues/action/ValidValue")) col.ValidValues.Add(X.A(v, "value"), X.A(v, "description"));
                }
        }

        static void Bind(DataBind b, XElement e)
        {
            var d = X.P(e, "databind").FirstOrDefault();
            if (d != null && X.A(d, "databound") == "1") b.Bind(true, X.A(d, "table"), X.A(d, "alias"));
        }

        /// <summary>True for a binding to a user field the table lacks (SAP shows only defined user fields); other bad bindings are errors.</summary>
        bool Missing(DataBind b)
        {
            if (!b.DataBound) return false;
            if (!b.ToTable) { DataSources.UserDataSources.Item(b.Alias); return false; }
            var ds = DataSources.DBDataSources.Item(b.TableName);
            if (ds.Has(b.Alias)) return false;
            if (b.Alias.StartsWith("U_", StringComparison.OrdinalIgnoreCase)) return true;
            throw new Exception($"Data Source - Field {b.TableName}.{b.Alias} not found");
        }

        public string UniqueID { get; }
        public string TypeEx { get; }
        public int Type => int.TryParse(TypeEx, out var t) ? t : 0;
        public int TypeCount { get; internal set; }
        public string Title { get; set; }
        public string ReportType { get; set; } = "";
        public Items Items { get; }
        public DataSource DataSources { get; }
        /// <summary>The form's context menu (right click).</summary>
        public Menus Menu { get; } = new Menus();
        /// <summary>The business object type of a system form ("2", "30", "15", ...); "" for other forms.</summary>
        internal string ObjectType { get; }

        /// <summary>A new record cannot be updated: asking for update mode in add mode keeps add mode.</summary>
        public BoFormMode Mode
        {
            get => mode;
            set { if (!(value == BoFormMode.fm_UPDATE_MODE && mode == BoFormMode.fm_ADD_MODE)) mode = value; }
        }

        /// <summary>Showing a form for the first time sizes it, which raises et_FORM_RESIZE.</summary>
        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                if (!value || shown || !app.Forms.list.Contains(this)) return;
                shown = true;
                if (Ev(BoEventTypes.et_FORM_RESIZE, true)) Ev(BoEventTypes.et_FORM_RESIZE, false);
            }
        }

        /// <summary>Freezing only holds back redrawing; the console draws nothing in between.</summary>
        public void Freeze(bool newVal) { }

        /// <summary>
        /// This body is empty. SAP's Refresh redraws the form on screen, but this stub never draws,
        /// so calling it has no effect.
        /// </summary>
        public void Refresh() { }

        public void EnableFormatSearch() { }

        public void Close() => app.Forms.Close(this, false);

        /// <summary>The form's definition as it was loaded.</summary>
        public string GetAsXML() => xml;

        internal bool Ev(BoEventTypes type, bool before, string item = "", string col = "", int row = -1, bool success = true, bool changed = false)
            => app.RaiseItem(new ItemEvent
            {
                EventType = type, BeforeAction = before, ActionSuccess = !before && success, FormUID = UniqueID, FormType = Type, FormTypeEx = TypeEx,
                ItemUID = item, ColUID = col, Row = row, ItemChanged = changed
            });

        bool Data(BoEventTypes type, bool before, string key, bool success = true)
            => app.RaiseData(new BusinessObjectInfo
            {
                EventType = type, BeforeAction = before, ActionSuccess = !before && success, FormUID = UniqueID, FormTypeEx = TypeEx, Type = ObjectType,
                ObjectKey = key == "" ? "" : $"<?xml version=\"1.0\" encoding=\"UTF-16\" ?><{K[2]}><{K[3]}>{SecurityElement.Escape(key)}</{K[3]}></{K[2]}>"
            });

        // System forms: key field, number field, ObjectKey element names, line number field.
        string[] K => ObjectType == "2" ? new[] { "CardCode", "", "BusinessPartnerParams", "CardCode", "" }
            : ObjectType == "30" ? new[] { "TransId", "Number", "JournalEntryParams", "JdtNum", "Line_ID" }
            : new[] { "DocEntry", "DocNum", "DocumentParams", "DocEntry", "LineNum" };

        DBDataSource Header => DataSources.DBDataSources.list[0];
        DBDataSource Lines => DataSources.DBDataSources.list.Skip(1).FirstOrDefault();
        IEnumerable<Matrix> Matrices => Items.list.Select(i => i.Spec as Matrix).Where(m => m != null && m.Source != null);

        string Next(string field) => DBDataSource.Text(app.DI.Select($"SELECT IFNULL(MAX(\"{field}\"), 0) + 1 FROM \"{Header.TableName}\"").Rows[0][0]);

        /// <summary>Items for the header's user fields and matrix columns for the lines' ones (uid = field name), as SAP shows defined user fields.</summary>
        internal void AddUserFields()
        {
            var bound = Items.list.Where(i => i.DataBind.ToTable).Select(i => i.DataBind.Alias).ToList();
            foreach (var f in Header.Fields.Where(f => f.StartsWith("U_") && !bound.Contains(f, StringComparer.OrdinalIgnoreCase) && !Items.list.Any(i => i.UniqueID == f)))
                Items.Add(f, BoFormItemTypes.it_EDIT).DataBind.Bind(true, Header.TableName, f);
            foreach (var m in Matrices)
                foreach (var f in m.Source.Fields.Where(f => f.StartsWith("U_") && !m.Columns.list.Any(c => c.UniqueID == f || string.Equals(c.DataBind.Alias, f, StringComparison.OrdinalIgnoreCase))))
                    m.Columns.Add(f, BoFormItemTypes.it_EDIT).DataBind.Bind(true, m.Source.TableName, f);
        }

        /// <summary>Add mode on an empty record: defaults, next number, today's dates.</summary>
        internal void NewRecord()
        {
            foreach (var ds in DataSources.DBDataSources.list) ds.Clear();
            var h = Header.NewRecord();
            if (K[1] != "" && Header.Has(K[1])) h[K[1]] = Next(K[1]);
            foreach (var f in new[] { "DocDate", "DocDueDate", "TaxDate", "RefDate", "DueDate" })
                if (Header.Has(f)) h[f] = DateTime.Today.ToString("yyyyMMdd");
            Header.Records.Add(h);
            foreach (var m in Matrices) m.LoadFromDataSource();
            mode = BoFormMode.fm_ADD_MODE;
        }

        /// <summary>Shows the record with the key, raising et_FORM_DATA_LOAD before and after.</summary>
        internal void Load(string key)
        {
            if (!Data(BoEventTypes.et_FORM_DATA_LOAD, true, key)) return;
            Header.Load($" WHERE \"{K[0]}\" = @p0", Header.DbValue(K[0], key));
            if (Header.Size == 0) { NewRecord(); throw new Exception($"Form - No record {key} in {Header.TableName}"); }
            Lines?.Load($" WHERE \"{K[0]}\" = @p0" + (K[4] != "" && Lines.Has(K[4]) ? $" ORDER BY \"{K[4]}\"" : ""), Lines.DbValue(K[0], key));
            foreach (var m in Matrices) m.LoadFromDataSource();
            mode = BoFormMode.fm_OK_MODE;
            Data(BoEventTypes.et_FORM_DATA_LOAD, false, Header.GetValue(K[0], 0));
        }

        /// <summary>The previous record menu (1289); from add mode the previous record is the last.</summary>
        internal void Previous()
        {
            var keys = app.DI.Select($"SELECT \"{K[0]}\" FROM \"{Header.TableName}\" ORDER BY \"{K[0]}\"").Rows.Cast<DataRow>().Select(r => DBDataSource.Text(r[0])).ToList();
            if (keys.Count == 0) return;
            int cur = mode == BoFormMode.fm_ADD_MODE ? -1 : keys.IndexOf(Header.GetValue(K[0], 0));
            int i = cur < 0 ? keys.Count - 1 : cur - 1;
            Load(keys[(i + keys.Count) % keys.Count]);
        }

        /// <summary>Item "1" in add or update mode: writes the record, raising et_FORM_DATA_ADD/UPDATE before and after.</summary>
        internal bool Save()
        {
            bool add = mode == BoFormMode.fm_ADD_MODE;
            var type = add ? BoEventTypes.et_FORM_DATA_ADD : BoEventTypes.et_FORM_DATA_UPDATE;
            var key = add ? "" : Header.GetValue(K[0], 0);
            if (!Data(type, true, key)) return false;
            bool ok = true;
            try
            {
                foreach (var m in Matrices) m.FlushToDataSource();
                key = Write(add);
            }
            catch (Exception e)
            {
                ok = false;
                app.StatusBar.SetText(e.Message, BoMessageTime.bmt_Short, BoStatusBarMessageType.smt_Error);
            }
            Data(type, false, ok ? key : "", ok);
            if (ok && add) NewRecord();
            else if (ok) mode = BoFormMode.fm_OK_MODE;
            return ok;
        }

        string Write(bool add)
        {
            var h = Header.Records[0];
            string key = h[K[0]];
            if (add)
            {
                if (K[1] == "")
                {
                    if (key == "") throw new Exception($"{Header.TableName}: enter the {K[0]}");
                    if (app.DI.Select($"SELECT 1 FROM \"{Header.TableName}\" WHERE \"{K[0]}\" = @p0", key).Rows.Count > 0) throw new Exception($"{Header.TableName}: {K[0]} {key} already exists");
                }
                else
                {
                    h[K[0]] = key = Next(K[0]);
                    if (Header.Has(K[1]) && h[K[1]] == "") h[K[1]] = Next(K[1]);
                }
                foreach (var f in new[] { "ObjType", "TransType" }) if (Header.Has(f) && h[f] == "") h[f] = ObjectType;
                if (Header.Has("CreatedBy") && h["CreatedBy"] == "") h["CreatedBy"] = key;
                if (Header.Has("BaseRef") && K[1] != "" && h["BaseRef"] == "") h["BaseRef"] = h[K[1]];
                Header.Insert(h);
            }
            else if (Header.Update(h, K[0]) == 0) throw new Exception($"{Header.TableName}: no record {key}");
            if (Lines == null) return key;
            if (!add) app.DI.Execute($"DELETE FROM \"{Lines.TableName}\" WHERE \"{K[0]}\" = @p0", Lines.DbValue(K[0], key));
            for (int i = 0; i < Lines.Size; i++)
            {
                var r = Lines.Records[i];
                r[K[0]] = key;
                if (K[4] != "" && Lines.Has(K[4])) r[K[4]] = i.ToString();
                Lines.Insert(r);
            }
            return key;
        }
    }
}
