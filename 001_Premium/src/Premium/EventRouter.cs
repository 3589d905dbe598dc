using System;
using System.IO;
using System.Linq;
using System.Xml;
using Ninject;
using Premium.Connections;
using Premium.Data.Structs;
using Premium.Forms.Custom.License;
using Premium.Services;
using Premium.UI.Menus;
using Premium.Utilities;
using Premium.Utilities.SAP;
using SAPbouiCOM;

namespace Premium
{
    /// <summary>
    /// Hands the client's events to the add-on's screens and services, each only when its switch in
    /// the configuration is on.
    /// </summary>
    public class EventRouter
    {
        public const string TestButton = "btnTest";
        public const string SaveButton = "btnSave";
        public const string LoadButton = "btnLoad";

        IKernel kernel;
        PremiumConf conf;

        public EventRouter(IKernel kernel, PremiumConf conf)
        {
            this.kernel = kernel;
            this.conf = conf;
        }

        public void Register(Application application)
        {
            if (conf.EnUDOLine)
                kernel.Get<UDOLineService>().RegisterUDOLineService(application);
            if (conf.EnCrystalPrint)
                kernel.Get<CrystalPrintingService>().RegisterCrystalPrintService(application);

            application.AppEvent += OnAppEvent;
            application.MenuEvent += OnMenuEvent;
            application.ItemEvent += OnItemEvent;
            application.FormDataEvent += OnFormDataEvent;
            application.RightClickEvent += OnRightClickEvent;
            application.LayoutKeyEvent += OnLayoutKeyEvent;
        }

        Application App => kernel.Get<SAPConnection>().application;

        void Report(Exception ex)
        {
            ErrorLogger.LogEx(ex);
            App.StatusBar.SetText(ex.Message, BoMessageTime.bmt_Short, BoStatusBarMessageType.smt_Error);
        }

        void OnAppEvent(BoAppEventTypes eventType)
        {
            if (eventType == BoAppEventTypes.aet_ShutDown || eventType == BoAppEventTypes.aet_ServerTerminition)
                System.Windows.Forms.Application.Exit();
        }

        void OnMenuEvent(ref MenuEvent pVal, out bool bubbleEvent)
        {
            bubbleEvent = true;
            try
            {
                if (pVal.BeforeAction)
                {
                    if (MenuBuilder.MenuLicRequired.Contains(pVal.MenuUID) && !kernel.Get<LicenseClient>().CanUseAppProp)
                    {
                        App.StatusBar.SetText("Brak ważnej licencji Premium.", BoMessageTime.bmt_Medium, BoStatusBarMessageType.smt_Error);
                        bubbleEvent = false;
                    }
                    return;
                }
                if (pVal.MenuUID == MenuBuilder.LicMenuID)
                    kernel.Get<LicenseForm>().LoadForm(Path.Combine(Environment.CurrentDirectory, "UI", "Forms", "Custom", "License", "PremiumLicence.xml"));
                else if (pVal.MenuUID == MenuBuilder.DocSeriesID)
                    Forms.Custom.NumberingSeries.NumberingSeriesForm.Open(kernel);
                else if (pVal.MenuUID == MenuBuilder.TaxActiveID)
                    VatStatusCheckForm.Open(kernel);
                else if (conf.EnUDOLine && pVal.MenuUID.StartsWith("CT_UDOS|"))
                    kernel.Get<UDOLineService>().MenuClickEvent(ref pVal, App);
            }
            catch (Exception ex)
            {
                Report(ex);
            }
        }

        void OnItemEvent(string formUID, ref ItemEvent pVal, out bool bubbleEvent)
        {
            bubbleEvent = true;
            try
            {
                if (pVal.FormTypeEx == LicenseForm.FormType)
                    LicenseFormEvent(formUID, ref pVal);
                kernel.Get<Forms.SAP.BusinessPartnersForm>().OnItemEvent(formUID, ref pVal, out bubbleEvent);
                kernel.Get<Forms.Custom.CaptchaForm.CaptchaForm>().OnItemEvent(formUID, ref pVal, out bool captchaBubble);
                bubbleEvent &= captchaBubble;

                if (conf.EnUDOLine && !pVal.BeforeAction && (pVal.EventType == BoEventTypes.et_VALIDATE || pVal.EventType == BoEventTypes.et_CHOOSE_FROM_LIST))
                {
                    string formType = pVal.FormTypeEx, item = pVal.ItemUID, column = pVal.ColUID;
                    if (kernel.Get<UDOLineService>().ColumnRefs.Any(c => c.Form == formType && c.Item == item && c.Column == column))
                        kernel.Get<UDOLineService>().OnValidateEvent(ref pVal, App);
                }

                if (conf.EnCrystalPrint && !pVal.BeforeAction && pVal.EventType == BoEventTypes.et_FORM_LOAD)
                {
                    var application = App;
                    kernel.Get<CrystalPrintingService>().LoadFormEvent(ref application, pVal.FormTypeEx, formUID);
                }
            }
            catch (Exception ex)
            {
                Report(ex);
            }
        }

        void LicenseFormEvent(string formUID, ref ItemEvent pVal)
        {
            var form = kernel.Get<LicenseForm>();
            if (pVal.EventType == BoEventTypes.et_FORM_RESIZE)
                form.OnFormResizeAfter(formUID, ref pVal);
            else if (pVal.EventType == BoEventTypes.et_ITEM_PRESSED && !pVal.BeforeAction)
            {
                switch (pVal.ItemUID)
                {
                    case TestButton: form.TestConnection(); break;
                    case SaveButton: form.ChangeConfig(); break;
                    case LoadButton: form.ChangeLicense(); break;
                }
            }
        }

        void OnFormDataEvent(ref BusinessObjectInfo info, out bool bubbleEvent)
        {
            bubbleEvent = true;
            if (info.BeforeAction || !info.ActionSuccess)
                return;
            try
            {
                if (info.EventType == BoEventTypes.et_FORM_DATA_ADD)
                {
                    if (info.FormTypeEx == "140" && conf.EnAutomaticCheckVIESOnWz)
                        kernel.Get<Common>().InsertVLLog(WhiteListUtility.GetViesInput(kernel, info.FormUID));
                    if (info.FormTypeEx == "141" && conf.EnWhiteList)
                        CheckPurchaseInvoice(info);
                    if (conf.EnCrystalPrint)
                        kernel.Get<CrystalPrintingService>().FormAddEvent(info.FormTypeEx);
                }
                else if (info.EventType == BoEventTypes.et_FORM_DATA_UPDATE && conf.EnCrystalPrint)
                    kernel.Get<CrystalPrintingService>().FormUpdateEvent(info.FormTypeEx);
            }
            catch (Exception ex)
            {
                Report(ex);
            }
        }

        /// <summary>
        /// A purchase invoice whose total reaches CT_WL_Amount is checked against the white list;
        /// the check is logged and its result written onto the invoice.
        /// </summary>
        void CheckPurchaseInvoice(BusinessObjectInfo info)
        {
            Form form = null;
            DBDataSource header = null;
            double total;
            try
            {
                form = App.Forms.Item(info.FormUID);
                header = form.DataSources.DBDataSources.Item("OPCH");
                total = double.Parse(header.GetValue("DocTotal", 0).Trim(), System.Globalization.CultureInfo.InvariantCulture);
            }
            finally
            {
                Memory.ReleaseComObject(header, form);
            }
            if (total < conf.CT_WL_Amount)
                return;

            var key = new XmlDocument();
            key.LoadXml(info.ObjectKey);
            string docEntry = key.SelectSingleNode("//DocEntry").InnerText;

            var check = WhiteListUtility.GetWLInput(kernel, info.FormUID, true, "Purchase Invoice");
            var common = kernel.Get<Common>();
            int logEntry = common.InsertWLLog(check.UserSign, check.CreateDate, check.CreateDate, check.RequestDate, check.RequestedBP,
                check.RequestedAccount, check.RequestedNIP, check.RequestResponse, check.RequestToken, check.ObjectType,
                check.BaseEntry, check.BaseCode, check.BaseLine, check.TransId, check.Refe, check.AccountStatus, check.VatNipStatus, check.AddonVersion);
            common.readValueFromRecord(string.Format(SAPConnection.Query.UpdateTableWhiteListResult, "OPCH",
                DateTime.Now.ToString("yyyy-MM-dd"), logEntry, (check.VatNipStatus ?? "").Replace("'", "''"), docEntry), false);
        }

        void OnRightClickEvent(ref ContextMenuInfo eventInfo, out bool bubbleEvent)
        {
            bubbleEvent = true;
            if (!conf.EnUDOLine)
                return;
            Form form = null;
            try
            {
                form = App.Forms.Item(eventInfo.FormUID);
                string formType = form.TypeEx, item = eventInfo.ItemUID;
                if (kernel.Get<UDOLineService>().ColumnRefs.Any(c => c.Form == formType && c.Item == item))
                    kernel.Get<UDOLineService>().RightClickEvent(ref eventInfo, App);
            }
            catch (Exception ex)
            {
                Report(ex);
            }
            finally
            {
                Memory.ReleaseComObject(form);
            }
        }

        void OnLayoutKeyEvent(ref LayoutKeyInfo eventInfo, out bool bubbleEvent)
        {
            bubbleEvent = true;
            if (!conf.EnCrystalPrint)
                return;
            try
            {
                var application = App;
                kernel.Get<CrystalPrintingService>().LayOutKeyEvent(ref application, ref eventInfo);
            }
            catch (Exception ex)
            {
                Report(ex);
            }
        }
    }
}
