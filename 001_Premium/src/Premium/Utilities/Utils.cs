/*
 * Helpers for an SAP Business One add-on. They map table names and form type codes to business
 * object type numbers, read the add-on version from a Premium.ard file, and read values from open
 * UI forms. The form readers resolve SAPConnection from the Ninject kernel and walk Forms, then
 * Form, then Items, then Item. They release every COM object they obtained in a finally block, so
 * references are freed even when a lookup or cast fails.
 */
using Ninject;
using Premium.Connections;
using SAPbouiCOM;
using System;
using System.IO;
using Forms = SAPbouiCOM.Forms;
using Premium.Utilities.SAP;
using SAPbobsCOM;
using Items = SAPbouiCOM.Items;
using Item = SAPbouiCOM.Item;

namespace Premium.Utilities
{
    class Utils
    {
        public static int GetObjectTypeByTableName(string tableName)
        {
            // ToUpper makes the match case-insensitive, so "ocrd" also maps to business partners;
            // unknown names yield 0.
            switch (tableName.ToUpper())
            {
                case "OCRD":
                    return (int)BoObjectTypes.oBusinessPartners;
                case "OPCH":
                    return (int)BoObjectTypes.oPurchaseInvoices;
                case "ODLN":
                    return (int)BoObjectTypes.oDeliveryNotes;
                case "OINV":
                    return (int)BoObjectTypes.oInvoices;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Unlike the table-name mapping, this returns the type number as a string and gives "0"
        /// for unknown form types.
        /// </summary>
        public static string GetObjectTypeByFormType(string formType)
        {
            switch (formType)
            {
                case "134":
                    return ((int)BoObjectTypes.oBusinessPartners).ToString();
                case "133":
                // Two form types share the invoice object type.
                case "60091":
                    return ((int)BoObjectTypes.oInvoices).ToString();
                case "141":
                    return ((int)BoObjectTypes.oPurchaseInvoices).ToString();
                case "504":
                    return "157";
                case "140":
                    return ((int)BoObjectTypes.oDeliveryNotes).ToString();
                case "139":
                    return ((int)BoObjectTypes.oOrders).ToString();
                case "149":
                    return ((int)BoObjectTypes.oQuotations).ToString();
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Returns an empty string when no ARD file is found, and "DEBUG" when a file is found but
        /// no line carries the version tag.
        /// </summary>
        public static string GetArdVersion()
        {
            var versionFile = GetPathToArdVersion();

            if (!string.IsNullOrEmpty(versionFile))
            {
                return GetArdVersion(versionFile);
            }
            return string.Empty;
        }
        
        private static string GetPathToArdVersion()
        {
            // The search is relative to the process's current directory rather than the assembly
            // location, so the result depends on the working directory at call time.
            var currentLocation = Environment.CurrentDirectory;
            var ardName = "Premium.ard";

            // First try the local dir
            var fullPath = Path.Combine(currentLocation, ardName);
            if (File.Exists(fullPath))
            {
                return fullPath;
            }

            // Second try from ..\
            fullPath = Path.Combine(currentLocation, @"..\", ardName);
            if (File.Exists(fullPath))
            {
                return fullPath;
            }
            return string.Empty;
        }

        /// <summary>
        /// The parameter is used as a file path and read line by line as plain text, not parsed as
        /// XML; only the first line containing the tag counts.
        /// </summary>
        private static string GetArdVersion(string xmlString)
        {
            var versionTag = "ExtVersion=";

            // Parse version element from ARD file
            foreach (string line in File.ReadLines(xmlString))
            {
                if (line.Contains(versionTag))
                {
                    var startIndex = line.IndexOf(versionTag);
                    // For a line with ExtVersion="1.2.3", valueStartIndex points just past the
                    // opening quote and valueEndIndex at the final '3', so length end-start+1
                    // yields exactly 1.2.3.
                    var valueStartIndex = line.IndexOf('"', startIndex) + 1;
                    var valueEndIndex = line.IndexOf('"', valueStartIndex) - 1;
                    return line.Substring(valueStartIndex, valueEndIndex - valueStartIndex + 1);
                }
            }
            return "DEBUG";
        }

        /// <summary>
        /// bpitem is the UI item uid. The item must be an edit text, otherwise the cast throws;
        /// that exception still propagates after the finally has released the COM objects, in
        /// reverse order of acquisition.
        /// </summary>
        public static string GetTextFromForm(IKernel kernel, string bpitem, string formuid)
        {
            SAPbouiCOM.Forms SboForms = null;
            Form SboComponentForm = null;
            Items SboItems = null;
            Item SourceItem = null;
            string sourceValue = string.Empty;
            try
            {
                SboForms = kernel.Get<SAPConnection>().application.Forms;
                SboComponentForm = SboForms.Item(formuid);
                SboItems = SboComponentForm.Items;
                SourceItem = SboItems.Item(bpitem);
                sourceValue = ((EditText)SourceItem.Specific).Value;
            }
            finally
            {
                Memory.ReleaseComObject(SourceItem, SboItems, SboComponentForm, SboForms);
            }
            return sourceValue;
        }
        
        public static string GetFormType(IKernel kernel, string formuid)
        {
            SAPbouiCOM.Forms SboForms = null;
            Form SboComponentForm = null;

            try
            {
                SboForms = kernel.Get<SAPConnection>().application.Forms;
                SboComponentForm = SboForms.Item(formuid);

                // Returning inside try still runs the finally, so both COM objects are released
                // before the caller receives the type string.
                return SboComponentForm.TypeEx;
            }
            finally
            {
                Memory.ReleaseComObject(SboComponentForm, SboForms);
            }
        }
    }
}
