/*
 * Handles data events of journal entry form 392 and keeps cost allocation in step with edits to
 * the entry's lines. On load it rebuilds the form's items through UpdateJournalEntryForm, with the
 * form frozen. When OJDT's U_IsCA is "N", FormDataUpdateBefore saves each JDT1 line's distribution
 * rule column in a field recordset. FormDataUpdateAfter reads the same lines again and compares
 * them with the saved rows by position. Lines whose value changed go, with their old value, to a
 * CostAccounting constructor. So the before handler must run first for the same update. A
 * successful add hands the business object info to CostAccounting.
 */
using CylaLia.Core.Attributes;
using System;
using System.Collections.Generic;

namespace CylaLia.CostAccounting.Events
{
    [FormUidAttribute("392")]
    [FormTypeAttribute("392")]
    public class JournalEntriesFormDataEventsHandler : IFormDataEventsHandler
    {
        /// <summary>
        /// Filled by FormDataUpdateBefore and read, then released, by FormDataUpdateAfter, so it
        /// carries state from one event of an update to the next.
        /// </summary>
        private SAPbobsCOM.Recordset oRecordSetJDT1Before;
        private SAPbobsCOM.Recordset oRecordSetJDT1After;

        public JournalEntriesFormDataEventsHandler()
        {
        }

        public void FormDataLoadAfter(ref SAPbouiCOM.BusinessObjectInfo businessObjectInfo, bool BubbleEvent)
        {
            SAPbouiCOM.Form oForm = Core.Connection.ConnectionHolder.Application.Forms.Item(businessObjectInfo.FormUID);
            try
            {
                // The freeze is undone in finally, so the form is unfrozen even if
                // UpdateJournalEntryForm throws.
                oForm.Freeze(true);
                if (businessObjectInfo.FormTypeEx == "392")
                {
                    new UpdateJournalEntryForm(JournalEntryFormChangeType.UpdateItems, ref oForm);
                }
            }
            finally
            {
                oForm.Freeze(false);
            }
        }

        public void FormDataUpdateAfter(ref SAPbouiCOM.BusinessObjectInfo businessObjectInfo, bool BubbleEvent)
        {
            bool drop;
            SAPbouiCOM.Form oForm = Core.Connection.ConnectionHolder.Application.Forms.Item(businessObjectInfo.FormUID);
            // The comparison runs only when the header's U_IsCA is "N"; for any other value no
            // recordset is created here.
            if (oForm.DataSources.DBDataSources.Item("OJDT").GetValue("U_IsCA", 0) == "N")
            {
                oRecordSetJDT1After = Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
                CostAccounting oCA = new CostAccounting(out drop);

                // The rest runs only when the CostAccounting constructor sets drop to true.
                if (drop)
                {
                    oCA.SetDistributionRuleColumnName(SAPbobsCOM.BoObjectTypes.oJournalEntries);

                    string dimensionMeasure = oCA.DistributionRuleColumnName;
                    int docEntry = oCA.GetDocEntryFromXML(businessObjectInfo.ObjectKey);

                    if (!string.IsNullOrEmpty(dimensionMeasure))
                    {
                        // With docEntry 15 and a rule column named C, this reads "SELECT TransId,
                        // Line_ID, C FROM JDT1 WHERE TransId = 15", the same query the before
                        // handler ran.
                        string queryString = $"SELECT TransId, Line_ID, {dimensionMeasure} FROM JDT1 WHERE TransId = {docEntry.ToString()}";

                        oRecordSetJDT1After.DoQuery(queryString);
                        oCA = null;
                        System.GC.Collect();

                        // Both recordsets are rewound and moved in step, so row n after the update
                        // is compared with row n before it; this relies on both queries returning
                        // the same lines in the same order. The loop stops at the end of the
                        // before rows.
                        oRecordSetJDT1After.MoveFirst();
                        oRecordSetJDT1Before.MoveFirst();

                        Dictionary<int, string> dimensionValues = new Dictionary<int, string>();

                        while (oRecordSetJDT1Before.EoF == false)
                        {
                            if (oRecordSetJDT1Before.Fields.Item(dimensionMeasure).Value != oRecordSetJDT1After.Fields.Item(dimensionMeasure).Value)
                            {
                                dimensionValues.Add((int)oRecordSetJDT1Before.Fields.Item("Line_ID").Value, oRecordSetJDT1Before.Fields.Item(dimensionMeasure).Value);
                            }
                            oRecordSetJDT1After.MoveNext();
                            oRecordSetJDT1Before.MoveNext();
                        }

                        oRecordSetJDT1Before.MoveFirst();
                        // The transaction id comes from the first saved row; every row shares it,
                        // because the query filtered on one TransId.
                        oCA = new CostAccounting((int)oRecordSetJDT1Before.Fields.Item("TransId").Value, dimensionValues, out drop);

                        oForm = Core.Connection.ConnectionHolder.Application.Forms.Item(businessObjectInfo.FormUID);
                        // The form is fetched again by its UID, and its items are redrawn once the
                        // allocation has been built.
                        new UpdateJournalEntryForm(JournalEntryFormChangeType.UpdateItems, ref oForm);
                    }
                }
                oCA = null;
            }
            // Both recordsets are released whichever branch ran, the before one included.
            Premium.Utilities.SAP.Memory.ReleaseComObject(oRecordSetJDT1After, oRecordSetJDT1Before);
        }

        public void FormDataUpdateBefore(ref SAPbouiCOM.BusinessObjectInfo businessObjectInfo, bool BubbleEvent)
        {
            bool drop;
            SAPbouiCOM.Form oForm = Core.Connection.ConnectionHolder.Application.Forms.Item(businessObjectInfo.FormUID);
            if (oForm.DataSources.DBDataSources.Item("OJDT").GetValue("U_IsCA", 0) == "N")
            {
                // This creates the recordset that the after handler compares against. It holds
                // rows only if the column name check below passes.
                oRecordSetJDT1Before = Core.Connection.ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
                CostAccounting oCA = new CostAccounting(out drop);

                if (drop)
                {
                    oCA.SetDistributionRuleColumnName(SAPbobsCOM.BoObjectTypes.oJournalEntries);
                    string dimensionMeasure = oCA.DistributionRuleColumnName;
                    if (!string.IsNullOrEmpty(dimensionMeasure))
                    {
                        int docEntry = oCA.GetDocEntryFromXML(businessObjectInfo.ObjectKey);
                        string queryString = $"SELECT TransId, Line_ID, {dimensionMeasure} FROM JDT1 WHERE TransId = {docEntry.ToString()}";
                        oRecordSetJDT1Before.DoQuery(queryString);

                    }
                }
                oCA = null;
            }
        }

        /// <summary>
        /// Allocates costs only when the add succeeded; an exception is shown on the status bar
        /// and goes no further, so the add itself is not affected.
        /// </summary>
        public void FormDataAddAfter(ref SAPbouiCOM.BusinessObjectInfo businessObjectInfo, bool BubbleEvent)
        {
            try
            {
                if (businessObjectInfo.ActionSuccess == true)
                {
                    new CostAccounting(businessObjectInfo, out bool drop);
                }
            }
            catch (Exception ex)
            {
                Core.Connection.ConnectionHolder.Application.StatusBar.SetText(ex.Message, SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Error);
            }
        }
    }
}
