/*
 * Wraps the updater form. It loads the form, shows the document, line table, field and current
 * value that a double-click selected, and writes the user's new value back to the line table.
 * SetObject must run before UpdateObjectInDataBase, because the update reads the table, field,
 * DocEntry and LineNum that SetObject stores.
 */
using System;
using UserFieldsUpdater.Documents;

namespace UserFieldsUpdater
{
    public class UpdaterForm
    {
        private B1Connect B1Connect { get; set; }

        public SAPbouiCOM.Form Form { get; set; }

        public IObjects Object { get; set; }

        private SAPbouiCOM.UserDataSource document;

        private SAPbouiCOM.UserDataSource objectName;

        private SAPbouiCOM.UserDataSource field;

        private SAPbouiCOM.UserDataSource prevValue;

        private SAPbouiCOM.UserDataSource newValue;
                

        public UpdaterForm(ref B1Connect connect)
        {
            B1Connect = connect;
            // The form XML must declare all five user data sources under these UIDs. If one is
            // missing, the constructor fails.
            Form = connect.LoadFromXML();
            document = Form.DataSources.UserDataSources.Item("Document");
            objectName = Form.DataSources.UserDataSources.Item("Object");
            field = Form.DataSources.UserDataSources.Item("Field");
            prevValue = Form.DataSources.UserDataSources.Item("PrevValue");
            newValue = Form.DataSources.UserDataSources.Item("NewValue");
        }

        /// <summary>
        /// obj.CurrentObjectLines must be set, including CurrentField and Row. Row counts from 1,
        /// so row 2 reads the field at offset 1 of the line data source. NewValue is left empty for
        /// the user to fill in.
        /// </summary>
        public void SetObject(IObjects obj)
        {
            Object = obj;
            document.ValueEx = obj.DocumentName;
            objectName.ValueEx = obj.CurrentObjectLines.ObjectLinesName;
            field.ValueEx = obj.CurrentObjectLines.CurrentField;
            prevValue.ValueEx = obj.Form.DataSources.DBDataSources.Item(obj.CurrentObjectLines.ObjectLinesName).GetValue(obj.CurrentObjectLines.CurrentField, obj.CurrentObjectLines.Row - 1);
        }

        /// <summary>
        /// Writes the new value straight to the line table, keyed by the document entry and line
        /// number. A failure is shown on the status bar and returns false.
        /// </summary>
        public bool UpdateObjectInDataBase()
        {
            var oRecords = B1Connect.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);

            try
            {
                // Single quotes in the new value are doubled, so it's is written as it''s. A null
                // value is written as an empty string. The table and field names come from the
                // data sources filled by SetObject and are inserted as they stand.
                string sqlQuery = "UPDATE "
                              + objectName.ValueEx
                              + " SET " + field.ValueEx
                              + " = " + "'"
                              + (newValue.ValueEx ?? string.Empty).Replace("'", "''")
                              + "'"
                              + " WHERE DocEntry = "
                              + "'" + Object.DocumentDocEntry.ToString() + "'"
                              + " AND LineNum = " + "'" + Object.DocumentLineNum.ToString() + "'";

                oRecords.DoQuery(sqlQuery);
                // A true result means only that DoQuery did not throw. The number of rows changed
                // is not checked.
                return true;
            }
            catch(Exception ex)
            {
                B1Connect.Application.StatusBar.SetText(string.Format("Nie zapisano wartości: {0}", ex.Message), SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Error);
                return false;
            }
            finally
            {
                // This runs on both paths, so the recordset is released whether the query
                // succeeded or failed.
                Premium.Utilities.SAP.Memory.ReleaseComObject(oRecords);
            }
        }
    }
}
