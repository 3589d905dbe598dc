// Stand-in of the SAP Business One UI API (SAPbouiCOM): form items and their specific objects
// (edit text, static text, button, picture, folder, matrix with columns, linked button,
// combo box, check box) and data binding.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SAPbouiCOM
{
    public class DataBind
    {
        readonly Form form;
        internal DataBind(Form form) { this.form = form; }
        public bool DataBound { get; private set; }
        public string TableName { get; private set; } = "";
        public string Alias { get; private set; } = "";

        /// <summary>Binds to a field of a DB data source, or with an empty table to a user data source.</summary>
        public void SetBound(bool Bound, string TableName = "", string Alias = "")
        {
            if (Bound && string.IsNullOrEmpty(TableName)) form.DataSources.UserDataSources.Item(Alias);
            else if (Bound) form.DataSources.DBDataSources.Item(TableName).Field(Alias);
            Bind(Bound, TableName, Alias);
        }

        internal void Bind(bool bound, string table, string alias)
        {
            DataBound = bound;
            TableName = bound ? table ?? "" : "";
            Alias = bound ? alias ?? "" : "";
        }

        internal bool ToTable => DataBound && TableName != "";
    }

    public class Items : IEnumerable
    {
        readonly Form form;
        internal readonly List<Item> list = new List<Item>();
        internal Items(Form form) { this.form = form; }

        public Item Item(object Index)
            => Index is int i ? list[i] : list.FirstOrDefault(x => x.UniqueID == (string)Index) ?? throw new Exception($"Item - The item {Index} does not exist on form {form.UniqueID}");

        public Item Add(string UniqueID, BoFormItemTypes Type)
        {
            if (list.Any(x => x.UniqueID == UniqueID)) throw new Exception($"Item - The item {UniqueID} already exists");
            var item = new Item(form, UniqueID, Type);
            list.Add(item);
            return item;
        }

        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    public class Item
    {
        internal readonly Form form;
        internal string value = "", caption = "";
        readonly object specific;

        internal Item(Form form, string uid, BoFormItemTypes type)
        {
            this.form = form;
            UniqueID = uid;
            Type = type;
            DataBind = new DataBind(form);
            Func<string> get = () => Val;
            Action<string> set = v => Val = v;
            switch (type)
            {
                case BoFormItemTypes.it_EDIT: case BoFormItemTypes.it_EXTEDIT: specific = new EditText(get, set, DataBind); break;
                case BoFormItemTypes.it_COMBO_BOX: specific = new ComboBox(new ValidValues()); break;
                case BoFormItemTypes.it_CHECK_BOX: specific = new CheckBox(get, set); break;
                case BoFormItemTypes.it_STATIC: specific = new StaticText(this); break;
                case BoFormItemTypes.it_BUTTON: specific = new Button(this); break;
                case BoFormItemTypes.it_FOLDER: specific = new Folder(); break;
                case BoFormItemTypes.it_PICTURE: specific = new PictureBox(this); break;
                case BoFormItemTypes.it_LINKED_BUTTON: specific = new LinkedButton(); break;
                case BoFormItemTypes.it_MATRIX: specific = new Matrix(this); break;
            }
        }

        public string UniqueID { get; }
        public BoFormItemTypes Type { get; }
        public dynamic Specific => specific;
        internal object Spec => specific;
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool AffectsFormMode { get; set; } = true;
        public string LinkTo { get; set; } = "";
        internal DataBind DataBind { get; }

        /// <summary>The item's value: its bound data source field, or its own value when unbound.</summary>
        internal string Val
        {
            get
            {
                if (!DataBind.DataBound) return value;
                if (!DataBind.ToTable) return form.DataSources.UserDataSources.Item(DataBind.Alias).Value;
                var ds = form.DataSources.DBDataSources.Item(DataBind.TableName);
                return ds.Size == 0 ? "" : ds.GetValue(DataBind.Alias, ds.Offset);
            }
            set
            {
                if (!DataBind.DataBound) { this.value = value; return; }
                if (!DataBind.ToTable) { form.DataSources.UserDataSources.Item(DataBind.Alias).Value = value; return; }
                var ds = form.DataSources.DBDataSources.Item(DataBind.TableName);
                if (ds.Size == 0) ds.Records.Add(ds.NewRecord());
                ds.SetValue(DataBind.Alias, ds.Offset, value);
            }
        }
    }

    public class EditText
    {
        readonly Func<string> get;
        readonly Action<string> set;
        internal EditText(Func<string> get, Action<string> set, DataBind bind) { this.get = get; this.set = set; DataBind = bind; }
        public DataBind DataBind { get; }
        public string Value { get => get(); set => set(value ?? ""); }
    }

    public class StaticText
    {
        readonly Item item;
        internal StaticText(Item item) { this.item = item; }
        public string Caption { get => item.caption; set => item.caption = value ?? ""; }
    }

    public class Button
    {
        readonly Item item;
        internal Button(Item item) { this.item = item; }
        public string Caption { get => item.caption; set => item.caption = value ?? ""; }
    }

    public class PictureBox
    {
        readonly Item item;
        internal PictureBox(Item item) { this.item = item; }

        /// <summary>The picture file; as in SAP, a file that does not exist is an error.</summary>
        public string Picture
        {
            get => item.Val;
            set
            {
                if (!string.IsNullOrEmpty(value) && !File.Exists(value)) throw new Exception($"Picture - File {value} not found");
                item.Val = value ?? "";
            }
        }
    }

    public class Folder
    {
        internal Folder() { }
        public bool AutoPaneSelection { get; set; }
    }

    public class LinkedButton
    {
        internal LinkedButton() { }
        /// <summary>The object type opened by the button, e.g. "2" business partner, "13" invoice.</summary>
        public string LinkedObjectType { get; set; } = "";
    }

    public class ValidValue
    {
        internal ValidValue(string value, string description) { Value = value; Description = description; }
        public string Value { get; }
        public string Description { get; }
    }

    public class ValidValues
    {
        internal readonly List<ValidValue> list = new List<ValidValue>();

        public ValidValue Add(string Value, string Description)
        {
            if (list.Any(v => v.Value == Value)) throw new Exception($"ValidValues - Value {Value} already exists");
            var v = new ValidValue(Value, Description);
            list.Add(v);
            return v;
        }
    }

    public class ComboBox
    {
        internal ComboBox(ValidValues values) { ValidValues = values; }
        public ValidValues ValidValues { get; }
    }

    public class CheckBox
    {
        readonly Func<string> get;
        readonly Action<string> set;
        internal CheckBox(Func<string> get, Action<string> set) { this.get = get; this.set = set; }
        public string ValOn { get; set; } = "Y";
        public string ValOff { get; set; } = "N";
        public bool Checked { get => get() == ValOn; set => set(value ? ValOn : ValOff); }
    }

    public class Matrix
    {
        internal class Row
        {
            internal readonly Dictionary<string, string> Cells = new Dictionary<string, string>();
            internal Dictionary<string, string> Record;
            internal string this[string col] { get => Cells.TryGetValue(col, out var v) ? v : ""; set => Cells[col] = value; }
        }

        internal readonly Item item;
        internal readonly List<Row> rows = new List<Row>();
        internal Matrix(Item item) { this.item = item; Columns = new Columns(this); }

        public Columns Columns { get; }
        public int RowCount => rows.Count;

        /// <summary>The DB data source the matrix's bound columns read and write (the line table).</summary>
        internal DBDataSource Source
        {
            get
            {
                var c = Columns.list.FirstOrDefault(x => x.DataBind.ToTable);
                return c == null ? null : item.form.DataSources.DBDataSources.Item(c.DataBind.TableName);
            }
        }

        internal Row At(int row) => row >= 1 && row <= rows.Count ? rows[row - 1] : throw new Exception($"Matrix - Row {row} out of range on {item.UniqueID}");

        /// <summary>Adds rows after row Position (-1: at the end); bound cells take the data source's current record.</summary>
        public void AddRow(int RowCount = 1, int Position = -1)
        {
            var ds = Source;
            for (int i = 0; i < RowCount; i++)
            {
                var r = new Row();
                foreach (var c in Columns.list.Where(c => c.DataBind.ToTable))
                    r[c.UniqueID] = ds.Size > 0 ? ds.GetValue(c.DataBind.Alias, Math.Min(ds.Offset, ds.Size - 1)) : "";
                rows.Insert(Position < 0 || Position > rows.Count ? rows.Count : Position + i, r);
            }
        }

        public void LoadFromDataSource()
        {
            rows.Clear();
            var ds = Source;
            if (ds == null) return;
            for (int i = 0; i < ds.Size; i++)
            {
                var r = new Row { Record = ds.Records[i] };
                foreach (var c in Columns.list.Where(c => c.DataBind.ToTable)) r[c.UniqueID] = ds.GetValue(c.DataBind.Alias, i);
                rows.Add(r);
            }
        }

        /// <summary>Writes the rows back to the data source; new rows with no bound value are left out.</summary>
        public void FlushToDataSource()
        {
            var ds = Source;
            if (ds == null) return;
            var bound = Columns.list.Where(c => c.DataBind.ToTable).ToList();
            var records = new List<Dictionary<string, string>>();
            foreach (var r in rows)
            {
                if (r.Record == null && bound.All(c => r[c.UniqueID] == "")) continue;
                var rec = new Dictionary<string, string>(r.Record ?? ds.NewRecord(), StringComparer.OrdinalIgnoreCase);
                foreach (var c in bound) rec[c.DataBind.Alias] = r[c.UniqueID];
                records.Add(rec);
            }
            ds.Records.Clear();
            ds.Records.AddRange(records);
            ds.Offset = 0;
        }
    }

    public class Columns
    {
        readonly Matrix matrix;
        internal readonly List<Column> list = new List<Column>();
        internal Columns(Matrix matrix) { this.matrix = matrix; }

        public Column Item(object Index)
            => Index is int i ? list[i] : list.FirstOrDefault(c => c.UniqueID == (string)Index) ?? throw new Exception($"Column - The column {Index} does not exist on {matrix.item.UniqueID}");

        public Column Add(string UniqueID, BoFormItemTypes Type)
        {
            if (list.Any(c => c.UniqueID == UniqueID)) throw new Exception($"Column - The column {UniqueID} already exists");
            var c = new Column(matrix, UniqueID, Type);
            list.Add(c);
            return c;
        }
    }

    /// <summary>
    /// Unlike SAP's Column, which exposes each row's cell through a Cells collection, this column
    /// holds only its binding, valid values and flags. Row values live in the matrix's internal
    /// rows, keyed by the column's UniqueID.
    /// </summary>
    public class Column
    {
        internal Column(Matrix matrix, string uid, BoFormItemTypes type)
        {
            UniqueID = uid;
            Type = type;
            DataBind = new DataBind(matrix.item.form);
        }

        public string UniqueID { get; }
        public BoFormItemTypes Type { get; }
        public DataBind DataBind { get; }
        public ValidValues ValidValues { get; } = new ValidValues();
        public bool Editable { get; set; } = true;
        public bool Visible { get; set; } = true;
    }
}
