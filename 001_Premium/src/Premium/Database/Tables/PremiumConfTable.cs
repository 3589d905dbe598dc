/*
 * Describes the configuration user table: the constructor sets its name, description, no-object
 * type and non-archivable flag, and GetFields builds a new list of field descriptions on every
 * call. Each field's Tablename is the table name with an '@' prefix. Most fields are one-character
 * switches with a Y or N default; the rest hold a license server address and port, a numeric
 * amount, an API address, a JPK table name and a table version.
 */
using Premium.Database.Abstract;
using SAPbobsCOM;
using System.Collections.Generic;

namespace Premium.Database.Tables
{
	public class PremiumConfTable : AbstractTable
	{
		public PremiumConfTable()
		{
			TableName = "CT_PR_CONF";
			TableDescription = "Premium Configuration";
			TableType = BoUTBTableType.bott_NoObject;
			Archivable = BoYesNoEnum.tNO;
		}
		/// <summary>
		/// The fields are returned in a fixed order, and each call makes fresh objects, so changing
		/// one returned list does not affect later calls.
		/// </summary>
		public override List<AbstractField> GetFields()
		{
			var l = new List<AbstractField>();
			// License server address, up to 30 characters, defaulting to localhost.
			l.Add(new AbstractField
			{
				Name = "LicSerAd",
				Description = "License Server's address",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 30,
				Tablename = "@" + this.TableName,
				DefaultValue = "localhost"
			});
			// The port is held as text rather than as a number, up to 10 characters, with default
			// 30002.
			l.Add(new AbstractField
			{
				Name = "LicSerPr",
				Description = "License Server's port",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 10,
				Tablename = "@" + this.TableName,
				DefaultValue = "30002"
			});
			// Switches like this one have EditSize 1, so they hold one character; the web
			// services, VAT, VIES, NIP prefix and white list switches default to Y, and the others
			// default to N.
			l.Add(new AbstractField
			{
				Name = "EnCostAcc",
				Description = "Enable Cost Accounting",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "N"
			});
			l.Add(new AbstractField
			{
				Name = "EnWebSvc",
				Description = "Enable Web Services",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "Y"
			});
			l.Add(new AbstractField
			{
				Name = "EnVatCheck",
				Description = "Enable VAT check",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "Y"
			});
			l.Add(new AbstractField
			{
				Name = "EnViesCheck",
				Description = "Enable VIES check",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "Y"
			});
			l.Add(new AbstractField
			{
				Name = "EnRegonGus",
				Description = "Enable Regon from GUS",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "N"
			});
			l.Add(new AbstractField
			{
				Name = "EnNipGus",
				Description = "Enable NIP from GUS",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "N"
			});
			// Defaults to Y, unlike EnNipGus just above, which defaults to N.
			l.Add(new AbstractField
			{
				Name = "EnNipGusP",
				Description = "Add prefix to NIP",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "Y"
			});
			l.Add(new AbstractField
			{
				Name = "EnAuViesWz",
				Description = "Enable Automatic checking VIES On WZ",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "N"
			});
			l.Add(new AbstractField
			{
				Name = "EnCpSeries",
				Description = "Enable copy series",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "N"
			});
			l.Add(new AbstractField
			{
				Name = "EnUDOLine",
				Description = "UDO Line Service",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "N"
			});
			l.Add(new AbstractField
			{
				Name = "EnCrystal",
				Description = "Enable Crystal print",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "N"
			});
			l.Add(new AbstractField
			{
				Name = "EnWList",
				Description = "Enable White List",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "Y"
			});
			// Shares the description Enable Cost Accounting with EnCostAcc, but has a distinct
			// name, so the two are separate fields with separate values.
			l.Add(new AbstractField
			{
				Name = "EnCA",
				Description = "Enable Cost Accounting",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "N"
			});
			l.Add(new AbstractField
			{
				Name = "EnUserFldUpd",
				Description = "Enable User Fields Updater",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 1,
				Tablename = "@" + this.TableName,
				DefaultValue = "N"
			});
			// Numeric field with no EditSize set, so that property stays at the int default of 0;
			// its default value 15000 is given as text.
			l.Add(new AbstractField
			{
				Name = "CT_WL_Amount",
				Description = "Amount",
				FieldType = BoFieldTypes.db_Numeric,
				FieldSubType = BoFldSubTypes.st_None,
				Tablename = "@" + this.TableName,
				DefaultValue = "15000"
			});
			// The widest field here at 254 characters, with an HTTPS API address as its default.
			l.Add(new AbstractField
			{
				Name = "CT_WM_MFAPI_Addr",
				Description = "MF API Address",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 254,
				Tablename = "@" + this.TableName,
				DefaultValue = "https://wl-api.mf.gov.pl/"
			});
			// Defaults to an empty string, as TableVersion below does.
			l.Add(new AbstractField
			{
				Name = "JPKTableName",
				Description = "JPK table name",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 30,
				Tablename = "@" + this.TableName,
				DefaultValue = ""
			});
			l.Add(new AbstractField
			{
				Name = "TableVersion",
				Description = "Table version",
				FieldType = BoFieldTypes.db_Alpha,
				FieldSubType = BoFldSubTypes.st_None,
				EditSize = 10,
				Tablename = "@" + this.TableName,
				DefaultValue = ""
			});
			return l;
		}
	}
}
