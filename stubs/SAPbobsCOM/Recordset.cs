// Stand-in of the SAP Business One DI API (SAPbobsCOM): Recordset, Fields, Field and UserFields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace SAPbobsCOM
{
	public class Recordset
	{
		readonly Company company;
		List<object[]> rows = new List<object[]>();
		int position;

		internal Recordset(Company company)
		{
			this.company = company;
			Fields = new Fields(new string[0], new char[0]);
		}

		public Fields Fields { get; private set; }
		public int RecordCount => rows.Count;
		public bool EoF => position >= rows.Count;

		/// <summary>Runs the add-on's SQL (HANA dialect) on SQLite and keeps every row.</summary>
		public void DoQuery(string QueryStr)
		{
			try
			{
				using (var cmd = company.Command(Db.Translate(QueryStr), new object[0]))
				using (var reader = cmd.ExecuteReader())
				{
					var names = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
					var kinds = Enumerable.Range(0, reader.FieldCount).Select(i => Db.Kind(reader.GetDataTypeName(i))).ToArray();
					var list = new List<object[]>();
					while (reader.Read())
						list.Add(Enumerable.Range(0, names.Length).Select(i => Db.Read(reader, i, kinds[i])).ToArray());
					// An expression column takes the kind of its values, so its NULLs read as that type's empty value.
					for (int i = 0; i < kinds.Length; i++)
						if (kinds[i] == '\0')
							kinds[i] = list.Select(r => Db.KindOf(r[i])).FirstOrDefault(k => k != '\0');
					rows = list;
					Fields = new Fields(names, kinds);
					MoveFirst();
				}
			}
			catch (COMException) { throw; }
			catch (Exception e)
			{
				throw new COMException(e.Message, -2147467259);
			}
		}

		public void MoveFirst() => Move(0);
		public void MoveNext() => Move(position + 1);

		void Move(int to)
		{
			position = Math.Max(0, Math.Min(to, rows.Count));
			Fields.Values = position < rows.Count ? rows[position] : null;
		}
	}

	/// <summary>Named, typed values: a recordset row, the user fields of a record, or a record's columns.</summary>
	public class Fields
	{
		internal readonly string[] Names;
		internal readonly char[] Kinds;
		internal object[] Values;

		internal Fields(string[] names, char[] kinds)
		{
			Names = names;
			Kinds = kinds;
			Values = new object[names.Length];
		}

		internal Fields(IEnumerable<Column> columns) : this(columns.Select(c => c.Name).ToArray(), columns.Select(c => c.Kind).ToArray())
		{
			Values = columns.Select(c => c.Default).ToArray();
		}

		public Field Item(object Index)
		{
			int i = Index is string name ? IndexOf(name) : Convert.ToInt32(Index);
			if (i < 0 || i >= Names.Length) throw new COMException("Item - The field " + Index + " was not found", -1106);
			return new Field(this, i);
		}

		internal int IndexOf(string name) => Array.FindIndex(Names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));

		internal object Get(int i) => Values?[i] ?? Db.Empty(Kinds[i]);

		internal void Set(int i, object value)
		{
			if (Values == null) throw new COMException("No current record", -1106);
			Values[i] = Db.To(Kinds[i], value);
		}

		/// <summary>Typed value by column name (NULL reads as the type's empty value; Raw keeps null).</summary>
		[System.Runtime.CompilerServices.IndexerName("ByName")]
		internal object this[string name]
		{
			get => Get(Item(name).Index);
			set => Set(Item(name).Index, value);
		}

		internal object Raw(string name) => Values[Item(name).Index];

		internal IEnumerable<KeyValuePair<string, object>> Pairs(Func<string, bool> filter = null) =>
			Names.Select((n, i) => new KeyValuePair<string, object>(n, Values[i])).Where(p => filter == null || filter(p.Key));
	}

	public class Field
	{
		readonly Fields owner;
		internal readonly int Index;

		internal Field(Fields owner, int index)
		{
			this.owner = owner;
			Index = index;
		}

		public dynamic Value
		{
			get => owner.Get(Index);
			set => owner.Set(Index, value);
		}
	}

	/// <summary>The user-defined (U_) fields of a DI object's record.</summary>
	public class UserFields
	{
		internal UserFields(Fields fields) { Fields = fields; }
		public Fields Fields { get; }
	}

	/// <summary>One table row held by a DI object: its system columns and its user (U_) columns.</summary>
	internal class Record
	{
		internal readonly Fields System, User;

		internal Record(List<Column> columns)
		{
			System = new Fields(columns.Where(c => !IsUser(c.Name)));
			User = new Fields(columns.Where(c => IsUser(c.Name)));
		}

		internal Record(Company company, string table) : this(Db.Columns(company, table)) { }

		static bool IsUser(string name) => name.StartsWith("U_", StringComparison.OrdinalIgnoreCase);

		Fields Owner(string name) => System.IndexOf(name) >= 0 || !IsUser(name) ? System : User;

		internal object this[string name]
		{
			get => Owner(name)[name];
			set => Owner(name)[name] = value;
		}

		internal object Raw(string name) => Owner(name).Raw(name);
		internal bool Has(string name) => System.IndexOf(name) >= 0 || User.IndexOf(name) >= 0;

		internal IEnumerable<KeyValuePair<string, object>> Pairs => System.Pairs().Concat(User.Pairs());

		/// <summary>Fills the record from a row; false when the query returns none.</summary>
		internal bool Load(Company company, string sql, params object[] args)
		{
			using (var cmd = company.Command(sql, args))
			using (var r = cmd.ExecuteReader())
			{
				if (!r.Read()) return false;
				Load(r);
				return true;
			}
		}

		internal void Load(Mono.Data.Sqlite.SqliteDataReader r)
		{
			for (int c = 0; c < r.FieldCount; c++)
			{
				var f = Owner(r.GetName(c));
				int i = f.IndexOf(r.GetName(c));
				if (i >= 0) f.Values[i] = Db.Read(r, c, f.Kinds[i]);
			}
		}
	}
}
