// Stand-in of the SAP Business One DI API (SAPbobsCOM): the Company object over a SQLite company
// database file, plus the SQL dialect bits (HANA/MSSQL) the add-on's queries need.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Mono.Data.Sqlite;

namespace SAPbobsCOM
{
	public enum BoDataServerTypes
	{
		dst_MSSQL = 1, dst_DB_2 = 2, dst_SYBASE = 3, dst_MSSQL2005 = 4, dst_MAXDB = 5, dst_MSSQL2008 = 6,
		dst_MSSQL2012 = 7, dst_MSSQL2014 = 8, dst_HANADB = 9, dst_MSSQL2016 = 10, dst_MSSQL2017 = 11, dst_MSSQL2019 = 15,
	}

	public enum BoObjectTypes
	{
		oBusinessPartners = 2, oInvoices = 13, oCreditNotes = 14, oDeliveryNotes = 15, oReturns = 16, oOrders = 17,
		oPurchaseInvoices = 18, oPurchaseCreditNotes = 19, oPurchaseDeliveryNotes = 20, oPurchaseReturns = 21,
		oPurchaseOrders = 22, oQuotations = 23, oIncomingPayments = 24, oJournalEntries = 30, oVendorPayments = 46,
		oInventoryGenEntry = 59, oInventoryGenExit = 60, oUserFields = 152, oUserTables = 153, oUserObjectsMD = 206,
		BoRecordset = 300,
	}

	/// <summary>The company; Select/Execute/Connection are the stand-in's own extras (SQLite SQL, values bound as @p0, @p1, ...).</summary>
	public class Company : ICompany
	{
		static Company()
		{
			foreach (var t in new[] { typeof(NowFunction), typeof(ToDateFunction), typeof(ToVarcharFunction) })
				SqliteFunction.RegisterFunction(t);
		}

		int lastCode;
		string lastMessage = "";

		public string CompanyDB { get; set; }
		public string UserName { get; set; } = "manager";
		public BoDataServerTypes DbServerType { get; set; } = BoDataServerTypes.dst_HANADB;
		public SqliteConnection Connection { get; private set; }
		public bool InTransaction { get; private set; }
		public int Version => 1000200;

		/// <summary>Opens the SQLite file named by CompanyDB; creates the SAP tables on first open.</summary>
		public int Connect()
		{
			// Only CompanyDB, taken as a SQLite file path, is read here, and a missing schema is
			// created from the embedded script; the DI API's Connect logs in to a database server
			// with server, user and password properties that this stub does not have or does not
			// use.
			return Try(() =>
			{
				if (Connection != null) return;
				if (string.IsNullOrEmpty(CompanyDB)) throw new DiException(-111, "Company database is not set");
				var conn = new SqliteConnection("Data Source=" + CompanyDB);
				conn.Open();
				Connection = conn;
				if (Convert.ToInt32(Scalar("SELECT COUNT(*) FROM sqlite_master WHERE name = 'OADM'")) == 0)
					using (var s = new StreamReader(typeof(Company).Assembly.GetManifestResourceStream("SAPbobsCOM.Schema.sql")))
						Execute("BEGIN;\n" + s.ReadToEnd() + "\nCOMMIT;");
			});
		}

		/// <summary>
		/// Read from OUSR by UserName, with 1 when no row matches, whereas the DI API gives the
		/// internal key of the signed-in user.
		/// </summary>
		public int UserSignature => Convert.ToInt32(Scalar("SELECT USERID FROM OUSR WHERE USER_CODE = @p0", UserName) ?? 1);
		public string CompanyName => Convert.ToString(Scalar("SELECT CompnyName FROM OADM ORDER BY Code LIMIT 1"));
		public UserTables UserTables => new UserTables(this);
		public CompanyService GetCompanyService() => new CompanyService(this);

		public dynamic GetBusinessObject(BoObjectTypes Object)
		{
			// Only these five types are built here, and any other type, such as oBusinessPartners
			// or oInvoices, throws a COMException where the DI API returns its business object.
			switch (Object)
			{
				case BoObjectTypes.BoRecordset: return new Recordset(this);
				case BoObjectTypes.oJournalEntries: return new JournalEntries(this);
				case BoObjectTypes.oUserFields: return new UserFieldsMD(this);
				case BoObjectTypes.oUserTables: return new UserTablesMD(this);
				case BoObjectTypes.oUserObjectsMD: return new UserObjectsMD(this);
				default: throw new COMException("Object type " + Object + " is not supported", -2147467263);
			}
		}

		public void StartTransaction()
		{
			if (InTransaction) throw new COMException("Transaction already started", -5002);
			Execute("BEGIN");
			InTransaction = true;
		}

		public void EndTransaction(BoWfTransOpt endType)
		{
			if (!InTransaction) throw new COMException("No transaction is active", -5002);
			InTransaction = false;
			Execute(endType == BoWfTransOpt.wf_Commit ? "COMMIT" : "ROLLBACK");
		}

		public int GetLastErrorCode() => lastCode;
		public string GetLastErrorDescription() => lastMessage;
		public void GetLastError(out int errCode, out string errMsg)
		{
			errCode = lastCode;
			errMsg = lastMessage;
		}

		public DataTable Select(string sql, params object[] args)
		{
			var table = new DataTable();
			using (var cmd = Command(sql, args))
			using (var r = cmd.ExecuteReader())
			{
				var kinds = Enumerable.Range(0, r.FieldCount).Select(i => Db.Kind(r.GetDataTypeName(i))).ToArray();
				for (int i = 0; i < r.FieldCount; i++)
				{
					var name = r.GetName(i);
					for (int n = 1; table.Columns.Contains(name); n++) name = r.GetName(i) + n;
					table.Columns.Add(name, kinds[i] == 'I' ? typeof(int) : kinds[i] == 'D' ? typeof(double) : kinds[i] == 'T' ? typeof(DateTime) : kinds[i] == 'S' ? typeof(string) : typeof(object));
				}
				while (r.Read())
					table.Rows.Add(Enumerable.Range(0, r.FieldCount).Select(i => Db.Read(r, i, kinds[i]) ?? DBNull.Value).ToArray());
			}
			return table;
		}

		public int Execute(string sql, params object[] args)
		{
			using (var cmd = Command(sql, args))
				return cmd.ExecuteNonQuery();
		}

		internal object Scalar(string sql, params object[] args)
		{
			using (var cmd = Command(sql, args))
			{
				var v = cmd.ExecuteScalar();
				return v is DBNull ? null : v;
			}
		}

		internal SqliteCommand Command(string sql, object[] args)
		{
			if (Connection == null) throw new COMException("You are not connected to a company", -1101);
			var cmd = Connection.CreateCommand();
			cmd.CommandText = sql;
			for (int i = 0; i < args.Length; i++)
				cmd.Parameters.AddWithValue("@p" + i, Db.ToDb(args[i]));
			return cmd;
		}

		internal int NextNumber(string table, string column) =>
			Convert.ToInt32(Scalar($"SELECT IFNULL(MAX(CAST({Db.Q(column)} AS INTEGER)), 0) + 1 FROM {Db.Q(table)}"));

		internal void Insert(string table, IEnumerable<KeyValuePair<string, object>> values)
		{
			var list = values.ToList();
			Execute($"INSERT INTO {Db.Q(table)} ({string.Join(", ", list.Select(v => Db.Q(v.Key)))}) VALUES ({string.Join(", ", list.Select((v, i) => "@p" + i))})",
				list.Select(v => v.Value).ToArray());
		}

		internal void Update(string table, IEnumerable<KeyValuePair<string, object>> values, string where, params object[] keys)
		{
			var list = values.ToList();
			var args = list.Select(v => v.Value).Concat(keys).ToArray();
			var whereSql = string.Format(where, keys.Select((k, i) => (object)("@p" + (list.Count + i))).ToArray());
			Execute($"UPDATE {Db.Q(table)} SET {string.Join(", ", list.Select((v, i) => Db.Q(v.Key) + " = @p" + i))} WHERE {whereSql}", args);
		}

		/// <summary>Runs a DI write in a savepoint; returns 0 or the error code, kept for GetLastError.</summary>
		internal int Try(Action action)
		{
			lastCode = 0;
			lastMessage = "";
			bool savepoint = Connection != null;
			try
			{
				if (savepoint) Execute("SAVEPOINT di");
				action();
				if (savepoint) Execute("RELEASE di");
				return 0;
			}
			catch (Exception e)
			{
				if (savepoint && Connection != null) { Execute("ROLLBACK TO di"); Execute("RELEASE di"); }
				lastCode = e is DiException d ? d.Code : e is COMException c ? c.ErrorCode : -1;
				lastMessage = e.Message;
				return lastCode;
			}
		}

		/// <summary>Service calls throw on failure, as the DI API's services do.</summary>
		internal T Throwing<T>(Func<T> f)
		{
			T result = default(T);
			if (Try(() => result = f()) != 0) throw new COMException(lastMessage, lastCode);
			return result;
		}

		internal bool Fail(int code, string message)
		{
			lastCode = code;
			lastMessage = message;
			return false;
		}
	}

	internal class DiException : Exception
	{
		public int Code { get; }
		public DiException(int code, string message) : base(message) { Code = code; }
	}

	/// <summary>Value conversions between SQLite and the typed values the DI API hands out.</summary>
	internal static class Db
	{
		internal static readonly DateTime NullDate = new DateTime(1899, 12, 30);
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		static readonly string[] DateFormats = { "yyyy-MM-dd", "yyyyMMdd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "dd.MM.yyyy" };

		internal static string Q(string identifier) => "\"" + identifier.Replace("\"", "\"\"") + "\"";

		/// <summary>'I' int, 'D' double, 'T' date, 'S' string, '\0' unknown (an expression).</summary>
		internal static char Kind(string declaredType)
		{
			var t = (declaredType ?? "").ToUpperInvariant();
			if (t == "") return '\0';
			if (t.Contains("INT")) return 'I';
			if (t.Contains("DATE") || t.Contains("TIME")) return 'T';
			if (t.Contains("DOUB") || t.Contains("FLOA") || t.Contains("REAL") || t.Contains("NUM") || t.Contains("DEC")) return 'D';
			return 'S';
		}

		internal static char KindOf(object v) => v is int ? 'I' : v is double ? 'D' : v is DateTime ? 'T' : v is string ? 'S' : '\0';

		internal static object Empty(char kind) => kind == 'I' ? 0 : kind == 'D' ? 0.0 : kind == 'T' ? NullDate : (object)"";

		/// <summary>Converts to the kind's CLR type; null, DBNull and "" for non-text kinds become null (NULL).</summary>
		internal static object To(char kind, object v)
		{
			if (v == null || v is DBNull) return null;
			var s = v as string;
			if (s != null && kind != 'S' && kind != '\0' && s.Trim() == "") return null;
			switch (kind)
			{
				case 'I':
					if (s != null) return int.TryParse(s.Trim(), NumberStyles.Integer, Inv, out var i) ? i : (int)(ParseDouble(s) ?? 0);
					if (v is DateTime time) return time.Hour * 100 + time.Minute; // a time field holds HHMM
					return v is Enum ? Convert.ToInt32(v) : Convert.ToInt32(v, Inv);
				case 'D':
					return s != null ? ParseDouble(s) ?? 0.0 : Convert.ToDouble(v, Inv);
				case 'T':
					return ParseDate(v)?.Date; // SAP date fields hold no time of day
				case 'S':
					return v is DateTime dt ? dt.ToString("yyyy-MM-dd", Inv) : v is Enum ? Convert.ToInt32(v).ToString(Inv) : Convert.ToString(v, Inv);
				default:
					if (v is long l) return l >= int.MinValue && l <= int.MaxValue ? (int)l : (object)(double)l;
					if (v is float || v is decimal) return Convert.ToDouble(v, Inv);
					return v;
			}
		}

		internal static DateTime? ParseDate(object v)
		{
			if (v is DateTime date) return date;
			var s = Convert.ToString(v, Inv).Trim();
			return DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.None, out var d) || DateTime.TryParse(s, Inv, DateTimeStyles.None, out d) ? d : (DateTime?)null;
		}

		static double? ParseDouble(string s) =>
			double.TryParse(s.Trim().Replace(',', '.'), NumberStyles.Float, Inv, out var d) ? d : (double?)null;

		internal static object ToDb(object v)
		{
			if (v == null) return DBNull.Value;
			if (v is DateTime d) return d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd", Inv) : d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
			if (v is Enum) return Convert.ToInt32(v);
			return v;
		}

		internal static object Read(SqliteDataReader r, int i, char kind)
		{
			if (r.IsDBNull(i)) return null;
			object v;
			try { v = r.GetValue(i); }
			catch (FormatException) { v = r.GetString(i); }
			return To(kind, v);
		}

		/// <summary>Columns of a table: name, kind and default value.</summary>
		internal static List<Column> Columns(Company company, string table)
		{
			var list = new List<Column>();
			foreach (DataRow row in company.Select($"PRAGMA table_info({Q(table)})").Rows)
			{
				var kind = Kind(Convert.ToString(row["type"]));
				var dflt = row["dflt_value"] as string;
				if (dflt != null && dflt.Length >= 2 && dflt[0] == '\'') dflt = dflt.Substring(1, dflt.Length - 2).Replace("''", "'");
				list.Add(new Column { Name = Convert.ToString(row["name"]), Kind = kind, Default = To(kind, dflt) });
			}
			if (list.Count == 0) throw new DiException(-1103, "Table " + table + " does not exist");
			return list;
		}

		/// <summary>Turns the HANA/MSSQL dialect of the add-on's queries into SQLite: N'x' → 'x',
		/// ISNULL( → IFNULL(, TOP n → LIMIT n. Quoted text and identifiers are left as they are.</summary>
		internal static string Translate(string sql)
		{
			var sb = new StringBuilder();
			string limit = null;
			int i = 0;
			while (i < sql.Length)
			{
				char c = sql[i];
				if (c == '\'' || c == '"' || c == '[')
				{
					char close = c == '[' ? ']' : c;
					int j = i + 1;
					for (; j < sql.Length; j++)
					{
						if (sql[j] != close) continue;
						if (close != ']' && j + 1 < sql.Length && sql[j + 1] == close) j++;
						else break;
					}
					j = Math.Min(j + 1, sql.Length);
					sb.Append(sql, i, j - i);
					i = j;
				}
				else if (char.IsLetter(c) || c == '_')
				{
					int j = i;
					while (j < sql.Length && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_' || sql[j] == '$' || sql[j] == '#')) j++;
					var word = sql.Substring(i, j - i);
					int k = j;
					while (k < sql.Length && char.IsWhiteSpace(sql[k])) k++;
					if ((word == "N" || word == "n") && j < sql.Length && sql[j] == '\'')
						word = "";
					else if (word.Equals("ISNULL", StringComparison.OrdinalIgnoreCase) && k < sql.Length && sql[k] == '(')
						word = "IFNULL";
					else if (word.Equals("TOP", StringComparison.OrdinalIgnoreCase) && k > j && k < sql.Length && char.IsDigit(sql[k]))
					{
						int e = k;
						while (e < sql.Length && char.IsDigit(sql[e])) e++;
						limit = sql.Substring(k, e - k);
						word = "";
						j = e;
					}
					sb.Append(word);
					i = j;
				}
				else
				{
					sb.Append(c);
					i++;
				}
			}
			var result = sb.ToString();
			// Any TOP n, even one inside a subquery, becomes a single LIMIT at the end of the
			// whole statement, and the last TOP found sets the count; SQL Server applies TOP to
			// its own SELECT only.
			return limit == null ? result : result.TrimEnd().TrimEnd(';') + " LIMIT " + limit;
		}

		/// <summary>HANA date format ('YYYY-MM-DD', 'HH24:MI:SS') to a .NET format string.</summary>
		internal static string DateFormat(string hana) =>
			hana.Replace("YYYY", "yyyy").Replace("DD", "dd").Replace("HH24", "HH").Replace("MI", "mm").Replace("SS", "ss");
	}

	internal class Column
	{
		public string Name;
		public char Kind;
		public object Default;
	}

	[SqliteFunction(Name = "NOW", Arguments = 0, FuncType = FunctionType.Scalar)]
	internal class NowFunction : SqliteFunction
	{
		public override object Invoke(object[] args) => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Any format argument is ignored and the value is parsed by the fixed formats of Db.ParseDate,
	/// whereas HANA's TO_DATE reads it by the given format.
	/// </summary>
	[SqliteFunction(Name = "TO_DATE", Arguments = -1, FuncType = FunctionType.Scalar)]
	internal class ToDateFunction : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (args.Length == 0 || args[0] == null || args[0] is DBNull) return null;
			var v = Db.To('T', args[0]);
			return v == null ? null : ((DateTime)v).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
		}
	}

	[SqliteFunction(Name = "TO_VARCHAR", Arguments = -1, FuncType = FunctionType.Scalar)]
	internal class ToVarcharFunction : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (args.Length == 0 || args[0] == null || args[0] is DBNull) return null;
			// A format is applied only to values that parse as dates, and only its YYYY, DD, HH24,
			// MI and SS tokens are turned into .NET ones; HANA's other format tokens pass through
			// as .NET format text.
			if (args.Length > 1 && args[1] is string f && Db.ParseDate(args[0]) is DateTime d)
				return d.ToString(Db.DateFormat(f), CultureInfo.InvariantCulture);
			return Convert.ToString(args[0], CultureInfo.InvariantCulture);
		}
	}
}
