/*
 * Runs an on-demand Polish VAT status check for one ID against a form found by type and count.
 * Process queries WeryfikacjaVATClient on a background task and shows the answer. It passes a
 * yes/no flag to FillPLDataUDF and then records the check with Common.InsertWLLog. The log entry
 * takes user and card code from the static fields of ViesCheckerIDProcesser, so those must be set
 * beforehand for the entry to carry them.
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
    public abstract class NipCheckerIDProcesser : IIDProcesser
    {
        public IdType IdType { get; private set; }
        public IIDCode IDCode { get; private set; }
        public abstract bool IsValidID();
        public NipCheckerIDProcesser(IIDCode code, IdType idtype)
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
        /// Case-sensitive substring test on the returned message; an empty message, as left by a
        /// failed query, gives false.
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
                kernel.Get<SAPConnection>().application.StatusBar.SetText($"Sprawdzenie statusu podmiotu w VAT {this.IDCode.ID}.", SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Success);
                string nipResult = string.Empty;

                var t = Task.Run(() =>
                {
                    try
                    {
                        using (WeryfikacjaVATClient ws = new WeryfikacjaVATClient())
                        {
                            // The request sends the trimmed ID, but the display text puts the raw
                            // ID back: each "NIP" in the reply becomes "NIP(" + ID + ")", e.g.
                            // "NIP(1234563218)".
                            nipResult = ws.SprawdzNIP(Validators.TrimNipOrRegon(this.IDCode.ID)).Komunikat.Replace("NIP", $"NIP({this.IDCode.ID})");
                        }

                        kernel.Get<SAPConnection>().application.StatusBar.SetText(nipResult, SAPbouiCOM.BoMessageTime.bmt_Medium, SAPbouiCOM.BoStatusBarMessageType.smt_Success);
                        kernel.Get<SAPConnection>().application.MessageBox(nipResult, 1, "Ok", "", "");
                    }
                    catch (Exception ex)
                    {
                        // On failure nipResult stays empty, so the flag below is false and the log
                        // records an empty response.
                        kernel.Get<SAPConnection>().application.StatusBar.SetText($"Contoso Premium: Błąd pobierania danych (NIP).", SAPbouiCOM.BoMessageTime.bmt_Medium, SAPbouiCOM.BoStatusBarMessageType.smt_Error);
                        ErrorLogger.LogEx(ex, "");
                    }
                });

                // The calling thread blocks until the task, including its message box call,
                // returns, and the form stays frozen meanwhile.
                Task.WaitAll(t);
                var isSPVat = isActivePLVAT(nipResult);
                kernel.Get<BusinessPartnersForm>().FillPLDataUDF(frm, isSPVat, this.IDCode.CardCode);

                //logowanie
                var date = kernel.Get<Common>().GetCurrentDBDate();
                var CHVat = isSPVat ? "Y" : "N";

                // The log runs after a failed query too, then with an empty response and "N". Its
                // date comes from the database, while both time arguments use the local clock. An
                // exception here propagates after the finally block.
                kernel.Get<Common>().InsertWLLog(ViesCheckerIDProcesser.UserId, date, DateTime.Now, DateTime.Now, ViesCheckerIDProcesser.CardCode, "", $"{this.IDCode.CountryCode}{Validators.TrimNipOrRegon(this.IDCode.ID)}",
                                               nipResult, string.Empty, Utils.GetObjectTypeByFormType(frm.TypeEx.ToString()), 0, "", 0, 0, "On demand", "", CHVat, Common.AddonVersion);
            }
            finally
            {
                frm.Freeze(false);
                // Unfreezing and releasing the COM form happen even if the fill or log step
                // throws.
                Memory.ReleaseComObject(frm);
            }
        }
    }
}
