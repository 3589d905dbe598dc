// Stand-in of the SAP Business One DI API (SAPbobsCOM): the metadata objects UserTablesMD,
// UserFieldsMD (with ValidValuesMD) and UserObjectsMD, which change the SQLite company schema and
// record it in OUTB, CUFD, UFD1 and OUDO as SAP does.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace SAPbobsCOM
{
	public enum BoFldSubTypes
	{
		st_None = 0, st_Phone = 35, st_Percentage = 37, st_Address = 63, st_Link = 66, st_Image = 73,
		st_Measurement = 77, st_Price = 80, st_Quantity = 81, st_Rate = 82, st_Sum = 83, st_Time = 84,
	}

	/// <summary>
	/// The real UserTablesMD can also remove a user table. This stub can only look one up and
	/// create one.
	/// </summary>
	public class UserTablesMD
	{
		readonly Company company;

		internal UserTablesMD(Company company) { this.company = company; }

		public string TableName { get; set; }
		public string TableDescription { get; set; }
		public BoUTBTableType TableType { get; set; } = BoUTBTableType.bott_NoObject;
		public BoYesNoEnum Archivable { get; set; } = BoYesNoEnum.tNO;

		public bool GetByKey(string TableName)
		{
			var row = company.Select("SELECT TableName, Descr, ObjectType, Archivable FROM OUTB WHERE TableName = @p0", TableName).Rows.Cast<DataRow>().FirstOrDefault();
			if (row == null) return false;
			this.TableName = (string)row[0];
			TableDescription = row[1] as string;
			TableType = (BoUTBTableType)Convert.ToInt32(row[2]);
			Archivable = (row[3] as string) == "Y" ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
			return true;
		}

		/// <summary>Creates table "@TableName" with the columns SAP gives a table of this type.</summary>
		public int Add()
		{
			return company.Try(() =>
			{
				if (string.IsNullOrEmpty(TableName) || TableName.Length > 19 || TableName.StartsWith("@"))
					throw new DiException(-5002, "Invalid table name '" + TableName + "'");
				if (company.Scalar("SELECT 1 FROM OUTB WHERE UPPER(TableName) = UPPER(@p0)", TableName) != null)
					throw new DiException(-2035, "This entry already exists in the following tables (OUTB)");
				string columns;
				switch (TableType)
				{
					case BoUTBTableType.bott_Document:
						columns = "DocEntry INTEGER PRIMARY KEY, DocNum INTEGER, Period INTEGER, Instance INTEGER, Series INTEGER, Handwrtten NVARCHAR(1) DEFAULT 'N', " +
							"Canceled NVARCHAR(1) DEFAULT 'N', Object NVARCHAR(20), LogInst INTEGER, UserSign INTEGER, Transfered NVARCHAR(1) DEFAULT 'N', Status NVARCHAR(1) DEFAULT 'O', " +
							"CreateDate DATE, CreateTime INTEGER, UpdateDate DATE, UpdateTime INTEGER, DataSource NVARCHAR(1), Creator NVARCHAR(8), Remark TEXT";
						break;
					case BoUTBTableType.bott_MasterData:
						columns = "Code NVARCHAR(50) PRIMARY KEY, Name NVARCHAR(100), DocEntry INTEGER, Canceled NVARCHAR(1) DEFAULT 'N', Object NVARCHAR(20), LogInst INTEGER, " +
							"UserSign INTEGER, Transfered NVARCHAR(1) DEFAULT 'N', CreateDate DATE, CreateTime INTEGER, UpdateDate DATE, UpdateTime INTEGER, DataSource NVARCHAR(1)";
						break;
					case BoUTBTableType.bott_DocumentLines:
						columns = "DocEntry INTEGER, LineId INTEGER, VisOrder INTEGER, Object NVARCHAR(20), LogInst INTEGER, PRIMARY KEY (DocEntry, LineId)";
						break;
					case BoUTBTableType.bott_MasterDataLines:
						columns = "Code NVARCHAR(50), LineId INTEGER, Object NVARCHAR(20), LogInst INTEGER, PRIMARY KEY (Code, LineId)";
						break;
					default:
						columns = "Code NVARCHAR(50) PRIMARY KEY, Name NVARCHAR(100)";
						break;
				}
				company.Execute($"CREATE TABLE {Db.Q("@" + TableName)} ({columns})");
				company.Execute("INSERT INTO OUTB (TableName, Descr, ObjectType, Archivable) VALUES (@p0, @p1, @p2, @p3)",
					TableName, TableDescription ?? TableName, (int)TableType, Archivable == BoYesNoEnum.tYES ? "Y" : "N");
			});
		}
	}

	public class ValidValuesMD
	{
		internal readonly List<string[]> Lines = new List<string[]> { new string[2] };
		int current;

		public string Value { get => Lines[current][0] ?? ""; set => Lines[current][0] = value; }
		public string Description { get => Lines[current][1] ?? ""; set => Lines[current][1] = value; }

		/// <summary>Appends an empty line and makes it current, as the DI API does.</summary>
		public void Add()
		{
			Lines.Add(new string[2]);
			current = Lines.Count - 1;
		}
	}

	/// <summary>
	/// The real UserFieldsMD also has GetByKey and Remove, but this stub can only add a field. The
	/// ValidValuesMD used here also lacks the real object's Count and SetCurrentLine.
	/// </summary>
	public class UserFieldsMD
	{
		readonly Company company;

		internal UserFieldsMD(Company company) { this.company = company; }

		public string TableName { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public BoFieldTypes Type { get; set; } = BoFieldTypes.db_Alpha;
		public BoFldSubTypes SubType { get; set; } = BoFldSubTypes.st_None;
		public int EditSize { get; set; }
		public int Size { get; set; }
		public string DefaultValue { get; set; }
		public BoYesNoEnum Mandatory { get; set; } = BoYesNoEnum.tNO;
		public string LinkedTable { get; set; }
		public ValidValuesMD ValidValues { get; private set; } = new ValidValuesMD();

		static readonly string TypeIds = "AMNDB";

		/// <summary>Adds column U_Name to the table (default value as the column default) and its CUFD/UFD1 rows.</summary>
		public int Add()
		{
			return company.Try(() =>
			{
				if (string.IsNullOrEmpty(TableName) || string.IsNullOrEmpty(Name) || Name.Length > 18 || !Name.All(c => char.IsLetterOrDigit(c) || c == '_'))
					throw new DiException(-5002, "Invalid field name '" + Name + "'");
				var columns = Db.Columns(company, TableName);
				if (columns.Any(c => string.Equals(c.Name, "U_" + Name, StringComparison.OrdinalIgnoreCase)))
					throw new DiException(-2035, "This entry already exists in the following tables (" + TableName + ".U_" + Name + ")");
				var values = ValidValues.Lines.Where(l => !string.IsNullOrEmpty(l[0])).ToList();
				string sqlType;
				switch (Type)
				{
					case BoFieldTypes.db_Numeric: sqlType = "INTEGER"; break;
					case BoFieldTypes.db_Float: sqlType = "DOUBLE"; break;
					case BoFieldTypes.db_Date: sqlType = SubType == BoFldSubTypes.st_Time ? "INTEGER" : "DATE"; break;
					case BoFieldTypes.db_Memo: sqlType = "TEXT"; break;
					default: sqlType = "NVARCHAR(" + (EditSize > 0 ? EditSize : 10) + ")"; break;
				}
				var column = "U_" + Name;
				var dflt = string.IsNullOrEmpty(DefaultValue) ? "" : " DEFAULT " + Literal(Db.To(Db.Kind(sqlType), DefaultValue));
				company.Execute($"ALTER TABLE {Db.Q(TableName)} ADD COLUMN {Db.Q(column)} {sqlType}{dflt}");
				int fieldId = Convert.ToInt32(company.Scalar("SELECT IFNULL(MAX(FieldID) + 1, 0) FROM CUFD WHERE TableID = @p0", TableName));
				company.Execute("INSERT INTO CUFD (TableID, FieldID, AliasID, Descr, TypeID, EditType, SizeID, EditSize, Dflt, \"NotNull\", RTable) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
					TableName, fieldId, Name, Description ?? Name, TypeIds[(int)Type].ToString(), SubType == BoFldSubTypes.st_None ? "" : ((char)SubType).ToString(),
					Size > 0 ? Size : EditSize, EditSize, string.IsNullOrEmpty(DefaultValue) ? null : DefaultValue, Mandatory == BoYesNoEnum.tYES ? "Y" : "N", LinkedTable);
				for (int i = 0; i < values.Count; i++)
					company.Execute("INSERT INTO UFD1 (TableID, FieldID, IndexID, FldValue, Descr) VALUES (@p0, @p1, @p2, @p3, @p4)", TableName, fieldId, i, values[i][0], values[i][1] ?? "");
			});
		}

		/// <summary>DDL takes no parameters: the default goes in as a quoted literal or a plain number.</summary>
		static string Literal(object value) =>
			value == null ? "NULL" : value is int || value is double ? Convert.ToString(value, CultureInfo.InvariantCulture)
			: "'" + Convert.ToString(Db.ToDb(value), CultureInfo.InvariantCulture).Replace("'", "''") + "'";
	}

	/// <summary>
	/// The real UserObjectsMD also takes child tables and options such as the find and delete
	/// services. This stub registers only the main table with its code, name and type.
	/// </summary>
	public class UserObjectsMD
	{
		readonly Company company;

		internal UserObjectsMD(Company company) { this.company = company; }

		public string Code { get; set; }
		public string Name { get; set; }
		public BoUDOObjType ObjectType { get; set; } = BoUDOObjType.boud_MasterData;
		public string TableName { get; set; }

		public bool GetByKey(string Code)
		{
			var row = company.Select("SELECT Code, Name, TableName, TYPE FROM OUDO WHERE Code = @p0", Code).Rows.Cast<DataRow>().FirstOrDefault();
			if (row == null) return false;
			this.Code = (string)row[0];
			Name = row[1] as string;
			TableName = row[2] as string;
			ObjectType = (BoUDOObjType)Convert.ToInt32(row[3]);
			return true;
		}

		/// <summary>Registers the UDO over its user table; the table's type must match the object type.</summary>
		public int Add()
		{
			return company.Try(() =>
			{
				if (string.IsNullOrEmpty(Code) || string.IsNullOrEmpty(TableName)) throw new DiException(-5002, "Code and TableName are required");
				if (company.Scalar("SELECT 1 FROM OUDO WHERE Code = @p0", Code) != null)
					throw new DiException(-2035, "This entry already exists in the following tables (OUDO)");
				var tableType = company.Scalar("SELECT ObjectType FROM OUTB WHERE TableName = @p0", TableName);
				var expected = ObjectType == BoUDOObjType.boud_Document ? BoUTBTableType.bott_Document : BoUTBTableType.bott_MasterData;
				if (tableType == null || Convert.ToInt32(tableType) != (int)expected)
					throw new DiException(-5002, "Table '" + TableName + "' is not a " + expected + " user table");
				company.Execute("INSERT INTO OUDO (Code, Name, TableName, TYPE) VALUES (@p0, @p1, @p2, @p3)", Code, Name ?? Code, TableName, (int)ObjectType);
			});
		}
	}
}
