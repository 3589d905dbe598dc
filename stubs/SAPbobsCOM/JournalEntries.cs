// Stand-in of the SAP Business One DI API (SAPbobsCOM): JournalEntries and JournalEntries_Lines
// over OJDT/JDT1 in the SQLite company database.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SAPbobsCOM
{
	/// <summary>
	/// The real JournalEntries has more header properties, such as Reference and Reference2, and
	/// further methods, such as Update. This stub holds only the members shown here.
	/// </summary>
	public class JournalEntries
	{
		readonly Company company;
		readonly List<Column> lineColumns;
		Record head;

		internal JournalEntries(Company company)
		{
			this.company = company;
			lineColumns = Db.Columns(company, "JDT1");
			Clear();
		}

		void Clear()
		{
			head = new Record(company, "OJDT");
			UserFields = new UserFields(head.User);
			Lines = new JournalEntries_Lines(this);
		}

		internal Record NewLine() => new Record(lineColumns);

		public UserFields UserFields { get; private set; }
		public JournalEntries_Lines Lines { get; private set; }

		public DateTime ReferenceDate { get => (DateTime)head["RefDate"]; set => head["RefDate"] = value; }
		public DateTime DueDate { get => (DateTime)head["DueDate"]; set => head["DueDate"] = value; }
		public DateTime TaxDate { get => (DateTime)head["TaxDate"]; set => head["TaxDate"] = value; }
		public DateTime VatDate { get => (DateTime)head["VatDate"]; set => head["VatDate"] = value; }
		public string Memo { get => (string)head["Memo"]; set => head["Memo"] = value; }

		public bool GetByKey(int JdtNum)
		{
			Clear();
			if (!head.Load(company, "SELECT * FROM OJDT WHERE TransId = @p0", JdtNum))
				return company.Fail(-2028, "No matching records found");
			var lines = new List<Record>();
			using (var cmd = company.Command("SELECT * FROM JDT1 WHERE TransId = @p0 ORDER BY Line_ID", new object[] { JdtNum }))
			using (var r = cmd.ExecuteReader())
				while (r.Read())
				{
					var line = NewLine();
					line.Load(r);
					lines.Add(line);
				}
			Lines.Items = lines.Count > 0 ? lines : Lines.Items;
			return true;
		}

		static bool IsEmpty(Record line) =>
			(string)line["Account"] == "" && (string)line["ShortName"] == "" && (double)line["Debit"] == 0 && (double)line["Credit"] == 0;

		/// <summary>Posts a manual entry (TransType 30): checks accounts and balance, skips an empty trailing line.</summary>
		public int Add()
		{
			return company.Try(() =>
			{
				var lines = Lines.Items.ToList();
				while (lines.Count > 0 && IsEmpty(lines[lines.Count - 1])) lines.RemoveAt(lines.Count - 1);
				if (lines.Count == 0) throw new DiException(-5002, "Enter at least one journal entry line");
				for (int i = 0; i < lines.Count; i++)
				{
					var l = lines[i];
					if ((string)l["Account"] == "") l["Account"] = l["ShortName"];
					if ((string)l["ShortName"] == "") l["ShortName"] = l["Account"];
					var account = (string)l["Account"];
					if (company.Scalar("SELECT 1 FROM OACT WHERE AcctCode = @p0 UNION SELECT 1 FROM OCRD WHERE CardCode = @p0", account) == null)
						throw new DiException(-5002, $"Invalid account code '{account}' on line {i + 1}");
				}
				double debit = lines.Sum(l => (double)l["Debit"]), credit = lines.Sum(l => (double)l["Credit"]);
				if (Math.Abs(debit - credit) > 0.005) throw new DiException(-5002, $"Unbalanced transaction (debit {debit}, credit {credit})");

				int transId = company.NextNumber("OJDT", "TransId"), number = company.NextNumber("OJDT", "Number");
				head["TransId"] = transId;
				head["Number"] = number;
				head["TransType"] = "30";
				head["BaseRef"] = number.ToString();
				head["CreatedBy"] = transId;
				if (head.Raw("RefDate") == null) head["RefDate"] = DateTime.Today;
				foreach (var date in new[] { "DueDate", "TaxDate", "VatDate" })
					if (head.Raw(date) == null) head[date] = head["RefDate"];
				if (head.Raw("DocSeries") == null) head["DocSeries"] = company.Scalar("SELECT DfltSeries FROM ONNM WHERE ObjectCode = '30'");
				head["UserSign"] = company.UserSignature;
				head["CreateDate"] = DateTime.Today;
				head["LocTotal"] = debit;
				company.Insert("OJDT", head.Pairs.Where(p => p.Value != null));
				for (int i = 0; i < lines.Count; i++)
				{
					var l = lines[i];
					l["TransId"] = transId;
					l["Line_ID"] = i;
					l["Debit"] = l["Debit"];
					l["Credit"] = l["Credit"];
					foreach (var date in new[] { "RefDate", "DueDate", "TaxDate" })
						if (l.Raw(date) == null) l[date] = head[date];
					company.Insert("JDT1", l.Pairs.Where(p => p.Value != null));
				}
			});
		}
	}

	/// <summary>The lines of a journal entry; a new entry starts with one empty current line.</summary>
	public class JournalEntries_Lines
	{
		readonly JournalEntries owner;
		internal List<Record> Items;
		int current;

		internal JournalEntries_Lines(JournalEntries owner)
		{
			this.owner = owner;
			Items = new List<Record> { owner.NewLine() };
		}

		Record L => Items[current];

		public int Count => Items.Count;

		public void SetCurrentLine(int LineNum)
		{
			if (LineNum < 0 || LineNum >= Items.Count) throw new System.Runtime.InteropServices.COMException("Line " + LineNum + " is out of range", -1106);
			current = LineNum;
		}

		/// <summary>Appends an empty line and makes it the current one.</summary>
		public void Add()
		{
			Items.Add(owner.NewLine());
			current = Items.Count - 1;
			L["Line_ID"] = current;
		}

		public UserFields UserFields => new UserFields(L.User);
		public int Line_ID => (int)L["Line_ID"];
		/// <summary>
		/// The real lines also expose ShortName for a business partner line, and Account then holds
		/// the control account. This stub has no ShortName property, so a card code goes into
		/// AccountCode. Add then copies it into ShortName and leaves the card code in Account.
		/// </summary>
		public string AccountCode { get => (string)L["Account"]; set => L["Account"] = value; }
		public string ContraAccount { get => (string)L["ContraAct"]; set => L["ContraAct"] = value; }
		public double Debit { get => (double)L["Debit"]; set => L["Debit"] = value; }
		public double Credit { get => (double)L["Credit"]; set => L["Credit"] = value; }
		public string CostingCode { get => (string)L["ProfitCode"]; set => L["ProfitCode"] = value; }
		public string CostingCode2 { get => (string)L["OcrCode2"]; set => L["OcrCode2"] = value; }
		public string CostingCode3 { get => (string)L["OcrCode3"]; set => L["OcrCode3"] = value; }
		public string CostingCode4 { get => (string)L["OcrCode4"]; set => L["OcrCode4"] = value; }
		public string CostingCode5 { get => (string)L["OcrCode5"]; set => L["OcrCode5"] = value; }
		public string ProjectCode { get => (string)L["Project"]; set => L["Project"] = value; }
		public string LineMemo { get => (string)L["LineMemo"]; set => L["LineMemo"] = value; }
		public string Reference1 { get => (string)L["Ref1"]; set => L["Ref1"] = value; }
		public string Reference2 { get => (string)L["Ref2"]; set => L["Ref2"] = value; }
	}
}
