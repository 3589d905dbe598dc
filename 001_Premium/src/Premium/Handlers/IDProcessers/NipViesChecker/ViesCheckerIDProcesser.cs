/*
 * Runs an on-demand EU VAT (VIES) check for one ID against a form found by type and count. Process
 * retries the VIES lookup on a background task, shows the outcome and turns failures into a
 * localized status-bar message. It then passes the active flag to FillEUDataUDF and, when any
 * model came back, stores a record with Common.InsertVLLog. The static CardCode, BaseCode and
 * UserId fields are shared by every instance and also read by NipCheckerIDProcesser, so they must
 * be set before a check for the log to carry them.
 */
using Ninject;
using SyroRix.Data.Enumerators;
using SAPbouiCOM;
using System;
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
using Premium.Data.Structs;

namespace Premium.Handlers.IDProcessers.NipViesChecker
{
    public abstract class ViesCheckerIDProcesser : IIDProcesser
    {
        public IdType IdType { get; private set; }
        public IIDCode IDCode { get; private set; }
        /// <summary>
        /// Static, so the last assigned value applies to every processor. It feeds the log record's
        /// RequestedCardCode, while the form fill uses IDCode.CardCode instead.
        /// </summary>
        public static string CardCode;
        public static int BaseCode;
        public static int UserId;

        public abstract bool IsValidID();

        public ViesCheckerIDProcesser(IIDCode code, IdType idtype)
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

        internal void Process(IKernel kernel, string formType, int formCount)
        {
            SAPbouiCOM.Form frm = kernel.Get<SAPConnection>().application.Forms.GetForm(formType, formCount);
            frm.Freeze(true);
            bool activeEU = false;
            VIESCheckVatService.VIESVatModel viesServiceModel = null;
            string msgKomunikat = string.Empty;
            try
            {
                var t = Task.Run(() =>
                {
                    try
                    {
                        var cnt = 0;
                        var isToBreak = false;
                        // Up to five attempts. Each one without a model or VAT number sleeps 2000
                        // ms, the fifth included, so a fully empty run waits about 10 s plus call
                        // time before giving up. An exception from GetVIESVatModel leaves the loop
                        // at once without retry.
                        do
                        {
                            viesServiceModel = kernel.Get<VIESService>().GetVIESVatModel(this.IDCode.CountryCode, Validators.TrimNipOrRegon(this.IDCode.ID), 6);
                            if (viesServiceModel == null || string.IsNullOrEmpty(viesServiceModel.VatNumber))
                            {
                                System.Threading.Thread.Sleep(2000);
                            }
                            cnt++;
                            isToBreak = (viesServiceModel != null && !string.IsNullOrEmpty(viesServiceModel.VatNumber)) || cnt >= 5;
                        } while (!isToBreak);

                        // Five empty answers end in an exception with the text "MS_UNAVAILABLE",
                        // which the catch below maps to the member-state message like any service
                        // code.
                        if (viesServiceModel == null || string.IsNullOrEmpty(viesServiceModel.VatNumber))
                        {
                            throw new Exception("MS_UNAVAILABLE");
                        }
                        var active = viesServiceModel.Valid ? "posiada aktywny numer" : "nie posiada aktywnego numeru";
                        // The message shows FullID, i.e. the country code plus the untrimmed ID,
                        // while the request used the trimmed ID.
                        msgKomunikat = $"Kontrahent posiadający NIP {IDCode.FullID} {active} VAT(VIES)";
                        activeEU = viesServiceModel.Valid;

                        kernel.Get<SAPConnection>().application.MessageBox(msgKomunikat, 1, "Ok", "", "");
                    }
                    catch (Exception ex)
                    {
                        var sapMessage = "Contoso Premium: Błąd pobierania danych(NIP).";
                        // Known code texts are translated according to the UI language; any other
                        // message keeps the generic Polish text set above, even in an English UI.
                        if (kernel.Get<SAPConnection>().application.Language == BoLanguages.ln_Polish)
                            switch (ex.Message)
                            {
                                case "INVALID_INPUT": sapMessage = "Podany kod kraju jest nieprawidłowy lub numer VAT jest pusty"; break;
                                case "SERVICE_UNAVAILABLE": sapMessage = "Usługa SOAP jest niedostępna, spróbuj ponownie później"; break;
                                case "MS_UNAVAILABLE": sapMessage = "Usługa państwa członkowskiego jest niedostępna, spróbuj ponownie później lub w innym państwie członkowskim"; break;
                                case "TIMEOUT": sapMessage = "Minął czas na odpowiedź, spróbuj ponownie później lub w innym państwie członkowskim"; break;
                                case "SERVER_BUSY": sapMessage = "Usługa nie może przetworzyć Twojego żądania. Spróbuj ponownie później"; break;
                            }
                        else
                        {
                            switch (ex.Message)
                            {
                                case "INVALID_INPUT": sapMessage = "The provided CountryCode is invalid or the VAT number is empty"; break;
                                case "SERVICE_UNAVAILABLE": sapMessage = "The SOAP service is unavailable, try again later"; break;
                                case "MS_UNAVAILABLE": sapMessage = "The Member State service is unavailable, try again later or with another Member State"; break;
                                case "TIMEOUT": sapMessage = "The Member State service could not be reached in time, try again later or with another Member State"; break;
                                case "SERVER_BUSY": sapMessage = "The service cannot process your request. Try again later."; break;
                            }
                        }
                        kernel.Get<SAPConnection>().application.StatusBar.SetText(sapMessage, SAPbouiCOM.BoMessageTime.bmt_Medium, SAPbouiCOM.BoStatusBarMessageType.smt_Error);
                        ErrorLogger.LogEx(ex, "");
                    }
                });

                Task.WaitAll(t);

                // Runs after every outcome; after a failure activeEU is still false, and that is
                // what FillEUDataUDF receives.
                kernel.Get<BusinessPartnersForm>().FillEUDataUDF(frm, activeEU, this.IDCode.CardCode);

                // A model is logged whenever one was received, including one with an empty VAT
                // number after five attempts; the response text is then empty and Result is "N".
                if (viesServiceModel != null)
                {
                    ViesInput vi = new ViesInput
                    {
                        CheckType = "V",
                        Ref = "On Demand",
                        RequestedCardCode = CardCode,
                        ObjectType = Utils.GetObjectTypeByFormType(frm.TypeEx.ToString()),
                        RequestedTax = $"{this.IDCode.CountryCode}{Validators.TrimNipOrRegon(this.IDCode.ID)}",
                        RequestResponse = msgKomunikat,
                        BaseEntry = BaseCode,
                        Result = activeEU ? "Y" : "N",
                        UserSign = UserId,
                        RequestIdentifier = viesServiceModel.RequestIdentifier
                    };

                    kernel.Get<Common>().InsertVLLog(vi);
                }
            }
            finally
            {
                frm.Freeze(false);
                Memory.ReleaseComObject(frm);
            }
        }
    }
}
