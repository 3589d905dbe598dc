/*
 * Reads printing settings from the company database and applies them to SAP Business One forms
 * through event handlers. RefreshPrintingConfiguration fills three lists, keyed by form type, from
 * the configuration query. The first list holds forms whose printing is handled, each with its
 * report type. The other two hold forms to print after add and after update. LoadFormEvent,
 * FormAddEvent, FormUpdateEvent and LayOutKeyEvent compare the event's form type with these lists
 * before acting. Each refresh appends to the lists and never clears them.
 */
using Premium.Utilities.SAP;
using Ninject;
using Premium.Connections;
using SAPbobsCOM;
using SAPbouiCOM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


namespace Premium.Services
{
    public class CrystalPrintingService
    {
        private IKernel kernel;
        /// <summary>
        /// Pairs of form type and report type. Only forms whose report type lookup returned a value
        /// are listed here.
        /// </summary>
        private List<Tuple<string, string>> FormsTohandlePrinting = new List<Tuple<string, string>>();
        private List<string> FormsToPrintOnUpdate = new List<string>();
        private List<string> FormsToPrintOnAdd = new List<string>();

        public CrystalPrintingService(IKernel kernel)
        {
            this.kernel = kernel;
        }


        public void RegisterCrystalPrintService(SAPbouiCOM.Application application)
        {
            var Company = kernel.Get<SAPConnection>().Company;
            RefreshPrintingConfiguration(Company);
        }

        private void RefreshPrintingConfiguration(SAPbobsCOM.Company comp)
        {
            Recordset Recordset = null;
            try
            {
                Recordset = comp.GetBusinessObject(BoObjectTypes.BoRecordset);
                var QueryText = Queries.MutualQueries.SelectPrintingConfiguration;

                Recordset.DoQuery(QueryText);
                // Walks the rows by count and moves forward at the end of each pass. An exception
                // in any row is logged and ends the loop, but rows already added stay in the
                // lists.
                for (int i = 0; i < Recordset.RecordCount; i++)
                {
                    var Code = (string)Recordset.Fields.Item("Code").Value;
                    var FormTypeEx = (string)Recordset.Fields.Item("U_FormType").Value;
                    var HandlePrinting = (string)Recordset.Fields.Item("U_PHandle").Value;
                    var PrintOnUpdate = (string)Recordset.Fields.Item("U_Update").Value;
                    var PrintOnAdd = (string)Recordset.Fields.Item("U_Add").Value;

                    // The flag comparisons ignore case, so "y" counts the same as "Y". Any other
                    // value leaves the form out of that list.
                    if (HandlePrinting.Equals("Y", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var reportType = this.GetReportType(FormTypeEx, comp);
                        if (!string.IsNullOrEmpty(reportType))
                        {
                            FormsTohandlePrinting.Add(new Tuple<string, string>(FormTypeEx, reportType));
                        }
                    }

                    if (PrintOnUpdate.Equals("Y", StringComparison.InvariantCultureIgnoreCase))
                    {
                        FormsToPrintOnUpdate.Add(FormTypeEx);
                    }

                    if (PrintOnAdd.Equals("Y", StringComparison.InvariantCultureIgnoreCase))
                    {
                        FormsToPrintOnAdd.Add(FormTypeEx);
                    }

                    Recordset.MoveNext();
                }

            }
            catch (Exception ex)
            {
                Utilities.ErrorLogger.LogEx(ex, msg: "Printing Configuration was not found");
            }
            finally
            {
                Memory.ReleaseComObject(Recordset);
            }
        }

        public string GetReportType(string FormType, SAPbobsCOM.Company comp)
        {
            Recordset Recordset = comp.GetBusinessObject(BoObjectTypes.BoRecordset);
            // Doubles single quotes so the form type fits inside a SQL string literal. For
            // example, "A'B" becomes "A''B". A null form type is treated as an empty one.
            var QueryText = string.Format(Queries.MutualQueries.SelectPrintingReportType, (FormType ?? string.Empty).Replace("'", "''"));

            try
            {
                Recordset.DoQuery(QueryText);
                // Only exactly one matching row gives a report type. Zero or several rows give an
                // empty string, and the caller then does not register the form.
                if (Recordset.RecordCount == 1)
                {
                    return (Recordset.Fields.Item(0).Value);
                }
                return string.Empty;
            }
            finally
            {
                Memory.ReleaseComObject(Recordset);
            }
        }


        internal void LoadFormEvent(ref SAPbouiCOM.Application application, string formTypeEx, string formUID)
        {
            var FormToPrint = FormsTohandlePrinting.FirstOrDefault(p => p.Item1 == formTypeEx);
            if (FormToPrint != null)
            {
                SAPbouiCOM.Forms oForms = null;
                SAPbouiCOM.Form oForm = null;
                try
                {
                    oForms = application.Forms;
                    oForm = oForms.Item(formUID);

                    // Assigns the configured report type to the newly loaded form.
                    oForm.ReportType = FormToPrint.Item2;

                }finally
                {
                    Memory.ReleaseComObject(oForm, oForms);
                }
            }
        }

        internal void FormAddEvent(string formTypeEx)
        {
            if (FormsToPrintOnAdd.Contains(formTypeEx))
            {
                var app = kernel.Get<SAPConnection>().application;
                // The menu items are activated from a task that first waits 200 ms, so they run
                // after this event handler has returned. Items 1289 and 520 are activated in that
                // order.
                Task t = new Task(() =>
                {
                    Thread.Sleep(200);
                    app.ActivateMenuItem("1289");
                    app.ActivateMenuItem("520");
                }); 
                t.Start();
            }
        }

        internal void FormUpdateEvent(string formTypeEx)
        {
            if (FormsToPrintOnUpdate.Contains(formTypeEx))
            {
                var app = kernel.Get<SAPConnection>().application;

                Task t = new Task(() =>
                {
                    Thread.Sleep(200);
                    
                    // Only menu item 520 is activated after an update, unlike the add case.
                    app.ActivateMenuItem("520");
                });
                t.Start();
            }
        }

        internal void LayOutKeyEvent(ref SAPbouiCOM.Application application, ref LayoutKeyInfo layoutKeyInfo)
        {
            // The layout key is set only during the before-action phase, and only for forms in the
            // handling list.
            if (layoutKeyInfo.BeforeAction)
            {
                SAPbouiCOM.Form form = null;
                SAPbouiCOM.Forms oForms = null;
                DataSource dataSource = null;
                DBDataSources dBDataSources = null;
                DBDataSource db = null; 
                try
                {
                    oForms = application.Forms;
                    form = oForms.Item(layoutKeyInfo.FormUID);

                    var FormToPrint = FormsTohandlePrinting.FirstOrDefault(o => o.Item1 == form.TypeEx);
                    if (FormToPrint != null)
                    {
                        dataSource = form.DataSources;
                        dBDataSources = dataSource.DBDataSources;
                        db = dBDataSources.Item(0);
                        string Key = string.Empty;
                        try
                        {
                            Key = db.GetValue("Code", 0).Trim();
                        }
                        catch
                        {

                        }
                        if (string.IsNullOrEmpty(Key))
                        {
                            Key = db.GetValue("DocEntry", 0).Trim();
                        }
                        // Written through the ref parameter, so the caller receives the trimmed
                        // key.
                        layoutKeyInfo.LayoutKey = Key;

                    }

                }
                finally
                {
                    Memory.ReleaseComObject(db, dBDataSources, dataSource, oForms, form);
                }
            }
        }

    }
}
