using Premium.Exceptions;
using Premium.Utilities.SAP;
using SAPbobsCOM;
using System.Collections.Generic;

namespace Premium.Database.Abstract
{
	/// <summary>
	/// A user table of the add-on with its fields. Create adds whatever of the table, its fields
	/// and, for a document table, its UDO is still missing in the company.
	/// </summary>
	public abstract class AbstractTable
	{
		public string TableName { get; set; }
		public string TableDescription { get; set; }
		public BoUTBTableType TableType { get; set; }
		public BoYesNoEnum Archivable { get; set; }

		public abstract List<AbstractField> GetFields();

		public void Create(Company company)
		{
			UserTablesMD table = null;
			try
			{
				table = company.GetBusinessObject(BoObjectTypes.oUserTables);
				if (!table.GetByKey(TableName))
				{
					table.TableName = TableName;
					table.TableDescription = TableDescription;
					table.TableType = TableType;
					table.Archivable = Archivable;
					if (table.Add() != 0)
						throw new SAPCannotAddUDFException($"Nie można dodać tabeli {TableName}.", company.GetLastErrorDescription());
				}
			}
			finally
			{
				Memory.ReleaseComObject(table);
			}

			foreach (var field in GetFields())
				AddField(company, field);

			if (TableType == BoUTBTableType.bott_Document)
				AddObject(company);
		}

		/// <summary>
		/// Adds the field unless CUFD already has it for its table (read whole: DoQuery takes no
		/// parameters).
		/// </summary>
		public static void AddField(Company company, AbstractField field)
		{
			Recordset rs = null;
			UserFieldsMD userField = null;
			try
			{
				rs = company.GetBusinessObject(BoObjectTypes.BoRecordset);
				rs.DoQuery("SELECT \"TableID\", \"AliasID\" FROM CUFD");
				for (int i = 0; i < rs.RecordCount; i++, rs.MoveNext())
				{
					if (rs.Fields.Item(0).Value == field.Tablename && rs.Fields.Item(1).Value == field.Name)
						return;
				}

				userField = company.GetBusinessObject(BoObjectTypes.oUserFields);
				userField.TableName = field.Tablename;
				userField.Name = field.Name;
				userField.Description = field.Description;
				userField.Type = field.FieldType;
				userField.SubType = field.FieldSubType;
				if (field.EditSize > 0)
					userField.EditSize = field.EditSize;
				if (field.ValidValues != null)
				{
					foreach (var value in field.ValidValues)
					{
						userField.ValidValues.Value = value.Key;
						userField.ValidValues.Description = value.Value;
						userField.ValidValues.Add();
					}
				}
				if (!string.IsNullOrEmpty(field.DefaultValue))
					userField.DefaultValue = field.DefaultValue;
				if (userField.Add() != 0)
					throw new SAPCannotAddUDFException($"Nie można dodać pola {field.Name} w tabeli {field.Tablename}.", company.GetLastErrorDescription());
			}
			finally
			{
				Memory.ReleaseComObject(userField, rs);
			}
		}

		private void AddObject(Company company)
		{
			UserObjectsMD udo = null;
			try
			{
				udo = company.GetBusinessObject(BoObjectTypes.oUserObjectsMD);
				if (udo.GetByKey(TableName))
					return;
				udo.Code = TableName;
				udo.Name = TableDescription;
				udo.TableName = TableName;
				udo.ObjectType = BoUDOObjType.boud_Document;
				if (udo.Add() != 0)
					throw new SAPCannotAddUDFException($"Nie można dodać obiektu {TableName}.", company.GetLastErrorDescription());
			}
			finally
			{
				Memory.ReleaseComObject(udo);
			}
		}
	}
}
