/*
 * Holds the SAP Business One UI application and DI company handles for the add-on, and loads the
 * updater form from its XML definition. The public constructor copies both handles from
 * ConnectionHolder and shows the company name on the status bar. LoadFromXML then works through
 * the stored application. The two private methods build the same handles another way, and
 * SetApplication has to run before ConnectToCompany because ConnectToCompany reads the company
 * through the application that SetApplication sets.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using CylaLia.Core.Connection;

namespace UserFieldsUpdater
{
    public class B1Connect
    {
        private SAPbouiCOM.Application oApplication;
        private SAPbobsCOM.Company oCompany;

        public SAPbouiCOM.Application Application
        {
            get { return oApplication; }
        }

        public SAPbobsCOM.Company Company
        {
            get { return oCompany; }
        }

        /// <summary>
        /// Takes both handles from the CylaLia connection holder, so the holder must already be
        /// connected before this runs.
        /// </summary>
        public B1Connect()
        {
            try
            {
                oApplication = ConnectionHolder.Application;
                oCompany = ConnectionHolder.Company;                
                // The message is built only after both handles are stored. If a handle from the
                // holder is null, the member access here throws, and the catch passes the
                // exception on to the caller.
                oApplication.StatusBar.SetText(string.Format("Add on połączony z {0}.", oCompany.CompanyName), SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Success);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void SetApplication()
        {
            try
            {
                SAPbouiCOM.SboGuiApi SboGuiApi = new SAPbouiCOM.SboGuiApi();
                // The connection string is taken from the second command-line argument, at index
                // 1. If that argument is absent, GetValue throws and the message box below is
                // shown.
                string connectionString = Convert.ToString(System.Environment.GetCommandLineArgs().GetValue(1));
                SboGuiApi.Connect(connectionString);
                oApplication = SboGuiApi.GetApplication(-1);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Nie można połączyć się z SAP Business One.");

                throw ex;
            }
        }

        private void ConnectToCompany()
        {
            try
            {
                oCompany = new SAPbobsCOM.Company();
                // This needs oApplication to be set already, because the company comes from the
                // running UI session. The Company object created on the line above is replaced by
                // this one.
                oCompany = (SAPbobsCOM.Company)oApplication.Company.GetDICompany();
            }
            catch(Exception ex)
            {
                oApplication.MessageBox("Nie można połączyć się z bazą danych SAP Business One.");
                throw ex;
            }
        }

        public SAPbouiCOM.Form LoadFromXML()
        {
            XmlDocument xmlDocument = new XmlDocument();
            // The path is built from the process's current directory, not from where the assembly
            // is stored.
            xmlDocument.Load(System.Environment.CurrentDirectory + @"\UI\Forms\Custom\UserFieldsUpdater\UserFieldsUpdater.xml");
            var xmlString = xmlDocument.InnerXml;
            try
            {
                // On any failure, the catch closes the open form with UID CT_UFU_Form and loads
                // the same batch again. A repeated request therefore replaces an updater form that
                // is already open.
                oApplication.LoadBatchActions(ref xmlString);
            }
            catch
            {
                oApplication.Forms.Item("CT_UFU_Form").Close();
                var dupa = xmlString;
                oApplication.LoadBatchActions(ref dupa);
            }

            // The form is found by the UID declared in the XML, and it is made visible before it
            // is returned.
            SAPbouiCOM.Form form = oApplication.Forms.Item("CT_UFU_Form");
            form.Visible = true;

            return form;
        }

        
    }
}
