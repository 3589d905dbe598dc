/*
 * Declares read-only string properties named for select and update operations, which an
 * implementation supplies as text. The interface has no setters and no methods, so a consumer can
 * only read each string and must run it through some other code.
 */
namespace Premium.Queries {
    public interface IQuery {
        string SelectOADM { get; }

        string SelectOCRB { get; }

        string SelectNNM1 { get; }

        string SelectSeries { get; }

        string SelectDefSeries { get; }

        string SelectUserSignAndSeries { get; }

        string SelectCUFDFields { get; }

        string SelectPR_CONF { get; }

        /// <summary>
        /// Every update-named member is still only a string getter, and nothing in the signature
        /// carries values to fill in.
        /// </summary>
        string UpdateTableVersionPR_CONF { get; }

        string UpdateJPKTableName_CONF { get; }

        string SelectNIPByBusinessPartnerCode { get; }

        string SelectAccountByBusinessPartnerCode { get; }

        string SelectBankCodeByBusinessPartnerCode { get; }

        string SelectAccountByPurchaseInvoiceDocNum { get; }

        string SelectDocEntryByPurchaseInvoiceDocNum { get; }

        string SelectDocEntryByJournalEntryDocNum { get; }

        string SelectBankCodeByPurchaseInvoiceDocNum { get; }

        string SelectFactorAcctBankAccount { get; }

        string SelectFactorAcctBankAccountAbsEntry { get; }

        string SelectAcctBankAccountByPayMethCod { get; }

        string SelectJournalEntryTransIDFromPurchaseInvoiceForm { get; }

        string SelectCountryBussinessPartner { get; }

        string SelectCurrentDBDate { get; }

        string UpdatePL_NIP_Status { get; }

        string UpdateEU_NIP_Status { get; }

        string UpdateTableWhiteListResult { get; }

        string UpdateTableWZ3WhiteListResult { get; }

        /// <summary>
        /// No table argument appears here, so which table the text targets depends only on the
        /// implementation.
        /// </summary>
        string SelectNextCodeForTable { get; }
        
        string SelectCardCodeByJPKRange { get; }
        
        string SelectItemGroups { get; }
    }
}
