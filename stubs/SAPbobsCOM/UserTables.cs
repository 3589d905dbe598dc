// Stand-in of the SAP Business One DI API (SAPbobsCOM): UserTables and UserTable, the records of
// the user-defined tables ("@NAME") in the SQLite company database.
using System.Linq;
using System.Runtime.InteropServices;

namespace SAPbobsCOM
{
	public class UserTables
	{
		readonly Company company;

		internal UserTables(Company company) { this.company = company; }

		/// <summary>The user table by its name without "@" (or by its position in OUTB).</summary>
		public UserTable Item(object Index)
		{
			var name = Index is string s ? company.Scalar("SELECT TableName FROM OUTB WHERE UPPER(TableName) = UPPER(@p0)", s.TrimStart('@'))
				: company.Scalar("SELECT TableName FROM OUTB ORDER BY TableName LIMIT 1 OFFSET @p0", System.Convert.ToInt32(Index));
			if (name == null) throw new COMException("Item - Invalid index or table name " + Index, -1106);
			return new UserTable(company, (string)name);
		}
	}

	public class UserTable
	{
		readonly Company company;
		Record record;
		string key;

		internal UserTable(Company company, string tableName)
		{
			this.company = company;
			TableName = tableName;
			Clear();
		}

		public string TableName { get; }
		string Table => "@" + TableName;

		public string Code
		{
			get => (string)record["Code"];
			set => record["Code"] = value;
		}

		public string Name
		{
			get => (string)record["Name"];
			set => record["Name"] = value;
		}

		public UserFields UserFields { get; private set; }

		void Clear()
		{
			record = new Record(company, Table);
			UserFields = new UserFields(record.User);
			key = null;
		}

		public bool GetByKey(string Code)
		{
			Clear();
			if (record.Load(company, $"SELECT * FROM {Db.Q(Table)} WHERE Code = @p0", Code))
			{
				key = Code;
				return true;
			}
			return company.Fail(-2028, "No matching records found");
		}

		public int Add()
		{
			return company.Try(() =>
			{
				var code = (string)record.Raw("Code");
				if (string.IsNullOrEmpty(code))
				{
					if (System.Convert.ToInt32(company.Scalar("SELECT ObjectType FROM OUTB WHERE TableName = @p0", TableName)) != (int)BoUTBTableType.bott_NoObjectAutoIncrement)
						throw new DiException(-5002, "Enter a code");
					record["Code"] = code = company.NextNumber(Table, "Code").ToString();
				}
				if (company.Scalar($"SELECT 1 FROM {Db.Q(Table)} WHERE Code = @p0", code) != null)
					throw new DiException(-2035, "This entry already exists in the following tables (" + Table + ")");
				if (string.IsNullOrEmpty((string)record.Raw("Name"))) record["Name"] = code;
				company.Insert(Table, record.Pairs.Where(p => p.Value != null));
			});
		}

		public int Update()
		{
			return company.Try(() =>
			{
				if (key == null) throw new DiException(-1101, "No record loaded; call GetByKey first");
				company.Update(Table, record.Pairs, "Code = {0}", key);
				key = Code;
			});
		}
	}
}
