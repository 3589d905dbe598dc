/*
 * Describes the print configuration user table CT_PR_PRCF and its four fields: a form type string
 * of up to 50 characters and three one-character flags, of which only the layout handling flag
 * defaults to Y.
 */
using Premium.Database.Abstract;
using SAPbobsCOM;
using System.Collections.Generic;

namespace Premium.Database.Tables
{
	public class PrintUdoTable : AbstractTable
	{
		/// <summary>
		/// The same no-object, non-archivable setup as the other tables; the '@' prefix is added
		/// only in each field's Tablename.
		/// </summary>
		public PrintUdoTable()
		{
			TableName = "CT_PR_PRCF";
			TableDescription = "Print Udo Configuration";
			TableType = BoUTBTableType.bott_NoObject;
			Archivable = BoYesNoEnum.tNO;
		}
		public override List<AbstractField> GetFields()
		{
			var l = new List<AbstractField>();

			// The only field here without a DefaultValue, so that property stays null.
			l.Add(new AbstractField
			{
				Name = "FormType",
				Description = "FormTypeEx",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 50,
				Tablename = "@" + this.TableName
			});
			l.Add(new AbstractField
			{
				Name = "PHandle",
				Description = "Handle Layouts",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "Y"
			});
			// Field names Add and Update go with the descriptions PrintOnAdd and PrintOnUpdate;
			// both default to N.
			l.Add(new AbstractField
			{
				Name = "Add",
				Description = "PrintOnAdd",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "N"
			});
			l.Add(new AbstractField
			{
				Name = "Update",
				Description = "PrintOnUpdate",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "N"
			});
			return l;
		}
	}
}
