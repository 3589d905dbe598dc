namespace CylaLia.CostAccounting.Events
{
    /// <summary>
    /// Form data events of every document other than the journal entry: the entry the document
    /// posted (TransType and CreatedBy = its object type and DocEntry) is cost-accounted once the
    /// document is added, and a cancelled payment's reversing entry once the payment is updated.
    /// </summary>
    public class GlobalFormDataEventsHandler : IFormDataEventsHandler
    {
        public void FormDataLoadAfter(ref SAPbouiCOM.BusinessObjectInfo businessObjectInfo, bool BubbleEvent)
        {
        }

        public void FormDataUpdateBefore(ref SAPbouiCOM.BusinessObjectInfo businessObjectInfo, bool BubbleEvent)
        {
        }

        public void FormDataUpdateAfter(ref SAPbouiCOM.BusinessObjectInfo businessObjectInfo, bool BubbleEvent)
        {
            CostAccounting oCA = new CostAccounting(out bool drop);
            int docEntry = oCA.GetDocEntryFromXML(businessObjectInfo.ObjectKey);
            if (drop && docEntry > 0 && int.TryParse(businessObjectInfo.Type, out int objectType) && oCA.paymentTables.ContainsKey(objectType)
                && oCA.UpdatePaymentDocumentAdditionalJournalEntries(objectType, docEntry))
                new CostAccounting(docEntry, businessObjectInfo.Type, out drop);
        }

        public void FormDataAddAfter(ref SAPbouiCOM.BusinessObjectInfo businessObjectInfo, bool BubbleEvent)
        {
            CostAccounting oCA = new CostAccounting(out bool drop);
            int docEntry = oCA.GetDocEntryFromXML(businessObjectInfo.ObjectKey);
            if (drop && docEntry > 0)
                new CostAccounting(docEntry, businessObjectInfo.Type, out drop);
        }
    }
}
