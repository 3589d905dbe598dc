/*
 * Describes the line service parameter table CT_PR_OLSP with three text fields of up to 20
 * characters that name a form, an item and a column, the same triple that ColumnRef holds.
 */
using Premium.Database.Abstract;
using SAPbobsCOM;
using System.Collections.Generic;

namespace Premium.Database.Tables
{
	public class UdoLineTable : AbstractTable
	{
		public UdoLineTable()
		{
			TableName = "CT_PR_OLSP";
			TableDescription = "Line Service Params";
			TableType = BoUTBTableType.bott_NoObject;
			Archivable = BoYesNoEnum.tNO;
		}
		public override List<AbstractField> GetFields()
		{
			var l = new List<AbstractField>();

			// Form has no DefaultValue, so that property stays null.
			l.Add(new AbstractField
			{
				Name = "Form",
				Description = "Form",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 20,
				Tablename = "@" + this.TableName
			});
			// Item defaults to Y and Column below defaults to N.
			l.Add(new AbstractField
			{
				Name = "Item",
				Description = "Item",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 20,
				Tablename = "@" + this.TableName,
				DefaultValue = "Y"
			});
			l.Add(new AbstractField
			{
				Name = "Column",
				Description = "Column",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 20,
				Tablename = "@" + this.TableName,
				DefaultValue = "N"
			});
			return l;
		}
	}
}
