/*
 * Builds a companion cost-accounting journal entry from an existing journal entry through the SAP
 * Business One DI API. Each full constructor first checks that ODIM names a cost-accounting
 * dimension. It then finds the base entry's TransId from a document, or takes it directly. If a
 * storno entry reverses it, that entry is used instead, and the base is loaded into
 * oBaseJournalEntries. SettlementCostsByType walks the base lines; for each line that has a
 * distribution rule in that dimension on a settleable account, the amount is split over the rule's
 * cost centres into balancing line pairs on oJournalEntries. AddJournalEntry posts the result only
 * when at least one pair was written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace CylaLia.CostAccounting
{
    public class CostAccounting
    {
        /// <summary>
        /// The new cost-accounting entry being built; SetJournalEntryObject fills its header, and
        /// line pairs are appended to it as cost centres are processed.
        /// </summary>
        private SAPbobsCOM.JournalEntries oJournalEntries;
        /// <summary>
        /// The journal entry being settled, loaded by GetByKey in the constructors; its current
        /// line, chosen with SetCurrentLine, is the one every line-writing method reads from.
        /// </summary>
        private SAPbobsCOM.JournalEntries oBaseJournalEntries;
        private SAPbouiCOM.Form oForm;
        private SAPbouiCOM.DBDataSource oDBDataSource;

        /// <summary>
        /// TransId of the base entry, replaced by the storno's TransId when one is found; it is
        /// written into U_BaseJERef and used for the series-name prefix on every line.
        /// </summary>
        private int transId;
        /// <summary>
        /// Document key from the event XML, the caller or OJDT.BaseRef; it is matched against
        /// OJDT.CreatedBy or BatchNum and written into U_BaseRef.
        /// </summary>
        private int docEntry;
        /// <summary>
        /// Object type code as a string, used in every OJDT filter; "28" is replaced with "30"
        /// before any lookup.
        /// </summary>
        private string transType;
        private bool storno;
        /// <summary>
        /// Result of GetStornoTransId; anything not above zero means no storno, otherwise it
        /// replaces transId.
        /// </summary>
        private int stornoTransId;

        /// <summary>
        /// Counts cost-centre pairs, not journal lines: each pair adds two lines but one count.
        /// AddJournalEntry posts only when it is above zero.
        /// </summary>
        private int jeLinesCount;

        private int errorCode;
        private string errorMessage;

        /// <summary>
        /// Returned as it stands by both SettlementCostsByType overloads, which read it but do not
        /// set it.
        /// </summary>
        public bool CanSettlementCostsByType { get; set; }

        public int JELinesCount
        {
            get
            {
                return jeLinesCount;
            }
        }

        /// <summary>
        /// The constructors taking a document key or a transId pass this object to ReleaseComObject
        /// before returning; the BusinessObjectInfo constructor leaves it unreleased.
        /// </summary>
        public SAPbobsCOM.JournalEntries JournalEntries
        {
            get { return oJournalEntries; }
        }

        /// <summary>
        /// Set only by SetDistributionRuleColumnName and null until that is called.
        /// </summary>
        public string DistributionRuleColumnName { get; set; }

        /// <summary>
        /// Maps a payment object type to its header table for
        /// UpdatePaymentDocumentAdditionalJournalEntries; any other type is not a key, so the
        /// lookup there throws KeyNotFoundException.
        /// </summary>
        public Dictionary<int, string> paymentTables = new Dictionary<int, string>()
        {
            {(int)SAPbobsCOM.BoObjectTypes.oIncomingPayments, "ORCT"},
            {(int)SAPbobsCOM.BoObjectTypes.oVendorPayments, "OVPM"}
        };

        /// <summary>
        /// Only checks the cost-accounting dimension; it creates no DI objects, so JournalEntries
        /// stays null and nothing is posted.
        /// </summary>
        public CostAccounting(out bool isDimensionChoosed)
        {
            isDimensionChoosed = false;
            if (GetDimensionNo() > 0)
            {
                isDimensionChoosed = true;
            }
        }

        /// <summary>
        /// Handles a form data event: the document key comes from the ObjectKey XML and the type
        /// from the event. isDimensionChoosed is set first, so callers learn whether the setting
        /// exists even when nothing is posted.
        /// </summary>
        public CostAccounting(SAPbouiCOM.BusinessObjectInfo businessObjectInfo, out bool isDimensionChoosed)
        {
            isDimensionChoosed = false;
            if (GetDimensionNo() > 0)
            {
                isDimensionChoosed = true;
            }
            else
            {
                // Without a dimension no DI object is created and no entry is posted.
                return;
            }

            this.oJournalEntries = CylaLia.Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oJournalEntries);

            
            // GetDocEntryFromXML gives -1 for empty or unloadable XML and 0 for a non-numeric key;
            // either ends construction here, after oJournalEntries has already been created.
            docEntry = GetDocEntryFromXML(businessObjectInfo.ObjectKey);

            if (docEntry <= 0)
            {
                return;
            }

            this.transType = businessObjectInfo.Type;

            // For type 28 the entry is looked up as type 30 by its batch number rather than by
            // CreatedBy; the changed transType also goes into U_TransType and into the storno
            // lookup.
            if (transType == "28")
            {
                transType = "30";
                transId = GetJournalEntryTransIdByBatchNum();
            }
            else
            {
                transId = GetJournalEntryTransId();
            }
            
            // Must run after transId is known, since the storno query matches StornoToTr against
            // it. If a reversing entry exists, it becomes the base to settle, so U_BaseJERef
            // points at the storno.
            this.stornoTransId = GetStornoTransId();
            if (stornoTransId > 0)
            {
                transId = stornoTransId;
            }

            this.oBaseJournalEntries = CylaLia.Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oJournalEntries);

            // Lines are built and posted only when GetByKey finds the entry; otherwise
            // oJournalEntries is left empty.
            if (this.oBaseJournalEntries.GetByKey(transId))
            {
                // Order matters: SettlementCostsByType fills header and lines and raises
                // jeLinesCount, which AddJournalEntry checks.
                SettlementCostsByType();
                AddJournalEntry();
            }
        }

        /// <summary>
        /// Same flow as the event constructor for a caller that already knows the document key and
        /// type, except that it releases both DI objects and forces a collection before returning.
        /// </summary>
        public CostAccounting(int docEntry, string transType, out bool isDimensionChoosed)
        {
            isDimensionChoosed = false;
            if (GetDimensionNo() > 0)
            {
                isDimensionChoosed = true;
            }
            else
            {
                return;
            }

            this.oJournalEntries = CylaLia.Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oJournalEntries);

            this.docEntry = docEntry;
            this.transType = transType;

            if (transType == "28")
            {
                this.transType = "30";
                transId = GetJournalEntryTransIdByBatchNum();
            }
            else
            {
                transId = GetJournalEntryTransId();
            }


            this.stornoTransId = GetStornoTransId();
            if (stornoTransId > 0)
            {
                transId = stornoTransId;
            }

            this.oBaseJournalEntries = CylaLia.Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oJournalEntries);

            if (this.oBaseJournalEntries.GetByKey(transId))
            {
                SettlementCostsByType();
                AddJournalEntry();
            }

            // After these releases the JournalEntries property should not be used.
            Premium.Utilities.SAP.Memory.ReleaseComObject(oJournalEntries);
            Premium.Utilities.SAP.Memory.ReleaseComObject(oBaseJournalEntries);
            GC.Collect();
        }

        /// <summary>
        /// Settles an existing journal entry with caller-chosen rules: each key of
        /// lineNumsDistRules is a line index in the base entry, and each value is a distribution
        /// rule code whose split is reversed by adjustment lines.
        /// </summary>
        public CostAccounting(int transId, Dictionary<int, string> lineNumsDistRules, out bool isDimensionChoosed)
        {
            isDimensionChoosed = false;
            if (GetDimensionNo() > 0)
            {
                isDimensionChoosed = true;
            }
            else
            {
                return;
            }

            this.oJournalEntries = CylaLia.Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oJournalEntries);

            this.oBaseJournalEntries = CylaLia.Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oJournalEntries);

            // TransType and BaseRef of the given entry fill the transType and docEntry fields,
            // which the storno lookup and the header user fields need.
            GetDocumentReferencesFromJournalEntry(out transType, out docEntry, transId);
            this.transId = transId;

            // The storno lookup compares against the transId field set on the line above; a storno
            // entry found becomes the base, and the field follows it, as U_BaseJERef links to it.
            this.stornoTransId = GetStornoTransId();
            if (stornoTransId > 0)
            {
                transId = this.transId = stornoTransId;
            }

            if (this.oBaseJournalEntries.GetByKey(transId))
            {
                    // Unlike the other constructors, only the lines named in lineNumsDistRules are
                    // processed.
                    SettlementCostsByType(lineNumsDistRules);
                    AddJournalEntry();
            }

            Premium.Utilities.SAP.Memory.ReleaseComObject(oJournalEntries);
            Premium.Utilities.SAP.Memory.ReleaseComObject(oBaseJournalEntries);
            GC.Collect();
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; null is returned
        /// as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the TransId of the first OJDT row of type transType created by document
        /// docEntry, or -1 when there is none or the query throws. The while body returns, so it
        /// never loops.
        /// </summary>
        private int GetJournalEntryTransId()
        {
            string query = string.Format("SELECT T0.TransId FROM OJDT T0 WHERE T0.TransType = '{0}' AND T0.CreatedBy = '{1}'", EscapeSql(transType), docEntry);
            SAPbobsCOM.Recordset recordSet = CylaLia.Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            try
            {
                recordSet.DoQuery(query);
                if (recordSet.RecordCount > 0)
                {
                    recordSet.MoveFirst();
                    while (!recordSet.EoF)
                    {
                        return recordSet.Fields.Item(0).Value;
                    }
                }
                return -1;
            }
            catch
            {
                return -1;
            }
            finally
            {
                Premium.Utilities.SAP.Memory.ReleaseComObject(recordSet);
                GC.Collect();
            }
        }

        /// <summary>
        /// Like GetJournalEntryTransId, but matches docEntry against OJDT.BatchNum; used for type
        /// 28.
        /// </summary>
        private int GetJournalEntryTransIdByBatchNum()
        {
            string query = string.Format("SELECT T0.TransId FROM OJDT T0 WHERE T0.TransType = '{0}' AND T0.BatchNum = '{1}'", EscapeSql(transType), docEntry);
            SAPbobsCOM.Recordset recordSet = CylaLia.Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            try
            {
                recordSet.DoQuery(query);
                if (recordSet.RecordCount > 0)
                {
                    recordSet.MoveFirst();
                    while (!recordSet.EoF)
                    {
                        return recordSet.Fields.Item(0).Value;
                    }
                }
                return -1;
            }
            catch
            {
                return -1;
            }
            finally
            {
                Premium.Utilities.SAP.Memory.ReleaseComObject(recordSet);
                GC.Collect();
            }
        }

        /// <summary>
        /// Finds the entry of the same type and document whose StornoToTr is the current transId,
        /// that is the entry reversing it. Returns its TransId, 0 when that is null, and -1 when no
        /// row matches or the query fails.
        /// </summary>
        private int GetStornoTransId()
        {
            string query = string.Format("SELECT ISNULL(T0.TransId, 0) FROM OJDT T0 WHERE T0.TransType = '{0}' AND T0.CreatedBy = '{1}' AND StornoToTr = '{2}'", EscapeSql(transType), docEntry, transId);
            SAPbobsCOM.Recordset recordSet = CylaLia.Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            try
            {
                recordSet.DoQuery(query);
                if (recordSet.RecordCount > 0)
                {
                    recordSet.MoveFirst();
                    while (!recordSet.EoF)
                    {
                        return recordSet.Fields.Item(0).Value;
                    }
                }
                return -1;
            }
            catch
            {
                return -1;
            }
            finally
            {
                Premium.Utilities.SAP.Memory.ReleaseComObject(recordSet);
                GC.Collect();
            }
        }

        /// <summary>
        /// Reads the key as the text of the first child of the document's second child node. For a
        /// declaration followed by an element whose first child holds "15", the result is 15. Empty
        /// input or a load error gives -1; non-numeric text gives 0.
        /// </summary>
        public int GetDocEntryFromXML(string xml)
        {
            try
            {
                if (!string.IsNullOrEmpty(xml))
                {
                    XmlDocument docXml = new XmlDocument();
                    docXml.LoadXml(xml);
                    int docEntry = 0;
                    int.TryParse(docXml.ChildNodes[1].FirstChild.InnerText, out docEntry);
                    return docEntry;
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Posts the built entry only when at least one cost-centre pair was written, so a base
        /// entry with nothing to settle creates no document. A DI API failure is shown in the
        /// status bar with code and description; it is not thrown and not stored in errorCode or
        /// errorMessage.
        /// </summary>
        public void AddJournalEntry()
        {
            if (jeLinesCount > 0)
            {
                    this.oJournalEntries.Add();
                    int errCode = CylaLia.Core.Connection.ConnectionHolder.Company.GetLastErrorCode();
                    if (errCode != 0)
                    {
                        CylaLia.Core.Connection.ConnectionHolder.Application.StatusBar.SetText(string.Format("[{0}]: {1}", errCode, CylaLia.Core.Connection.ConnectionHolder.Company.GetLastErrorDescription()), SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Error);
                    }
            }
        }

        /// <summary>
        /// kvp.Key goes straight to SetCurrentLine, so it must be a valid line index of the base
        /// entry. A line is skipped unless it has a rule in the configured dimension on a
        /// settleable account; a line with zero on both sides writes nothing.
        /// </summary>
        private bool SettlementCostsByType(Dictionary<int, string> lineNumsDistRules)
        {
            int oLinesCount = oBaseJournalEntries.Lines.Count;

            SetJournalEntryObject();

            foreach (KeyValuePair<int, string> kvp in lineNumsDistRules)
            {
                oBaseJournalEntries.Lines.SetCurrentLine(kvp.Key);

                if (!string.IsNullOrEmpty(GetDistributionRuleCode(ref oBaseJournalEntries)) && CheckIfAccountCanBeSettled(oBaseJournalEntries.Lines.AccountCode) == "T")
                {
                    if (oBaseJournalEntries.Lines.Debit != 0)
                    {
                        // Adjustment lines for the rule supplied by the caller are added before
                        // the settlement lines for the rule currently on the base line. Each pair
                        // of lines written counts in jeLinesCount.
                        SetJournalEntryAdjustmentLines(kvp.Value, true);

                        SetJournalEntryLines(true);
                    }
                    else if (oBaseJournalEntries.Lines.Credit != 0)
                    {
                        SetJournalEntryAdjustmentLines(kvp.Value, false);

                        SetJournalEntryLines(false);                        
                    }
                }
            }

            // The result does not reflect whether any line was written.
            return CanSettlementCostsByType;
        }

        /// <summary>
        /// Walks every base line by index from 0 to Count - 1 and settles those with a rule code in
        /// the configured dimension on a settleable account. Debit wins when both sides are set; a
        /// line with zero on both sides is skipped.
        /// </summary>
        private bool SettlementCostsByType()
        {
            int oLinesCount = oBaseJournalEntries.Lines.Count;

            // The header is filled before any line, using transId after any storno switch.
            SetJournalEntryObject();


            for (int i = 0; i <= oLinesCount - 1; i++)
            {
                oBaseJournalEntries.Lines.SetCurrentLine(i);

                if (!string.IsNullOrEmpty(GetDistributionRuleCode(ref oBaseJournalEntries)) && CheckIfAccountCanBeSettled(oBaseJournalEntries.Lines.AccountCode) == "T")
                {
                    if (oBaseJournalEntries.Lines.Debit != 0)
                    {
                        SetJournalEntryLines(true);
                    }
                    else if (oBaseJournalEntries.Lines.Credit != 0)
                    {
                        SetJournalEntryLines(false);
                    }
                }
            }
            return CanSettlementCostsByType;
        }

        /// <summary>
        /// Copies the base entry's due, VAT, tax and reference dates and tags the new entry:
        /// U_TransType, U_BaseRef and U_BaseJERef hold transType, docEntry and transId, U_IsCA is
        /// "Y" and the memo is fixed.
        /// </summary>
        private void SetJournalEntryObject()
        {
            oJournalEntries.DueDate = oBaseJournalEntries.DueDate;
            oJournalEntries.VatDate = oBaseJournalEntries.VatDate;
            oJournalEntries.TaxDate = oBaseJournalEntries.TaxDate;
            oJournalEntries.ReferenceDate = oBaseJournalEntries.ReferenceDate;
            oJournalEntries.Memo = "Cost Accounting";
            oJournalEntries.UserFields.Fields.Item("U_TransType").Value = transType;
            oJournalEntries.UserFields.Fields.Item("U_BaseRef").Value = docEntry;
            oJournalEntries.UserFields.Fields.Item("U_BaseJERef").Value = transId.ToString();
            oJournalEntries.UserFields.Fields.Item("U_IsCA").Value = "Y";
        }

        /// <summary>
        /// Writes two lines per cost centre of the base line's rule. The first is on the centre's
        /// AcctCode, with ContrAcct as contra, on the same side as the base amount; the second
        /// mirrors it on ContrAcct, so each pair balances. Example: a debit of 100 split 60/40
        /// gives Dr A1 60 / Cr C1 60 and Dr A2 40 / Cr C2 40.
        /// </summary>
        private void SetJournalEntryLines(bool costOnDebit)
        {
            string account = oBaseJournalEntries.Lines.AccountCode;

            // Repeats the caller's account check; this and the rule and cost-centre lookups below
            // each query the database again.
            if (CheckIfAccountCanBeSettled(account) == "T")
            {
                string ocrCode5 = GetDistributionRuleCode(ref oBaseJournalEntries);

                List<CostCentres> costCentres = GetCostCentres(ocrCode5);

                double lineTotal = 0;

                if (costOnDebit)
                {
                    lineTotal = oBaseJournalEntries.Lines.Debit;
                }
                else
                {
                    lineTotal = oBaseJournalEntries.Lines.Credit;
                }

                // Fills PrcValue on each centre so the parts add up to lineTotal; an empty list
                // writes no lines.
                SetPercentValues(lineTotal, costCentres);

                foreach (var costCentre in costCentres)
                {
                    oJournalEntries.Lines.AccountCode = costCentre.AcctCode;
                    oJournalEntries.Lines.ContraAccount = costCentre.ContrAcct;

                    if (costOnDebit)
                    {
                        oJournalEntries.Lines.Debit = costCentre.PrcValue;
                        oJournalEntries.Lines.Credit = 0;
                    }
                    else
                    {
                        oJournalEntries.Lines.Debit = 0;
                        oJournalEntries.Lines.Credit = costCentre.PrcValue;
                    }

                    oJournalEntries.Lines.ProjectCode = oBaseJournalEntries.Lines.ProjectCode;
                    oJournalEntries.Lines.LineMemo = oBaseJournalEntries.Lines.LineMemo;

                    // Reference1 becomes the base entry's series name followed by the base line's
                    // own Reference1; the series query runs once for every line written.
                    string sn = GetDocSeriesName(transId.ToString());
                    oJournalEntries.Lines.Reference1 = sn + oBaseJournalEntries.Lines.Reference1;
                    oJournalEntries.Lines.Reference2 = oBaseJournalEntries.Lines.Reference2;
                    // U_LineNumRef ties each written line back to the base line's Line_ID.
                    oJournalEntries.Lines.UserFields.Fields.Item("U_LineNumRef").Value = oBaseJournalEntries.Lines.Line_ID;

                    oJournalEntries.Lines.Add();


                    oJournalEntries.Lines.AccountCode = costCentre.ContrAcct;
                    oJournalEntries.Lines.ContraAccount = costCentre.AcctCode;

                    if (costOnDebit)
                    {
                        oJournalEntries.Lines.Debit = 0;
                        oJournalEntries.Lines.Credit = costCentre.PrcValue;
                    }
                    else
                    {
                        oJournalEntries.Lines.Debit = costCentre.PrcValue;
                        oJournalEntries.Lines.Credit = 0;
                    }

                    oJournalEntries.Lines.ProjectCode = oBaseJournalEntries.Lines.ProjectCode;
                    oJournalEntries.Lines.LineMemo = oBaseJournalEntries.Lines.LineMemo;

                    sn = GetDocSeriesName(transId.ToString());
                    oJournalEntries.Lines.Reference1 = sn + oBaseJournalEntries.Lines.Reference1;
                    oJournalEntries.Lines.Reference2 = oBaseJournalEntries.Lines.Reference2;
                    oJournalEntries.Lines.UserFields.Fields.Item("U_LineNumRef").Value = oBaseJournalEntries.Lines.Line_ID;

                    oJournalEntries.Lines.Add();
                    // Incremented after the second line of the pair, so one count stands for two
                    // lines.
                    jeLinesCount++;
                }
            }
        }

        /// <summary>
        /// Same pairing as SetJournalEntryLines, but for the supplied rule code and with every
        /// amount negated, so the pairs cancel a split under that rule. It does not check the
        /// account itself; SettlementCostsByType(lineNumsDistRules) does that first. Example: a
        /// debit of 100 with one centre gives Dr A -100 / Cr C -100.
        /// </summary>
        private void SetJournalEntryAdjustmentLines(string ocrCode5, bool costOnDebit)
        {
            string account = oBaseJournalEntries.Lines.AccountCode;

            {
                string ocrCode5Adj = ocrCode5;

                List<CostCentres> costCentres = GetCostCentres(ocrCode5Adj);

                double lineTotal = 0;

                if (costOnDebit)
                {
                    lineTotal = oBaseJournalEntries.Lines.Debit;
                }
                else
                {
                    lineTotal = oBaseJournalEntries.Lines.Credit;
                }

                SetPercentValues(lineTotal, costCentres);

                foreach (var costCentre in costCentres)
                {
                    oJournalEntries.Lines.AccountCode = costCentre.AcctCode;
                    oJournalEntries.Lines.ContraAccount = costCentre.ContrAcct;

                    if (costOnDebit)
                    {
                        oJournalEntries.Lines.Debit = costCentre.PrcValue * -1;
                        oJournalEntries.Lines.Credit = 0;
                    }
                    else
                    {
                        oJournalEntries.Lines.Debit = 0;
                        oJournalEntries.Lines.Credit = costCentre.PrcValue * -1;
                    }
                    oJournalEntries.Lines.ProjectCode = oBaseJournalEntries.Lines.ProjectCode;
                    oJournalEntries.Lines.LineMemo = oBaseJournalEntries.Lines.LineMemo;

                    string sn = GetDocSeriesName(transId.ToString());
                    oJournalEntries.Lines.Reference1 = sn + oBaseJournalEntries.Lines.Reference1;
                    oJournalEntries.Lines.Reference2 = oBaseJournalEntries.Lines.Reference2;
                    oJournalEntries.Lines.UserFields.Fields.Item("U_LineNumRef").Value = oBaseJournalEntries.Lines.Line_ID;

                    oJournalEntries.Lines.Add();


                    oJournalEntries.Lines.AccountCode = costCentre.ContrAcct;
                    oJournalEntries.Lines.ContraAccount = costCentre.AcctCode;

                    if (costOnDebit)
                    {
                        oJournalEntries.Lines.Debit = 0;
                        oJournalEntries.Lines.Credit = costCentre.PrcValue * -1;
                    }
                    else
                    {
                        oJournalEntries.Lines.Debit = costCentre.PrcValue * -1;
                        oJournalEntries.Lines.Credit = 0;
                    }

                    oJournalEntries.Lines.ProjectCode = oBaseJournalEntries.Lines.ProjectCode;
                    oJournalEntries.Lines.LineMemo = oBaseJournalEntries.Lines.LineMemo;

                    sn = GetDocSeriesName(transId.ToString());
                    oJournalEntries.Lines.Reference1 = sn + oBaseJournalEntries.Lines.Reference1;
                    oJournalEntries.Lines.Reference2 = oBaseJournalEntries.Lines.Reference2;
                    oJournalEntries.Lines.UserFields.Fields.Item("U_LineNumRef").Value = oBaseJournalEntries.Lines.Line_ID;

                    oJournalEntries.Lines.Add();
                    jeLinesCount++;
                }
            }
        }

        /// <summary>
        /// Collects the cost centres of a distribution rule from both OCR1 and MDR1; UNION ALL
        /// keeps every row from both. Each row carries the centre's U_CT_Acct5 and U_CT_ContrAcct
        /// accounts, PrcAmount as Percent and OcrTotal as Total. A query error gives an empty list,
        /// so callers then write no lines.
        /// </summary>
        private List<CostCentres> GetCostCentres(string ocrCode5)
        {
            List<CostCentres> ret = new List<CostCentres>();

            CostCentres rd;

            var sql = string.Format(@"SELECT T1.OcrCode, T0.U_CT_Acct5, T0.U_CT_ContrAcct, T1.PrcAmount, T1.OcrTotal FROM OPRC T0 INNER JOIN OCR1 T1 ON T0.PrcCode = T1.PrcCode WHERE T1.OcrCode = N'{0}' " +
                                                 "UNION ALL " +
                                                 "SELECT T1.OcrCode, T0.U_CT_Acct5, T0.U_CT_ContrAcct, T1.PrcAmount, T1.OcrTotal FROM OPRC T0 INNER JOIN MDR1 T1 ON T0.PrcCode = T1.PrcCode WHERE T1.OcrCode = N'{1}'", EscapeSql(ocrCode5), EscapeSql(ocrCode5));

            SAPbobsCOM.Recordset oRec = Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);

            try
            {
                oRec.DoQuery(sql);

                if (oRec.RecordCount > 0)
                {
                    oRec.MoveFirst();
                    while (!oRec.EoF)
                    {
                        rd = new CostCentres();
                        rd.PrcCode = oRec.Fields.Item(0).Value;
                        rd.AcctCode = oRec.Fields.Item(1).Value;
                        rd.ContrAcct = oRec.Fields.Item(2).Value;
                        rd.Percent = oRec.Fields.Item(3).Value;
                        rd.Total = oRec.Fields.Item(4).Value;
                        ret.Add(rd);

                        oRec.MoveNext();
                    }
                }
            }
            catch
            {
                ret.Clear();
            }
            finally
            {
                Premium.Utilities.SAP.Memory.ReleaseComObject(oRec);
                GC.Collect();
            }

            return ret;
        }

        /// <summary>
        /// Turns each centre's Percent/Total share into an amount through a running cumulative
        /// total, so rounding error lands on the last centre and the parts sum to lineTotal.
        /// Example: 100 over three centres of 1/3 each: the cumulative 33.3333 gives 33.3333, the
        /// cumulative 66.6667 gives 33.3334, and the last, forced to 100, gives 33.3333.
        /// </summary>
        private void SetPercentValues(double lineTotal, List<CostCentres> costCentres)
        {
            double sum = 0;
            double prevValue = 0;
            for (int i = 0; i <= costCentres.Count - 1; i++)
            {
                if (i == costCentres.Count - 1)
                {
                    // The last centre takes the whole remainder whatever its own share; a single
                    // centre gets the full lineTotal.
                    sum = 1;
                }
                else
                {
                    sum += costCentres[i].Percent / costCentres[i].Total;
                }
                double value = lineTotal * sum;

                // Rounding the cumulative amount rather than each part keeps the sum exact at four
                // decimals.
                value = Math.Round(value, 4);
                value = value - prevValue;
                prevValue += value;
                costCentres[i].PrcValue = value;
            }
        }

        /// <summary>
        /// Reads TransType and BaseRef of one journal entry into the out parameters; with no row
        /// they stay empty and 0. There is no catch, so a query error, or a BaseRef that
        /// Convert.ToInt32 can't parse, propagates to the constructor after the recordset is
        /// released.
        /// </summary>
        private void GetDocumentReferencesFromJournalEntry(out string transType, out int docEntry, int transId)
        {
            transType = string.Empty;
            docEntry = 0;

            string sql = string.Format("SELECT TransType, BaseRef FROM OJDT WHERE TransId = '{0}'", transId.ToString());


            SAPbobsCOM.Recordset recordSet = CylaLia.Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);

            try
            {
                recordSet.DoQuery(sql);

                if (recordSet.RecordCount > 0)
                {
                    recordSet.MoveFirst();
                    while (!recordSet.EoF)
                    {
                        transType = recordSet.Fields.Item(0).Value;
                        docEntry = Convert.ToInt32(recordSet.Fields.Item(1).Value);

                        recordSet.MoveNext();
                    }
                }
            }
            finally
            {
                Premium.Utilities.SAP.Memory.ReleaseComObject(recordSet);
                GC.Collect();
            }
        }

        /// <summary>
        /// Returns errorCode and errorMessage as they stand; AddJournalEntry reports to the status
        /// bar and does not set them.
        /// </summary>
        public void GetLastError(out int errCode, out string errMsg)
        {
            errCode = this.errorCode;
            errMsg = this.errorMessage;
        }

        public string GetLastErrorMessage()
        {
            return this.errorMessage;
        }

      public int GetLastErrorCode()
        {
            return this.errorCode;
        }

        /// <summary>
        /// Picks the CostingCode property matching the configured dimension on the current line. A
        /// dimension outside 1 to 5, or an exception, gives the empty string, which callers treat
        /// as no rule. The dimension is queried anew on every call.
        /// </summary>
        private string GetDistributionRuleCode(ref SAPbobsCOM.JournalEntries oJE)
        {
            string ocrCode = "";

            try
            {
                switch (GetDimensionNo())
                {
                    case 1:
                        ocrCode = oJE.Lines.CostingCode;
                        break;
                    case 2:
                        ocrCode = oJE.Lines.CostingCode2;
                        break;
                    case 3:
                        ocrCode = oJE.Lines.CostingCode3;
                        break;
                    case 4:
                        ocrCode = oJE.Lines.CostingCode4;
                        break;
                    case 5:
                        ocrCode = oJE.Lines.CostingCode5;
                        break;
                    default:
                        break;
                }

                return ocrCode;
            }
            catch (Exception)
            {
                return ocrCode;
            }
        }

        /// <summary>
        /// Reads U_CADimId from the first ODIM row; callers treat a value above zero as the
        /// cost-accounting dimension. There is no try block, so a failed query throws out of this
        /// method.
        /// </summary>
        private int GetDimensionNo()
        {
            SAPbobsCOM.Recordset recordSet = CylaLia.Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            string query = "select U_CADimId from ODIM";
            recordSet.DoQuery(query);
            recordSet.MoveFirst();

            int dimension =  recordSet.Fields.Item("U_CADimId").Value;
            Premium.Utilities.SAP.Memory.ReleaseComObject(recordSet);
            return dimension;        
        }

        /// <summary>
        /// Sets the name of the column holding the rule code for the configured dimension. For
        /// dimension 1, journal entries use ProfitCode and other objects use OcrCode; any other
        /// dimension leaves the property unchanged.
        /// </summary>
        public void SetDistributionRuleColumnName(SAPbobsCOM.BoObjectTypes boObjectType)
        {
            switch (GetDimensionNo())
            {
                case 1:
                    if (boObjectType == SAPbobsCOM.BoObjectTypes.oJournalEntries)
                    {
                        this.DistributionRuleColumnName = "ProfitCode";
                    }
                    else
                    {
                        this.DistributionRuleColumnName = "OcrCode";
                    }
                    break;
                case 2:
                    this.DistributionRuleColumnName = "OcrCode2";
                    break;
                case 3:
                    this.DistributionRuleColumnName = "OcrCode3";
                    break;
                case 4:
                    this.DistributionRuleColumnName = "OcrCode4";
                    break;
                case 5:
                    this.DistributionRuleColumnName = "OcrCode5";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Joins the entry to NNM1 on object code and series to get its numbering series name; an
        /// unknown TransId gives an empty string, and query errors propagate.
        /// </summary>
        public string GetDocSeriesName(string transId)
        {
            string seriesName = string.Empty;

            StringBuilder sb = new StringBuilder("select T0.SeriesName ");
            sb.Append("from OJDT T1 ");
            sb.Append("inner join NNM1 T0 on T1.TransType = T0.ObjectCode and T1.DocSeries = T0.Series ");
            sb.Append("where T1.TransId = '" + transId.ToString().Replace("'", "''") + "'");

            string sql = sb.ToString();

            SAPbobsCOM.Recordset recordSet = CylaLia.Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);

            try
            {
                recordSet.DoQuery(sql);

                if (recordSet.RecordCount > 0)
                {
                    recordSet.MoveFirst();
                    while (!recordSet.EoF)
                    {
                        seriesName = recordSet.Fields.Item(0).Value;

                        recordSet.MoveNext();
                    }
                }

                return seriesName;
            }
            finally
            {
                Premium.Utilities.SAP.Memory.ReleaseComObject(recordSet);
                GC.Collect();
            }
        }

        /// <summary>
        /// Looks up a canceled payment whose DocNum equals the docEntry argument. It follows the
        /// payment's journal entry, that entry's storno, and the cost-accounting entries whose
        /// U_BaseJERef points at each. Returns true only when the original entry is settled but the
        /// storno is not; with several rows the last one decides, and an error gives false.
        /// </summary>
        public bool UpdatePaymentDocumentAdditionalJournalEntries(int objectType, int docEntry)
        {
            bool ret = false;
            // Throws KeyNotFoundException, before the try block, for any type other than incoming
            // or vendor payments.
            string paymentTableName = paymentTables[objectType];


            int count = 0;
            int cancelCount = 0;

            StringBuilder sb = new StringBuilder("select t0.docnum 'Numer dokumentu', t0.CANCELED, isnull(t1.transid, 0) 'Transakcja bazowa', isnull(t2.transid, 0) 'Anulowanie', isnull(t3.transid, 0) 'Roliczenie transakcji bazowej', isnull(t4.transid, 0) 'Rozliczenie anulowania' ");
            sb.Append("from " + paymentTableName + " T0 ");
            sb.Append("left outer join ojdt t1 on t0.transid = t1.transid ");
            sb.Append("left outer join ojdt t2 on t0.transid = t2.stornototr ");
            sb.Append("left outer join ojdt t3 on t1.transid = t3.u_basejeref ");
            sb.Append("left outer join ojdt t4 on t2.transid = t4.u_basejeref ");
            sb.Append("where t0.canceled = 'Y'" + "\t" + "and t0.docnum = '" + docEntry.ToString() + "'");

            string sql = sb.ToString();

            SAPbobsCOM.Recordset recordSet = CylaLia.Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);

            try
            {
                recordSet.DoQuery(sql);

                if (recordSet.RecordCount > 0)
                {
                    recordSet.MoveFirst();
                    while (!recordSet.EoF)
                    {
                        int cancelTransId = recordSet.Fields.Item(3).Value;
                        count = recordSet.Fields.Item(4).Value;
                        cancelCount = recordSet.Fields.Item(5).Value;

                        recordSet.MoveNext();
                    }
                }

                // Example: t3 120 and t4 0 gives true; t3 120 and t4 130 gives false; t3 0 gives
                // false.
                if (count > 0)
                {
                    if (cancelCount == 0)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }
                }
                else
                {
                    ret = false;
                }
                return ret;
            }
            catch
            {
                return false;
            }
            finally
            {
                Premium.Utilities.SAP.Memory.ReleaseComObject(recordSet);
                GC.Collect();
            }
        }

        /// <summary>
        /// Returns the account's U_RozliczKonto490 flag, reading null as "T"; an unknown account or
        /// a query error gives "N". Callers settle only on "T".
        /// </summary>
        private string CheckIfAccountCanBeSettled(string account)
        {
            var sql = string.Format("SELECT isnull(T0.U_RozliczKonto490, 'T') as [U_RozliczKonto490] FROM OACT T0 WHERE T0.AcctCode = '{0}' ", EscapeSql(account));

            SAPbobsCOM.Recordset oRec = Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);

            try
            {
                oRec.DoQuery(sql);

                if (oRec.RecordCount > 0)
                {
                    oRec.MoveFirst();
                    while (!oRec.EoF)
                    {
                        return oRec.Fields.Item(0).Value;
                    }
                }

                return "N";
            }
            catch (Exception)
            {
                return "N";
            }
            finally
            {
                Premium.Utilities.SAP.Memory.ReleaseComObject(oRec);
                GC.Collect();
            }
        }
    }
}
