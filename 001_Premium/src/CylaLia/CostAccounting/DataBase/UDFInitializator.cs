/*
 * Ensures a fixed set of user-defined fields exists on the ODIM, OJDT, JDT1, OPRC and MDR1 tables
 * of the SAP Business One company, creating only those that are missing. Constructing the class
 * does all the work: the constructor calls AddNewFields. For each field, AddNewFields first asks
 * CheckIfUserFieldExists whether CUFD already holds a matching row, and only if not builds and
 * adds a UserFieldsMD object. Both methods rely on ConnectionHolder already holding a connected
 * Company and a running Application, whose status bar announces each addition. Fields that are
 * present are skipped, so running it again after a partial failure adds only the ones still
 * missing.
 */
using System;
using CylaLia.Core.Connection;
using SAPbobsCOM;


namespace CylaLia.CostAccounting.DataBase
{
    /// <summary>
    /// Holds no state of its own; an instance exists only so that its constructor runs the field
    /// setup.
    /// </summary>
    public class UDFInitializator
    {
        /// <summary>
        /// The constructor blocks until every check and addition is done. Any failure comes out of
        /// the constructor call as an exception, so the caller must be ready to handle it.
        /// </summary>
        public UDFInitializator()
        {
            AddNewFields();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
        /// O'Neil becomes O''Neil. A null stays null, and the string concatenation that uses it
        /// then inserts nothing.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns 1 only when the query finds exactly one CUFD row with this alias and table, and
        /// 0 otherwise. Zero rows and several rows both count as absent.
        /// </summary>
        private int CheckIfUserFieldExists(string tableName, string fieldName)
        {
            int returnValue = 0;
            var rs =(SAPbobsCOM.Recordset)ConnectionHolder.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            // Table and field names are matched exactly as passed, for example TableID 'ODIM' with
            // AliasID 'CADimId'.
            string SQLSTRING = "SELECT \"AliasID\" FROM CUFD WHERE \"AliasID\" = '" + EscapeSqlValue(fieldName) + "' AND \"TableID\" = '" + EscapeSqlValue(tableName) + "'";
            try
            {
                rs.DoQuery(SQLSTRING);
                if (rs.RecordCount == 1)
                    returnValue = 1;
            }
            catch (Exception ex)
            {
                // Rethrows with the same message and inner exception. The caught exception object
                // itself is not attached as the inner exception.
                throw new Exception(ex.Message, ex.InnerException);
            }
            finally
            {
                // This runs on success and on failure alike, so the recordset's COM object is
                // released even when DoQuery throws.
                Premium.Utilities.SAP.Memory.ReleaseComObject(rs);
            }
            return returnValue;
        }
        /// <summary>
        /// Works through ten fields in a fixed order. Each block checks, announces, configures and
        /// adds one field, and the first Add that fails stops all the blocks after it. The method
        /// returns 0 whenever it returns normally.
        /// </summary>
        private int AddNewFields()
        {
            // One variable holds whichever field object is current, so the catch and finally
            // blocks can reach it. It stays null until the first field that actually needs adding.
            UserFieldsMD userField=null;
            try
            {
                int ret = 0;
                if (CheckIfUserFieldExists("ODIM", "CADimId") == 0)
                {
                    ConnectionHolder.Application.StatusBar.SetText("Dodawanie pola [ODIM]: Nr wymiaru - rozlicz. kosztów", SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Warning);

                    // No release is needed before this creation, because userField is still null
                    // at this point.
                    userField = ConnectionHolder.Company.GetBusinessObject(BoObjectTypes.oUserFields);
                    userField.TableName = "ODIM";
                    userField.Name = "CADimId";
                    userField.Description = "Nr wymiaru - rozlicz. kosztów";
                    // A numeric field with edit size 1 holds the single-digit codes 0 to 5 listed
                    // below.
                    userField.Type = BoFieldTypes.db_Numeric;
                    userField.EditSize = 1;
                    // Each Value and Description pair is followed by Add before the next pair is
                    // set. Together the pairs restrict the field to the codes 0 through 5, and
                    // code 0 has an empty description.
                    userField.ValidValues.Value = "0";
                    userField.ValidValues.Description = "";
                    userField.ValidValues.Add();
                    userField.ValidValues.Value = "1";
                    userField.ValidValues.Description = "Wymiar 1";
                    userField.ValidValues.Add();
                    userField.ValidValues.Value = "2";
                    userField.ValidValues.Description = "Wymiar 2";
                    userField.ValidValues.Add();
                    userField.ValidValues.Value = "3";
                    userField.ValidValues.Description = "Wymiar 3";
                    userField.ValidValues.Add();
                    userField.ValidValues.Value = "4";
                    userField.ValidValues.Description = "Wymiar 4";
                    userField.ValidValues.Add();
                    userField.ValidValues.Value = "5";
                    userField.ValidValues.Description = "Wymiar 5";
                    userField.ValidValues.Add();
                    // A rejected field stops here; the catch below names it with the DI API's error.
                    if (userField.Add() != 0)
                        throw new Exception(ConnectionHolder.Company.GetLastErrorDescription());
                }
                if (CheckIfUserFieldExists("OJDT", "TransType") == 0)
                {
                    ConnectionHolder.Application.StatusBar.SetText("Dodawanie pola [OJDT]: Transaction Type", SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Warning);
                    // The DI API creates no metadata object while an earlier one is still held.
                    Premium.Utilities.SAP.Memory.ReleaseComObject(userField);
                    userField = ConnectionHolder.Company.GetBusinessObject(BoObjectTypes.oUserFields);
                    userField.TableName = "OJDT";
                    userField.Name = "TransType";
                    userField.Description = "Transaction Type";
                    // Alphanumeric with up to 20 characters.
                    userField.Type = BoFieldTypes.db_Alpha;
                    userField.EditSize = 20;
                    if (userField.Add() != 0)
                        throw new Exception(ConnectionHolder.Company.GetLastErrorDescription());
                }
                if (CheckIfUserFieldExists("OJDT", "BaseRef") == 0)
                {
                    ConnectionHolder.Application.StatusBar.SetText("Dodawanie pola [OJDT]: Base Reference", SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Warning);
                    Premium.Utilities.SAP.Memory.ReleaseComObject(userField);
                    userField = ConnectionHolder.Company.GetBusinessObject(BoObjectTypes.oUserFields);
                    userField.TableName = "OJDT";
                    userField.Name = "BaseRef";
                    userField.Description = "Base Reference";
                    // Numeric with edit size 11, whereas BaseJERef below stores its reference as
                    // text of up to 11 characters.
                    userField.Type = BoFieldTypes.db_Numeric;
                    userField.EditSize = 11;
                    if (userField.Add() != 0)
                        throw new Exception(ConnectionHolder.Company.GetLastErrorDescription());
                }
                if (CheckIfUserFieldExists("OJDT", "BaseJERef") == 0)
                {
                    ConnectionHolder.Application.StatusBar.SetText("Dodawanie pola [OJDT]: Base JE Reference", SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Warning);
                    Premium.Utilities.SAP.Memory.ReleaseComObject(userField);
                    userField = ConnectionHolder.Company.GetBusinessObject(BoObjectTypes.oUserFields);
                    userField.TableName = "OJDT";
                    userField.Name = "BaseJERef";
                    userField.Description = "Base JE Reference";
                    userField.Type = BoFieldTypes.db_Alpha;
                    userField.EditSize = 11;
                    if (userField.Add() != 0)
                        throw new Exception(ConnectionHolder.Company.GetLastErrorDescription());
                }
                if (CheckIfUserFieldExists("OJDT", "IsCA") == 0)
                {
                    ConnectionHolder.Application.StatusBar.SetText("Dodawanie pola [OJDT]: Cost Accounting", SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Warning);
                    Premium.Utilities.SAP.Memory.ReleaseComObject(userField);
                    userField = ConnectionHolder.Company.GetBusinessObject(BoObjectTypes.oUserFields);
                    userField.TableName = "OJDT";
                    userField.Name = "IsCA";
                    userField.Description = "Cost Accounting";
                    userField.Type = BoFieldTypes.db_Alpha;
                    userField.EditSize = 1;
                    // Only Y or N is accepted, and DefaultValue below gives new rows N unless they
                    // set the field otherwise.
                    userField.ValidValues.Value = "Y";
                    userField.ValidValues.Description = "Yes";
                    userField.ValidValues.Add();
                    userField.ValidValues.Value = "N";
                    userField.ValidValues.Description = "No";
                    userField.ValidValues.Add();
                    userField.DefaultValue = "N";
                    if (userField.Add() != 0)
                        throw new Exception(ConnectionHolder.Company.GetLastErrorDescription());
                }
                // This field goes on the lines table JDT1, not on the header table OJDT.
                if (CheckIfUserFieldExists("JDT1", "LineNumRef") == 0)
                {
                    ConnectionHolder.Application.StatusBar.SetText("Dodawanie pola [OJDT]: Base LineNum Reference", SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Warning);
                    Premium.Utilities.SAP.Memory.ReleaseComObject(userField);
                    userField = ConnectionHolder.Company.GetBusinessObject(BoObjectTypes.oUserFields);
                    userField.TableName = "JDT1";
                    userField.Name = "LineNumRef";
                    userField.Description = "Base LineNum Reference";
                    userField.Type = BoFieldTypes.db_Numeric;
                    userField.EditSize = 11;
                    if (userField.Add() != 0)
                        throw new Exception(ConnectionHolder.Company.GetLastErrorDescription());
                }
                // CT_Acct5 and CT_ContrAcct are added separately to OPRC and to MDR1. The
                // existence check is per table, so each table gets and keeps its own copy.
                if (CheckIfUserFieldExists("OPRC", "CT_Acct5") == 0)
                {
                    ConnectionHolder.Application.StatusBar.SetText("Dodawanie pola [OPRC]: Cost Account (5xx)", SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Warning);
                    Premium.Utilities.SAP.Memory.ReleaseComObject(userField);
                    userField = ConnectionHolder.Company.GetBusinessObject(BoObjectTypes.oUserFields);
                    userField.TableName = "OPRC";
                    userField.Name = "CT_Acct5";
                    userField.Description = "Cost Account (5xx)";
                    userField.Type = BoFieldTypes.db_Alpha;
                    userField.EditSize = 15;
                    if (userField.Add() != 0)
                        throw new Exception(ConnectionHolder.Company.GetLastErrorDescription());
                }
                if (CheckIfUserFieldExists("OPRC", "CT_ContrAcct") == 0)
                {
                    ConnectionHolder.Application.StatusBar.SetText("Dodawanie pola [OPRC]: Contra Account", SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Warning);
                    Premium.Utilities.SAP.Memory.ReleaseComObject(userField);
                    userField = ConnectionHolder.Company.GetBusinessObject(BoObjectTypes.oUserFields);
                    userField.TableName = "OPRC";
                    userField.Name = "CT_ContrAcct";
                    userField.Description = "Contra Account";
                    userField.Type = BoFieldTypes.db_Alpha;
                    userField.EditSize = 15;
                    if (userField.Add() != 0)
                        throw new Exception(ConnectionHolder.Company.GetLastErrorDescription());
                }
                if (CheckIfUserFieldExists("MDR1", "CT_Acct5") == 0)
                {
                    ConnectionHolder.Application.StatusBar.SetText("Dodawanie pola [MDR1]: Cost Account (5xx)", SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Warning);
                    Premium.Utilities.SAP.Memory.ReleaseComObject(userField);
                    userField = ConnectionHolder.Company.GetBusinessObject(BoObjectTypes.oUserFields);
                    userField.TableName = "MDR1";
                    userField.Name = "CT_Acct5";
                    userField.Description = "Cost Account (5xx)";
                    userField.Type = BoFieldTypes.db_Alpha;
                    userField.EditSize = 15;
                    if (userField.Add() != 0)
                        throw new Exception(ConnectionHolder.Company.GetLastErrorDescription());
                }
                if (CheckIfUserFieldExists("MDR1", "CT_ContrAcct") == 0)
                {
                    ConnectionHolder.Application.StatusBar.SetText("Dodawanie pola [MDR1]: Contra Account", SAPbouiCOM.BoMessageTime.bmt_Short, SAPbouiCOM.BoStatusBarMessageType.smt_Warning);
                    Premium.Utilities.SAP.Memory.ReleaseComObject(userField);
                    userField = ConnectionHolder.Company.GetBusinessObject(BoObjectTypes.oUserFields);
                    userField.TableName = "MDR1";
                    userField.Name = "CT_ContrAcct";
                    userField.Description = "Contra Account";
                    userField.Type = BoFieldTypes.db_Alpha;
                    userField.EditSize = 15;
                    if (userField.Add() != 0)
                        throw new Exception(ConnectionHolder.Company.GetLastErrorDescription());
                }
                // Still 0 here, since nothing above changes ret.
                return ret;
            }
            catch (Exception ex)
            {
                // Names the field userField last held, using null-conditional access because no
                // field object exists if the failure came before the first field was created. It
                // appends the message from Add or from CheckIfUserFieldExists.
                throw new Exception(string.Format("Podczas dodawania nowego pola wystąpił błąd: {0}.{1} - {2}; {3}", userField?.TableName, userField?.Name, userField?.Description, ex.Message), ex.InnerException);
            }
            finally
            {
                // Releases the last field object whether the method returns or throws. The earlier
                // field objects were already released as each new one replaced them.
                Premium.Utilities.SAP.Memory.ReleaseComObject(userField);
            }
        }
    }
}
