using System;
using System.Globalization;
using System.Linq;
using Ninject;
using Premium.Connections;
using Premium.Data;
using Premium.Data.IDProcessers;
using Premium.Handlers.IDProcessers;
using Premium.Handlers.IDProcessers.NipViesChecker;
using Premium.Models.SAP;
using Premium.Utilities;
using Premium.Utilities.SAP;
using SAPbouiCOM;
using SyroRix.Data.Enumerators;

namespace Premium.Forms.SAP
{
    /// <summary>
    /// The partner checks on the business partner form (134): GUS, VIES and VAT status buttons,
    /// each shown when its config flag is on, and the filling of the form from their answers.
    /// </summary>
    public class BusinessPartnersForm
    {
        public const string FormType = "134";
        public const string GusButton = "CT_GUS";
        public const string ViesButton = "CT_VIES";
        public const string VatButton = "CT_VAT";

        private const string CardCodeItem = "5";
        private const string CardNameItem = "7";
        private const string TaxIdItem = "41";

        IKernel kernel;

        public BusinessPartnersForm(IKernel kernel)
        {
            this.kernel = kernel;
        }

        private SAPbouiCOM.Application Application => kernel.Get<SAPConnection>().application;

        /// <summary>
        /// Item events of the application: after form 134 loads, adds the buttons; after one of
        /// them is pressed, runs its check. Other forms and events pass untouched.
        /// </summary>
        public void OnItemEvent(string formUID, ref ItemEvent pVal, out bool bubble)
        {
            bubble = true;
            if (pVal.FormTypeEx != FormType || pVal.BeforeAction)
                return;
            if (pVal.EventType == BoEventTypes.et_FORM_LOAD)
                AddButtons(formUID);
            else if (pVal.EventType == BoEventTypes.et_ITEM_PRESSED && (pVal.ItemUID == GusButton || pVal.ItemUID == ViesButton || pVal.ItemUID == VatButton))
                Check(formUID, pVal.ItemUID);
        }

        private void AddButtons(string formUID)
        {
            var conf = kernel.Get<Common>().PremiumConf;
            SAPbouiCOM.Form form = null;
            Items items = null;
            Item anchor = null;
            try
            {
                form = Application.Forms.Item(formUID);
                items = form.Items;
                anchor = items.Item(TaxIdItem);
                // The buttons stand in a row to the right of the tax id field.
                int left = anchor.Left + anchor.Width + 5;
                if (conf.EnNipGus || conf.EnRegonGus)
                    left = AddButton(items, anchor, GusButton, "GUS", left);
                if (conf.EnViesCheck)
                    left = AddButton(items, anchor, ViesButton, "VIES", left);
                if (conf.EnVatCheck)
                    AddButton(items, anchor, VatButton, "VAT", left);
            }
            finally
            {
                Memory.ReleaseComObject(anchor, items, form);
            }
        }

        private int AddButton(Items items, Item anchor, string uid, string caption, int left)
        {
            Item item = null;
            try
            {
                item = items.Add(uid, BoFormItemTypes.it_BUTTON);
                item.Left = left;
                item.Top = anchor.Top;
                item.Width = 45;
                item.Height = anchor.Height;
                ((Button)item.Specific).Caption = caption;
                return left + item.Width + 3;
            }
            finally
            {
                Memory.ReleaseComObject(item);
            }
        }

        /// <summary>
        /// Reads the card code and the tax id from the form and runs the processer of the pressed
        /// button; an id failing its check digits shows the processer's WrongID.
        /// </summary>
        private void Check(string formUID, string button)
        {
            var application = Application;
            try
            {
                var cardCode = Utils.GetTextFromForm(kernel, CardCodeItem, formUID);
                var code = Common.getIDCodeFromNIPEU(Utils.GetTextFromForm(kernel, TaxIdItem, formUID));
                if (code == null)
                {
                    application.StatusBar.SetText("CylaLia Premium: Nie podano NIP.", BoMessageTime.bmt_Short, BoStatusBarMessageType.smt_Error);
                    return;
                }
                code.CardCode = cardCode;

                IIDProcesser processer;
                if (button == GusButton)
                {
                    processer = code.CountryCode == "PL" ? (IIDProcesser)ProcesserFactory.GetPolishProcesser(code, GusIdType(code)) : ProcesserFactory.GetDefaultProcesser(code);
                }
                else
                {
                    // The VIES and VAT checks log the partner and the user through these fields.
                    ViesCheckerIDProcesser.CardCode = cardCode;
                    ViesCheckerIDProcesser.BaseCode = 0;
                    ViesCheckerIDProcesser.UserId = kernel.Get<Common>().GetUserID(ref application);
                    processer = button == ViesButton ? (IIDProcesser)ProcesserFactory.GetViesProcesser(code, IdType.NIP) : ProcesserFactory.GetNipProcesser(code, IdType.NIP);
                }

                if (!processer.IsValidID())
                {
                    application.StatusBar.SetText(processer.WrongID, BoMessageTime.bmt_Short, BoStatusBarMessageType.smt_Error);
                    return;
                }
                processer.ProcessBefore(kernel, FormTypeIndex(application, formUID), FormType, formUID);
            }
            catch (Exceptions.CTServiceUnavailable)
            {
                application.StatusBar.SetText("CylaLia Premium: Błąd pobierania danych z serwera GUS.", BoMessageTime.bmt_Medium, BoStatusBarMessageType.smt_Error);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogEx(ex, "BusinessPartnersForm");
                application.StatusBar.SetText("CylaLia Premium: Błąd sprawdzania kontrahenta.", BoMessageTime.bmt_Medium, BoStatusBarMessageType.smt_Error);
            }
        }

        /// <summary>
        /// REGON when only the REGON search is on, or when both are and the id is not of a NIP's
        /// 10 digits; NIP otherwise.
        /// </summary>
        private IdType GusIdType(IIDCode code)
        {
            var conf = kernel.Get<Common>().PremiumConf;
            return conf.EnRegonGus && (!conf.EnNipGus || code.ID.Length != 10) ? IdType.REGON : IdType.NIP;
        }

        /// <summary>
        /// The 0-based position of the form among the open forms of its type, as Forms.GetForm
        /// counts them; -1 when it is no longer open.
        /// </summary>
        public static int FormTypeIndex(SAPbouiCOM.Application application, string formUID)
        {
            int index = 0;
            foreach (SAPbouiCOM.Form form in application.Forms)
            {
                if (form.UniqueID == formUID)
                    return index;
                if (form.TypeEx == FormType)
                    index++;
            }
            return -1;
        }

        /// <summary>
        /// Fills name, tax id (with "PL" when EnNipGusPrefix is on), address, phone, e-mail, website
        /// and fax from GUS; a natural person also becomes the contact person. Empty values leave
        /// the form's value as it is.
        /// </summary>
        public void FillGUSData(SAPbouiCOM.Form form, IGusCompany data)
        {
            SetItem(form, CardNameItem, string.IsNullOrEmpty(data.Name) ? $"{data.FirstName} {data.Surname}".Trim() : data.Name);
            if (!string.IsNullOrEmpty(data.NIP))
                SetItem(form, TaxIdItem, (kernel.Get<Common>().PremiumConf.EnNipGusPrefix ? "PL" : "") + data.NIP);

            SetFields(form, ("Address", GusAddress.Street(data)), ("ZipCode", data.PostalCode), ("City", GusAddress.City(data)),
                ("County", data.County), ("Phone1", data.Phone), ("E_Mail", data.Email), ("IntrntSite", data.Website), ("Fax", data.Fax),
                ("CntctPrsn", data.FillCP ? new SAPContactPerson().GetContactPerson(data).Id : null));
            ToUpdateMode(form);
            Application.StatusBar.SetText("CylaLia Premium: Pobrano dane z GUS.", BoMessageTime.bmt_Short, BoStatusBarMessageType.smt_Success);
        }

        /// <summary>
        /// Fills name and address from a valid VIES answer: the first address line is the street, a
        /// last line "postal code city" gives both. Without an answer nothing changes.
        /// </summary>
        public void FillVIESData(SAPbouiCOM.Form frm, VIESCheckVatService.VIESVatModel viesModel)
        {
            if (viesModel == null)
                return;
            if (!viesModel.Valid)
            {
                Application.StatusBar.SetText("CylaLia Premium: Numer VAT nie jest aktywny w VIES.", BoMessageTime.bmt_Medium, BoStatusBarMessageType.smt_Warning);
                return;
            }
            if (!string.IsNullOrEmpty(viesModel.Name))
                SetItem(frm, CardNameItem, viesModel.Name.Trim());

            var lines = (viesModel.Address ?? "").Split('\n').Select(l => l.Trim()).Where(l => l != "").ToArray();
            string zip = null, city = null;
            if (lines.Length > 1)
            {
                var last = lines[lines.Length - 1];
                int space = last.IndexOf(' ');
                bool hasZip = space > 0 && last.Substring(0, space).Any(char.IsDigit);
                zip = hasZip ? last.Substring(0, space) : null;
                city = hasZip ? last.Substring(space + 1).Trim() : last;
            }
            SetFields(frm, ("Address", lines.FirstOrDefault()), ("ZipCode", zip), ("City", city));
            Application.StatusBar.SetText("CylaLia Premium: Pobrano dane z VIES.", BoMessageTime.bmt_Short, BoStatusBarMessageType.smt_Success);
        }

        /// <summary>
        /// Writes the VIES result to the partner: U_VatEUStat "Y" or "N" and U_VatEUStatU the date.
        /// </summary>
        public void FillEUDataUDF(SAPbouiCOM.Form frm, bool active, string cardCode)
        {
            FillStatus(frm, SAPConnection.Query.UpdateEU_NIP_Status, "U_VatEUStat", active, cardCode);
        }

        /// <summary>
        /// Writes the VAT payer status to the partner: U_VatPLStat "Y" or "N" and U_VatPLStatU the date.
        /// </summary>
        public void FillPLDataUDF(SAPbouiCOM.Form frm, bool active, string cardCode)
        {
            FillStatus(frm, SAPConnection.Query.UpdatePL_NIP_Status, "U_VatPLStat", active, cardCode);
        }

        /// <summary>
        /// Updates the saved partner through the given query and the form's OCRD data source, so a
        /// later save of the form keeps the status and a new partner gets it when added.
        /// </summary>
        private void FillStatus(SAPbouiCOM.Form frm, string query, string field, bool active, string cardCode)
        {
            var status = active ? "Y" : "N";
            var date = kernel.Get<Common>().GetCurrentDBDate().ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            SAPbobsCOM.Recordset rs = null;
            try
            {
                if (!string.IsNullOrEmpty(cardCode))
                {
                    rs = kernel.Get<SAPConnection>().Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
                    rs.DoQuery(string.Format(query, status, date, cardCode.Replace("'", "''")));
                }
                SetFields(frm, (field, status), (field + "U", date));
            }
            finally
            {
                Memory.ReleaseComObject(rs);
            }
        }

        private void SetItem(SAPbouiCOM.Form form, string uid, string value)
        {
            Items items = null;
            Item item = null;
            try
            {
                items = form.Items;
                item = items.Item(uid);
                ((EditText)item.Specific).Value = value;
            }
            finally
            {
                Memory.ReleaseComObject(item, items);
            }
        }

        /// <summary>
        /// Sets OCRD columns of the form's data source; null or empty values are skipped.
        /// </summary>
        private void SetFields(SAPbouiCOM.Form form, params (string column, string value)[] fields)
        {
            DBDataSources sources = null;
            DBDataSource ocrd = null;
            try
            {
                sources = form.DataSources.DBDataSources;
                ocrd = sources.Item("OCRD");
                foreach (var (column, value) in fields.Where(f => !string.IsNullOrEmpty(f.value)))
                    ocrd.SetValue(column, 0, value);
            }
            finally
            {
                Memory.ReleaseComObject(ocrd, sources);
            }
        }

        private static void ToUpdateMode(SAPbouiCOM.Form form)
        {
            if (form.Mode == BoFormMode.fm_OK_MODE)
                form.Mode = BoFormMode.fm_UPDATE_MODE;
        }
    }
}
