/*
 * Runs an on-demand Polish VAT status check for one ID on a form found by type and count: the same
 * query as NipCheckerIDProcesser, without its log record. Process announces the check and queries
 * WeryfikacjaVATClient on a background task. It shows the reply and passes an active/inactive flag
 * to FillPLDataUDF.
 */
using Ninject;
using SyroRix.Data.Enumerators;
using SAPbouiCOM;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Premium.Connections;
using Premium.Data;
using Premium.Data.IDProcessers;
using Premium.DataValidation.Polish;
using Premium.Exceptions;
using Premium.Forms.SAP;
using Premium.MFService;
using Premium.Services;
using Premium.Utilities;
using Premium.Utilities.SAP;

namespace Premium.Handlers.IDProcessers.NipViesChecker
{
    public abstract class WLCheckerIDProcesser : IIDProcesser
    {
        public IdType IdType { get; private set; }
        public IIDCode IDCode { get; private set; }

        public abstract bool IsValidID();

        public WLCheckerIDProcesser(IIDCode code, IdType idtype)
        {
            this.IdType = idtype;
            this.IDCode = code;
        }

        public abstract string WrongID { get; set; }

        public void ProcessBefore(IKernel kernel, int formCount, string formType, string formUid)
        {
            this.Process(kernel, formType, formCount);
        }

        public void ProcessAfter(IKernel kernel)
        {
        }

        /// <summary>
        /// True only when the reply contains the exact phrase, case-sensitive; the empty text left
        /// by a failed query gives false.
        /// </summary>
        private bool isActivePLVAT(string value)
        {
            return value.Contains("podatnik VAT czynny");
        }

        internal void Process(IKernel kernel, string formType, int formCount)
        {
            SAPbouiCOM.Form frm = kernel.Get<SAPConnection>().application.Forms.GetForm(formType, formCount);
            frm.Freeze(true);

            try
            {
                kernel.Get<SAPConnection>().application.StatusBar.SetText($"Sprawdzenie statusu podmiotu w Białej liście {this.IDCode.ID}.", SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Success);
                string nipResult = string.Empty;

                // Failures only reach the status bar and the error log. nipResult then stays
                // empty, and FillPLDataUDF below still runs with false.
                var t = Task.Run(() =>
                {
                    try
                    {
                        using (WeryfikacjaVATClient ws = new WeryfikacjaVATClient())
                        {
                            // The trimmed ID goes to the service; the shown text replaces every
                            // "NIP" with "NIP(" plus the raw ID plus ")".
                            nipResult = ws.SprawdzNIP(Validators.TrimNipOrRegon(this.IDCode.ID)).Komunikat.Replace("NIP", $"NIP({this.IDCode.ID})");
                        }

                        kernel.Get<SAPConnection>().application.StatusBar.SetText(nipResult, SAPbouiCOM.BoMessageTime.bmt_Medium, SAPbouiCOM.BoStatusBarMessageType.smt_Success);
                        kernel.Get<SAPConnection>().application.MessageBox(nipResult, 1, "Ok", "", "");
                    }
                    catch (Exception ex)
                    {
                        kernel.Get<SAPConnection>().application.StatusBar.SetText($"Contoso Premium: Błąd pobierania danych (NIP).", SAPbouiCOM.BoMessageTime.bmt_Medium, SAPbouiCOM.BoStatusBarMessageType.smt_Error);
                        ErrorLogger.LogEx(ex, "");
                    }
                });

                // Blocks until the task, message box included, has returned, keeping the form
                // frozen all that time.
                Task.WaitAll(t);

                kernel.Get<BusinessPartnersForm>().FillPLDataUDF(frm, isActivePLVAT(nipResult), this.IDCode.CardCode);
            }
            finally
            {
                frm.Freeze(false);
                // Unfreezing and releasing the COM form run even if the fill throws.
                Memory.ReleaseComObject(frm);
            }
        }
    }
}
