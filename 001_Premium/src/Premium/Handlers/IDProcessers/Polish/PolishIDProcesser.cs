/*
 * Looks up GUS data for a Polish ID and fills an open SAP Business One form with it. ProcessBefore
 * exits if a captcha form is already open. If the GUS service requires a captcha that the fixed
 * answer does not satisfy, it opens a captcha form; otherwise it calls Process at once.
 * ProcessAfter resumes once the captcha form has been validated. Process freezes the target form,
 * fetches the report, passes it to BusinessPartnersForm.FillGUSData and turns each known failure
 * into a status-bar message. Subclasses supply only IsValidID and the WrongID text.
 */
using System;
using Ninject;
using Premium.Connections;
using Premium.Data;
using Premium.Data.IDProcessers;
using Premium.Exceptions;
using Premium.Forms.Custom.CaptchaForm;
using Premium.Forms.SAP;
using Premium.Services;
using Premium.Utilities;
using Premium.Utilities.SAP;
using SyroRix.Data.Enumerators;
using SAPbouiCOM;


namespace Premium.Handlers.IDProcessers.Polish
{
    public abstract class PolishIDProcesser : IIDProcesser
    {
        public PolishIDProcesser(IIDCode code, IdType idtype)
        {
            IdType = idtype;
            IDCode = code;
        }

        public IdType IdType { get; private set; }
        public IIDCode IDCode { get; private set; }
        public abstract string WrongID { get; set; }
        public void ProcessBefore(IKernel kernel, int formCount, string formType, string formUid)
        {

            if (kernel.Get<CaptchaForm>().AlreadyOpen())
            {
                return;
            }

            if (kernel.Get<GUSService>().IsCaptchaRequired() && !kernel.Get<GUSService>().ConfirmCaptcha("aaaaa"))
            {
                // The captcha form receives the id, type, form count and form UID, so the same
                // lookup can resume after the captcha is validated.
                kernel.Get<CaptchaForm>().CreateForm(IDCode.ID, IdType, formCount, formUid);
                return;
            }
            Process(kernel, formType, formCount);
        }
        public void ProcessAfter(IKernel kernel)
        {
            // A negative count means no form is to be filled and nothing is fetched; a
            // non-negative count identifies the form of type 134 to fill.
            var newFormCount = kernel.Get<CaptchaForm>().ValidateCaptcha();
            if (newFormCount >= 0)
            {
                Process(kernel, "134", newFormCount);
            }
        }
        internal void Process(IKernel kernel, string formType, int formCount)
        {
            var form = kernel.Get<SAPConnection>().application.Forms.GetForm(formType, formCount);

            // Freezing stops the form from redrawing while fields are filled. The finally block
            // unfreezes the form and releases the COM reference even if filling throws.
            form.Freeze(true);
            try
            {
                try
                {
                    var data = kernel.Get<GUSService>().GetReport(IDCode.ID, IdType);

                    kernel.Get<BusinessPartnersForm>().FillGUSData(form, data);
                }
                catch (NoCompanyFound)
                {
                    // A missing company is shown as a warning, while the authorization and service
                    // failures below are shown as errors.
                    kernel.Get<SAPConnection>().application.StatusBar.SetText("CylaLia Premium: Brak danych w bazie GUS.", BoMessageTime.bmt_Medium, BoStatusBarMessageType.smt_Warning);
                }
                catch (NIPNotAllowed)
                {
                    kernel.Get<SAPConnection>().application.StatusBar.SetText("CylaLia Premium: Brak autoryzacji do serwera Premium.", BoMessageTime.bmt_Medium, BoStatusBarMessageType.smt_Error);
                }
                catch (CTServiceUnavailable)
                {
                    kernel.Get<SAPConnection>().application.StatusBar.SetText("CylaLia Premium: Błąd pobierania danych z serwera GUS.", BoMessageTime.bmt_Medium, BoStatusBarMessageType.smt_Error);
                }
                catch (Exception ex)
                {
                    // Only exceptions not matched by the catches above reach this block, and only
                    // these are written to the error log.
                    kernel.Get<SAPConnection>().application.StatusBar.SetText("CylaLia Premium: Błąd pobierania danych (GUS).", BoMessageTime.bmt_Medium, BoStatusBarMessageType.smt_Error);
                    ErrorLogger.LogEx(ex, "");
                }
            }
            finally
            {
                form.Freeze(false);
                Memory.ReleaseComObject(form);
            }
        }
        public abstract bool IsValidID();
    }
}
