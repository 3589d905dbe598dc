using Header = CylaLia.CostAccounting.Constants.JournalEntries.UserFields.Header;

namespace CylaLia.CostAccounting
{
    /// <summary>
    /// The cost-accounting fields of the journal entry form (392): a label and a read-only edit
    /// bound to each OJDT user field, and the link (lBaseRef) from the base reference (eBaseRef)
    /// to the document it names. AddNewItems creates them beside the Cancel button; both change
    /// types then point the link at the shown entry's U_TransType and show it only when it is set.
    /// </summary>
    public class UpdateJournalEntryForm
    {
        private static readonly string[,] fields =
        {
            { "TransType", "Typ transakcji", Header.TransactionType },
            { "BaseRef", "Dokument bazowy", Header.BaseReference },
            { "BaseJERef", "Zapis bazowy", Header.BaseJEReference },
            { "IsCA", "Rozliczenie kosztów", Header.IsCreatedInCostAccounting },
        };

        public UpdateJournalEntryForm(JournalEntryFormChangeType changeType, ref SAPbouiCOM.Form form)
        {
            if (changeType == JournalEntryFormChangeType.AddNewItems)
                AddNewItems(form);
            UpdateItems(form);
        }

        private void AddNewItems(SAPbouiCOM.Form form)
        {
            SAPbouiCOM.Item anchor = form.Items.Item("2");
            for (int i = 0; i < fields.GetLength(0); i++)
            {
                int left = anchor.Left + anchor.Width + 20 + (i % 2) * 200, top = anchor.Top + (i / 2 - 1) * 15;
                SAPbouiCOM.Item edit = AddItem(form, "e" + fields[i, 0], SAPbouiCOM.BoFormItemTypes.it_EDIT, left + 110, top, 80);
                edit.Enabled = false;
                ((SAPbouiCOM.EditText)edit.Specific).DataBind.SetBound(true, "OJDT", fields[i, 2]);
                SAPbouiCOM.Item label = AddItem(form, "s" + fields[i, 0], SAPbouiCOM.BoFormItemTypes.it_STATIC, left, top, 95);
                label.LinkTo = edit.UniqueID;
                ((SAPbouiCOM.StaticText)label.Specific).Caption = fields[i, 1];
            }
            SAPbouiCOM.Item baseRef = form.Items.Item("eBaseRef");
            AddItem(form, "lBaseRef", SAPbouiCOM.BoFormItemTypes.it_LINKED_BUTTON, baseRef.Left - 14, baseRef.Top, 12).LinkTo = baseRef.UniqueID;
        }

        private static SAPbouiCOM.Item AddItem(SAPbouiCOM.Form form, string uid, SAPbouiCOM.BoFormItemTypes type, int left, int top, int width)
        {
            SAPbouiCOM.Item item = form.Items.Add(uid, type);
            item.Left = left;
            item.Top = top;
            item.Width = width;
            item.Height = 14;
            return item;
        }

        private void UpdateItems(SAPbouiCOM.Form form)
        {
            string transType = form.DataSources.DBDataSources.Item("OJDT").GetValue(Header.TransactionType, 0).Trim();
            SAPbouiCOM.Item link = form.Items.Item("lBaseRef");
            if (transType != "")
                ((SAPbouiCOM.LinkedButton)link.Specific).LinkedObjectType = transType;
            link.Visible = transType != "";
        }
    }
}
