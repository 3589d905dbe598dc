// Stand-in of the SAP Business One DI API (SAPbobsCOM): CompanyService, the GeneralService of a
// UDO (GeneralData, GeneralDataParams) and the SeriesService over NNM1/ONNM/NNM2.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;

namespace SAPbobsCOM
{
	public class CompanyService
	{
		readonly Company company;

		internal CompanyService(Company company) { this.company = company; }

		/// <summary>The service of a user-defined object registered through UserObjectsMD.</summary>
		public GeneralService GetGeneralService(string sServiceCode)
		{
			var row = company.Select("SELECT TableName, TYPE FROM OUDO WHERE Code = @p0", sServiceCode).Rows.Cast<DataRow>().FirstOrDefault();
			if (row == null) throw new COMException("Invalid service code '" + sServiceCode + "'", -5002);
			return new GeneralService(company, sServiceCode, "@" + row[0], (BoUDOObjType)Convert.ToInt32(row[1]));
		}

		public dynamic GetBusinessService(ServiceTypes serviceType)
		{
			// Only the series service exists in this stub. The real CompanyService returns many
			// other business services, and all of those throw here.
			if (serviceType == ServiceTypes.SeriesService) return new SeriesService(company);
			throw new COMException("Service " + serviceType + " is not supported", -2147467263);
		}
	}

	/// <summary>
	/// The real GeneralService can also get, update, close and delete a record through
	/// GeneralDataParams. This stub can only add one. Its GeneralData also has no GetProperty and
	/// no child collections.
	/// </summary>
	public class GeneralService
	{
		readonly Company company;
		readonly string code, table;
		readonly BoUDOObjType type;

		internal GeneralService(Company company, string code, string table, BoUDOObjType type)
		{
			this.company = company;
			this.code = code;
			this.table = table;
			this.type = type;
		}

		string KeyName => type == BoUDOObjType.boud_Document ? "DocEntry" : "Code";

		public dynamic GetDataInterface(GeneralServiceDataInterfaces InterfaceCode)
		{
			switch (InterfaceCode)
			{
				case GeneralServiceDataInterfaces.gsGeneralData: return new GeneralData(new Record(company, table));
				case GeneralServiceDataInterfaces.gsGeneralDataParams: return new GeneralDataParams(KeyName, null);
				default: throw new COMException("Interface " + InterfaceCode + " is not supported", -2147467263);
			}
		}

		/// <summary>Inserts the record into the UDO's table; a document gets the next DocEntry.</summary>
		public GeneralDataParams Add(GeneralData Data)
		{
			return company.Throwing(() =>
			{
				var r = Data.Record;
				object key;
				if (type == BoUDOObjType.boud_Document)
				{
					r["DocEntry"] = r["DocNum"] = key = company.NextNumber(table, "DocEntry");
				}
				else
				{
					key = r.Raw("Code");
					if (key == null) throw new DiException(-5002, "Enter a code");
					if (company.Scalar($"SELECT 1 FROM {Db.Q(table)} WHERE Code = @p0", key) != null)
						throw new DiException(-2035, "This entry already exists in the following tables (" + table + ")");
					if (r.Raw("Name") == null) r["Name"] = key;
					r["DocEntry"] = company.NextNumber(table, "DocEntry");
				}
				r["Object"] = code;
				if (r.Raw("UserSign") == null) r["UserSign"] = company.UserSignature;
				if (r.Raw("CreateDate") == null) r["CreateDate"] = DateTime.Today;
				if (r.Raw("CreateTime") == null) r["CreateTime"] = DateTime.Now.Hour * 100 + DateTime.Now.Minute;
				company.Insert(table, r.Pairs.Where(p => p.Value != null));
				return new GeneralDataParams(KeyName, key);
			});
		}
	}

	public class GeneralData
	{
		internal readonly Record Record;

		internal GeneralData(Record record) { Record = record; }

		public void SetProperty(string Name, object Value)
		{
			if (!Record.Has(Name)) throw new COMException("Property '" + Name + "' of 'GeneralData' is invalid", -5002);
			Record[Name] = Value;
		}
	}

	public class GeneralDataParams
	{
		readonly string keyName;
		readonly object key;

		internal GeneralDataParams(string keyName, object key)
		{
			this.keyName = keyName;
			this.key = key;
		}

		public dynamic GetProperty(string Name)
		{
			if (!string.Equals(Name, keyName, StringComparison.OrdinalIgnoreCase)) throw new COMException("Property '" + Name + "' of 'GeneralDataParams' is invalid", -5002);
			return key;
		}
	}

	/// <summary>A numbering series (an interface, as in the DI API).</summary>
	public interface Series
	{
		string Document { get; set; }
		string DocumentSubType { get; set; }
		string Name { get; set; }
		string Prefix { get; set; }
		string Suffix { get; set; }
		int InitialNumber { get; set; }
		int LastNumber { get; set; }
		string PeriodIndicator { get; set; }
		string Remarks { get; set; }
		BoSeriesGroupEnum GroupCode { get; set; }
		BoYesNoEnum Locked { get; set; }
		BoYesNoEnum IsManual { get; set; }
	}

	public class SeriesClass : Series
	{
		public string Document { get; set; }
		public string DocumentSubType { get; set; } = "--";
		public string Name { get; set; }
		public string Prefix { get; set; } = "";
		public string Suffix { get; set; } = "";
		public int InitialNumber { get; set; } = 1;
		public int LastNumber { get; set; }
		public string PeriodIndicator { get; set; } = "Default";
		public string Remarks { get; set; } = "";
		public BoSeriesGroupEnum GroupCode { get; set; } = BoSeriesGroupEnum.sg_Group1;
		public BoYesNoEnum Locked { get; set; } = BoYesNoEnum.tNO;
		public BoYesNoEnum IsManual { get; set; } = BoYesNoEnum.tNO;
	}

	public class SeriesParams
	{
		public int Series { get; set; }
	}

	public class DocumentSeriesParams
	{
		public string Document { get; set; }
		public string DocumentSubType { get; set; } = "--";
		public int Series { get; set; }
	}

	/// <summary>A document's series for one user (NNM2.UserSign).</summary>
	public class DocumentSeriesUserParams : DocumentSeriesParams
	{
		public int UserSign { get; set; }
	}

	/// <summary>Numbering series: NNM1 (series), ONNM (default for all users), NNM2 (default per user).</summary>
	public class SeriesService
	{
		readonly Company company;

		internal SeriesService(Company company) { this.company = company; }

		/// <summary>
		/// The real SeriesService can also get and update series and has more data interfaces. This
		/// stub only creates series and sets defaults, and any other interface throws.
		/// </summary>
		public dynamic GetDataInterface(SeriesServiceDataInterfaces Interface)
		{
			switch (Interface)
			{
				case SeriesServiceDataInterfaces.ssdiSeries: return new SeriesClass();
				case SeriesServiceDataInterfaces.ssdiDocumentSeriesParams: return new DocumentSeriesParams();
				case SeriesServiceDataInterfaces.ssdiDocumentSeriesUserParams: return new DocumentSeriesUserParams();
				default: throw new COMException("Interface " + Interface + " is not supported", -2147467263);
			}
		}

		public SeriesParams AddSeries(Series Series)
		{
			return company.Throwing(() =>
			{
				if (string.IsNullOrEmpty(Series.Document) || string.IsNullOrEmpty(Series.Name)) throw new DiException(-5002, "Document and Name are required");
				if (company.Scalar("SELECT 1 FROM NNM1 WHERE ObjectCode = @p0 AND DocSubType = @p1 AND SeriesName = @p2", Series.Document, Series.DocumentSubType, Series.Name) != null)
					throw new DiException(-2035, "Series name '" + Series.Name + "' already exists for document " + Series.Document);
				if (company.Scalar("SELECT 1 FROM OPID WHERE Indicator = @p0", Series.PeriodIndicator) == null)
					throw new DiException(-5002, "Period indicator '" + Series.PeriodIndicator + "' does not exist");
				if (Series.InitialNumber < 1 || (Series.LastNumber != 0 && Series.LastNumber < Series.InitialNumber))
					throw new DiException(-5002, "Invalid numbering range");
				int number = company.NextNumber("NNM1", "Series");
				company.Execute("INSERT INTO NNM1 (ObjectCode, DocSubType, Series, SeriesName, InitialNum, NextNumber, LastNum, BeginStr, EndStr, Remark, GroupCode, Locked, Indicator, IsManual) " +
					"VALUES (@p0, @p1, @p2, @p3, @p4, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12)",
					Series.Document, Series.DocumentSubType, number, Series.Name, Series.InitialNumber, Series.LastNumber == 0 ? (object)null : Series.LastNumber,
					Series.Prefix, Series.Suffix, Series.Remarks, (int)Series.GroupCode, YesNo(Series.Locked), Series.PeriodIndicator, YesNo(Series.IsManual));
				return new SeriesParams { Series = number };
			});
		}

		public void SetDefaultSeriesForUser(DocumentSeriesUserParams DocumentSeriesUserParams)
		{
			company.Throwing(() =>
			{
				var p = (DocumentSeriesUserParams)Check(DocumentSeriesUserParams);
				company.Execute("DELETE FROM NNM2 WHERE ObjectCode = @p0 AND DocSubType = @p1 AND UserSign = @p2", p.Document, p.DocumentSubType, p.UserSign);
				company.Execute("INSERT INTO NNM2 (ObjectCode, DocSubType, UserSign, Series) VALUES (@p0, @p1, @p2, @p3)", p.Document, p.DocumentSubType, p.UserSign, p.Series);
				return 0;
			});
		}

		/// <summary>Makes the series the default of every user: ONNM's default, no per-user overrides left.</summary>
		public void SetDefaultSeriesForAllUsers(DocumentSeriesParams DocumentSeriesParams)
		{
			company.Throwing(() =>
			{
				var p = Check(DocumentSeriesParams);
				if (company.Execute("UPDATE ONNM SET DfltSeries = @p2 WHERE ObjectCode = @p0 AND DocSubType = @p1", p.Document, p.DocumentSubType, p.Series) == 0)
					company.Execute("INSERT INTO ONNM (ObjectCode, DocSubType, DfltSeries) VALUES (@p0, @p1, @p2)", p.Document, p.DocumentSubType, p.Series);
				company.Execute("DELETE FROM NNM2 WHERE ObjectCode = @p0 AND DocSubType = @p1", p.Document, p.DocumentSubType);
				return 0;
			});
		}

		DocumentSeriesParams Check(DocumentSeriesParams p)
		{
			if (company.Scalar("SELECT 1 FROM NNM1 WHERE ObjectCode = @p0 AND DocSubType = @p1 AND Series = @p2", p.Document, p.DocumentSubType, p.Series) == null)
				throw new DiException(-5002, "Series " + p.Series + " does not belong to document " + p.Document);
			return p;
		}

		static string YesNo(BoYesNoEnum v) => v == BoYesNoEnum.tYES ? "Y" : "N";
	}
}
