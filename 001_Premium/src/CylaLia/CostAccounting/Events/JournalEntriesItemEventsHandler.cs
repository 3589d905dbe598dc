/*
 * Handles item events of journal entry form 392. After the form loads, it adds its items with the
 * form frozen. Before a press on the "lBaseRef" link button, it links the button to "eBaseRef". It
 * then sets the button's linked object type from the header's U_TransType, so the link opens that
 * type of object.
 */
using CylaLia.Core.Attributes;
using System;

namespace CylaLia.CostAccounting.Events
{
    [FormUidAttribute("392")]
    [FormTypeAttribute("392")]
    public class JournalEntriesItemEventsHandler : IItemEventsHandler
    {
        public JournalEntriesItemEventsHandler()
        {
        }

        public void FormLoadAfter(ref SAPbouiCOM.ItemEvent itemEvent, bool BubbleEvent)
        {
            SAPbouiCOM.Form oForm = Core.Connection.ConnectionHolder.Application.Forms.Item(itemEvent.FormUID);
            try
            {
                // Unfreezing in finally keeps the form usable even if adding items throws.
                oForm.Freeze(true);
                if (itemEvent.FormTypeEx == "392")
                {
                    new UpdateJournalEntryForm(JournalEntryFormChangeType.AddNewItems, ref oForm);
                }
            }
            finally
            {
                oForm.Freeze(false);
            }
        }
        public void ItemPressedBefore(ref SAPbouiCOM.ItemEvent itemEvent, bool BubbleEvent)
        {
            SAPbouiCOM.Form oForm = Core.Connection.ConnectionHolder.Application.Forms.Item(itemEvent.FormUID);

            if (itemEvent.FormType == 392)
            {
                if (BubbleEvent && itemEvent.ItemUID == "lBaseRef")
                {
                    var item = oForm.Items.Item("lBaseRef");
                    item.LinkTo = "eBaseRef";
                    SAPbouiCOM.LinkedButton linkButton = item.Specific;
                    string transType = oForm
                        .DataSources.DBDataSources.Item("OJDT").GetValue("U_TransType", 0).ToString().Trim();
                    // An empty U_TransType leaves the button's previous linked object type in
                    // place.
                    if (!string.IsNullOrEmpty(transType))
                    {
                        linkButton.LinkedObjectType = transType;
                    }
                }
            }
        }
    }
}
