using System;
using System.IO;
using Ninject;
using Premium.Data;
using Premium.Exceptions;
using Premium.Forms.SAP;
using Premium.Handlers.IDProcessers;
using Premium.Services;
using Premium.Utilities;
using Premium.Utilities.SAP;
using SAPbouiCOM;
using SyroRix.Data.Enumerators;

namespace Premium.Forms.Custom.CaptchaForm
{
    /// <summary>
    /// Asks the user for the text of the GUS captcha. OK confirms it and resumes the GUS lookup of
    /// the partner form that asked, through the processer's ProcessAfter.
    /// </summary>
    public class CaptchaForm : AbstractFormInitializer
    {
        internal class Controls
        {
            public const string imgCaptcha = "imgCaptcha";
            public const string txtCaptcha = "txtCaptcha";
            public const string btnOK = "btnOK";
            public const string btnCancel = "btnCancel";
        }

        public const string FormType = "CT_CAPTCHA";
        public override string FormName { get { return FormType; } }

        private string id;
        private IdType idType;
        private string partnerFormUid;

        public CaptchaForm(IKernel kernel) : base(kernel)
        {
        }

        public bool AlreadyOpen()
        {
            var form = FindForm();
            Memory.ReleaseComObject(form);
            return form != null;
        }

        /// <summary>
        /// Opens the form for a lookup of id on the partner form formUid. formCount is not kept: the
        /// position of that form is taken again when the captcha is confirmed.
        /// </summary>
        public void CreateForm(string id, IdType idType, int formCount, string formUid)
        {
            this.id = id;
            this.idType = idType;
            this.partnerFormUid = formUid;
            LoadForm(Path.Combine(Environment.CurrentDirectory, "UI", "Forms", "Custom", "Captcha", "CaptchaForm.xml"));
        }

        public override void InitializeForm(SAPbouiCOM.Form form)
        {
            try
            {
                form.Freeze(true);
                ShowCaptcha(form);
            }
            finally
            {
                form.Freeze(false);
            }
        }

        /// <summary>
        /// Confirms the typed text with GUS. Right: closes the form and returns the position of the
        /// partner form among the open forms 134 (-1 when it was closed). Wrong: says so, shows a
        /// new picture and returns -1.
        /// </summary>
        public int ValidateCaptcha()
        {
            var form = FindForm();
            if (form == null)
                return -1;
            Items items = null;
            Item item = null;
            try
            {
                items = form.Items;
                item = items.Item(Controls.txtCaptcha);
                string text = ((EditText)item.Specific).Value;
                if (!kernel.Get<GUSService>().ConfirmCaptcha(text.Trim()))
                {
                    application.StatusBar.SetText("CylaLia Premium: Błędny kod z obrazka.", BoMessageTime.bmt_Medium, BoStatusBarMessageType.smt_Error);
                    ShowCaptcha(form);
                    return -1;
                }
                form.Close();
                return BusinessPartnersForm.FormTypeIndex(application, partnerFormUid);
            }
            finally
            {
                Memory.ReleaseComObject(item, items, form);
            }
        }

        /// <summary>
        /// Item events of the application: OK resumes the lookup, Cancel closes the form.
        /// </summary>
        public void OnItemEvent(string formUID, ref ItemEvent pVal, out bool bubble)
        {
            bubble = true;
            if (pVal.FormTypeEx != FormType || pVal.BeforeAction || pVal.EventType != BoEventTypes.et_ITEM_PRESSED)
                return;
            SAPbouiCOM.Form form = null;
            try
            {
                if (pVal.ItemUID == Controls.btnOK)
                    ProcesserFactory.GetPolishProcesser(new IDCode { CountryCode = "PL", ID = id }, idType).ProcessAfter(kernel);
                else if (pVal.ItemUID == Controls.btnCancel)
                {
                    form = application.Forms.Item(formUID);
                    form.Close();
                }
            }
            catch (CTServiceUnavailable)
            {
                application.StatusBar.SetText("CylaLia Premium: Błąd pobierania danych z serwera GUS.", BoMessageTime.bmt_Medium, BoStatusBarMessageType.smt_Error);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogEx(ex, "CaptchaForm");
                application.StatusBar.SetText("CylaLia Premium: Błąd pobierania danych (GUS).", BoMessageTime.bmt_Medium, BoStatusBarMessageType.smt_Error);
            }
            finally
            {
                Memory.ReleaseComObject(form);
            }
        }

        /// <summary>
        /// Saves the service's picture (base64) to a temporary PNG, shows it and clears the text.
        /// </summary>
        private void ShowCaptcha(SAPbouiCOM.Form form)
        {
            var path = Path.Combine(Path.GetTempPath(), "PremiumCaptcha.png");
            File.WriteAllBytes(path, Convert.FromBase64String(kernel.Get<GUSService>().GetCaptchaImageString()));
            Items items = null;
            Item image = null, text = null;
            try
            {
                items = form.Items;
                image = items.Item(Controls.imgCaptcha);
                (image.Specific as SAPbouiCOM.PictureBox).Picture = path;
                text = items.Item(Controls.txtCaptcha);
                ((EditText)text.Specific).Value = "";
            }
            finally
            {
                Memory.ReleaseComObject(text, image, items);
            }
        }

        private SAPbouiCOM.Form FindForm()
        {
            foreach (SAPbouiCOM.Form form in application.Forms)
            {
                if (form.TypeEx == FormType)
                    return form;
            }
            return null;
        }
    }
}
