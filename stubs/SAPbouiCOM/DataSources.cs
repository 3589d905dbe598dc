// Stand-in of the SAP Business One UI API (SAPbouiCOM): a form's user data sources and its DB
// data sources, whose records come from and go back to the company database.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace SAPbouiCOM
{
    public class DataSource
    {
        internal DataSource(Form form)
        {
            UserDataSources = new UserDataSources();
            DBDataSources = new DBDataSources(form);
        }

        public UserDataSources UserDataSources { get; }
        public DBDataSources DBDataSources { get; }
    }

    public class UserDataSource
    {
        internal UserDataSource(string uid) { UID = uid; }
        public string UID { get; }
        public string Value { get; set; } = "";
        public string ValueEx { get => Value; set => Value = value ?? ""; }
    }

    public class UserDataSources
    {
        readonly List<UserDataSource> list = new List<UserDataSource>();

        public UserDataSource Item(object Index)
            => Index is int i ? list[i] : list.FirstOrDefault(d => d.UID == (string)Index) ?? throw new Exception($"Data Source - User data source {Index} not found");

        /// <summary>
        /// DataType and Length are ignored, and every value stays a plain string; in the SAP client
        /// a user data source is typed, and its Length limits the value.
        /// </summary>
        public UserDataSource Add(string UID, BoDataType DataType, int Length = 10)
        {
            if (list.Any(d => d.UID == UID)) throw new Exception($"Data Source - User data source {UID} already exists");
            var d = new UserDataSource(UID);
            list.Add(d);
            return d;
        }
    }

    public class DBDataSources
    {
        readonly Form form;
        internal readonly List<DBDataSource> list = new List<DBDataSource>();
        internal DBDataSources(Form form) { this.form = form; }

        public DBDataSource Item(object Index)
            => Index is int i ? list[i] : list.FirstOrDefault(d => string.Equals(d.TableName, (string)Index, StringComparison.OrdinalIgnoreCase)) ?? throw new Exception($"Data Source - DB data source {Index} not found");

        public DBDataSource Add(string TableName)
        {
            var d = list.FirstOrDefault(x => string.Equals(x.TableName, TableName, StringComparison.OrdinalIgnoreCase));
            if (d == null) list.Add(d = new DBDataSource(form.app.DI, TableName));
            return d;
        }
    }

    /// <summary>
    /// Records of one table, as strings the way SAP hands them out: numbers in invariant format,
    /// dates as yyyyMMdd, NULL as "". Field names match case-insensitively.
    /// </summary>
    public class DBDataSource
    {
        readonly SAPbobsCOM.Company company;
        internal readonly List<string> Fields = new List<string>();
        readonly Dictionary<string, string> types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, string> defaults = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        internal readonly List<Dictionary<string, string>> Records = new List<Dictionary<string, string>>();

        internal DBDataSource(SAPbobsCOM.Company company, string table)
        {
            this.company = company;
            TableName = table;
            foreach (DataRow r in company.Select($"PRAGMA table_info(\"{table}\")").Rows)
            {
                var name = (string)r["name"];
                Fields.Add(name);
                types[name] = Convert.ToString(r["type"]).ToUpperInvariant();
                defaults[name] = r["dflt_value"] is string d ? d.Trim('\'') : "";
            }
            if (Fields.Count == 0) throw new Exception($"Data Source - Table {table} not found");
        }

        public string TableName { get; }
        public int Size => Records.Count;
        public int Offset { get; set; }

        internal bool Has(string field) => types.ContainsKey(field);

        internal string Field(object index)
            => index is int i ? Fields[i] : Fields.FirstOrDefault(f => string.Equals(f, (string)index, StringComparison.OrdinalIgnoreCase)) ?? throw new Exception($"Data Source - Field {TableName}.{index} not found");

        /// <summary>
        /// Values come back exactly as stored, while the SAP client pads alphanumeric fields with
        /// trailing spaces to the field's size.
        /// </summary>
        public string GetValue(object Index, int RecordNumber) => Records[RecordNumber][Field(Index)];

        public void SetValue(object Index, int RecordNumber, string NewVal) => Records[RecordNumber][Field(Index)] = NewVal ?? "";

        public void Clear() { Records.Clear(); Offset = 0; }

        /// <summary>A new record holding the columns' default values.</summary>
        internal Dictionary<string, string> NewRecord() => Fields.ToDictionary(f => f, f => defaults[f], StringComparer.OrdinalIgnoreCase);

        internal void Load(string where, params object[] args)
        {
            Records.Clear();
            Offset = 0;
            foreach (DataRow r in company.Select($"SELECT * FROM \"{TableName}\"{where}", args).Rows)
                Records.Add(Fields.ToDictionary(f => f, f => Text(r[f]), StringComparer.OrdinalIgnoreCase));
        }

        internal static string Text(object v)
        {
            if (v == null || v is DBNull) return "";
            if (v is DateTime d) return d.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            return v is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : v.ToString();
        }

        /// <summary>The database value of a field's text: NULL for "", else converted by the column's type.</summary>
        internal object DbValue(string field, string text)
        {
            if (string.IsNullOrEmpty(text)) return DBNull.Value;
            var t = types[Field(field)];
            if (t.Contains("INT")) return long.Parse(text, CultureInfo.InvariantCulture);
            if (new[] { "REAL", "FLOA", "DOUB", "NUM", "DEC" }.Any(t.Contains)) return double.Parse(text, CultureInfo.InvariantCulture);
            if (t.Contains("DATE") || t.Contains("TIME"))
                return DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : DateTime.Parse(text, CultureInfo.InvariantCulture);
            return text;
        }

        internal void Insert(Dictionary<string, string> rec)
        {
            var cols = Fields.Where(f => rec[f] != "").ToList();
            company.Execute(cols.Count == 0 ? $"INSERT INTO \"{TableName}\" DEFAULT VALUES"
                : $"INSERT INTO \"{TableName}\" ({string.Join(",", cols.Select(c => $"\"{c}\""))}) VALUES ({string.Join(",", cols.Select((c, i) => "@p" + i))})",
                cols.Select(c => DbValue(c, rec[c])).ToArray());
        }

        internal int Update(Dictionary<string, string> rec, string key)
        {
            var cols = Fields.Where(f => !string.Equals(f, key, StringComparison.OrdinalIgnoreCase)).ToList();
            var args = cols.Select(c => DbValue(c, rec[c])).Concat(new[] { DbValue(key, rec[key]) }).ToArray();
            return company.Execute($"UPDATE \"{TableName}\" SET {string.Join(",", cols.Select((c, i) => $"\"{c}\" = @p{i}"))} WHERE \"{Field(key)}\" = @p{cols.Count}", args);
        }
    }
}
