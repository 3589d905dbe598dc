/*
 * Drives the add-on: it takes the connection, loads the field dictionary and listens to SAP
 * Business One item events. A double-click on a cell of one of six document forms builds the
 * matching document description. If the document is saved and the column is an editable field, it
 * opens the updater form filled from that cell. Pressing item 0 on the updater form writes the
 * value, closes and reopens the source document, and closes the updater. The oUpdaterForm field
 * carries the selection from the first event to the second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UserFieldsUpdater.Documents;
using System.Windows.Forms;

namespace UserFieldsUpdater
{
    public class UserFieldsUpdater
    {
        private B1Connect B1Connect { get; set; }
        private ObjectsDictionary ObjectsDictionary { get; set; }
        /// <summary>
        /// These form types are handled on double-click. Each one also needs a case in the switch
        /// below, which builds the matching document class.
        /// </summary>
        private List<string> formTypes = new List<string>()
        {
            "143", "182", "140", "180", "721", "720"
        };
        private SAPbouiCOM.Form oForm;
        private UpdaterForm oUpdaterForm;

        public bool Run { get; set; }

        /// <summary>
        /// B1Connect must be built first, because its application is the one whose events are
        /// subscribed. A missing ObjectsDictionary.xml fails construction before either handler is
        /// attached.
        /// </summary>
        public UserFieldsUpdater()
        {
            B1Connect = new B1Connect();
            ObjectsDictionary = new ObjectsDictionary();
            B1Connect.Application.ItemEvent += Application_ItemEvent;
            B1Connect.Application.FormDataEvent += Application_FormDataEvent;
        }

        public void Application_ItemEvent(string FormUID, ref SAPbouiCOM.ItemEvent pVal, out bool BubbleEvent)
        {            
            // Every item event is passed on to SAP Business One. The handler acts only after the
            // action, when BeforeAction is false.
            BubbleEvent = true;           

            if (!pVal.BeforeAction)
            {
                switch (pVal.EventType)
                {
                    case SAPbouiCOM.BoEventTypes.et_DOUBLE_CLICK:
                        {
                            if (formTypes.Contains(pVal.FormTypeEx.ToString()))
                            {
                                // A local copy is needed because the document constructors take
                                // the connection by ref, and a property cannot be passed by ref.
                                B1Connect cmp = B1Connect;
                                // The column UID is used as the user field name. It is checked
                                // against the Fields list below and becomes the SET target of the
                                // UPDATE.
                                var fld = pVal.ColUID;
                                IObjects filObject = null;
                                switch (pVal.FormTypeEx.ToString())
                                {
                                    case "143":
                                        {
                                            filObject = new GoodsReceiptPO(ref pVal, ref cmp);
                                        }
                                        break;
                                    case "182":
                                        {
                                            filObject = new GoodsReturn(ref pVal, ref cmp);
                                        }
                                        break;
                                    case "140":
                                        {
                                            filObject = new Delivery(ref pVal, ref cmp);
                                        }
                                        break;
                                    case "180":
                                        {
                                            filObject = new Return(ref pVal, ref cmp);
                                        }
                                        break;
                                    // Form type 721 is mapped to GoodsReceipt, which declares 721.
                                    case "721":                                        
                                        {
                                                filObject = new GoodsReceipt(ref pVal, ref cmp);
                                        }
                                        break;
                                        
                                    // Form type 720 is mapped to GoodsIssue, which declares 720.
                                    case "720":
                                        {
                                            filObject = new GoodsIssue(ref pVal, ref cmp);
                                        }
                                        break;
                                }

                                // A document not yet added has nothing in the database to update.
                                if(filObject != null && filObject.DocumentDocEntry > 0)
                                {
                                    // ItemUID must name the document's line matrix and Row must be
                                    // at least 1. Otherwise CurrentObjectLines stays null and
                                    // nothing opens.
                                    filObject.SetCurrentObjectLines(pVal.ItemUID, pVal.Row);
                                    if (filObject.CurrentObjectLines != null)
                                    {
                                        // These writes go to the boxed line struct held in
                                        // ObjectLinesList, so SetObject sees the field and row set
                                        // here.
                                        filObject.CurrentObjectLines.CurrentField = fld;
                                        filObject.CurrentObjectLines.Row = pVal.Row;
                                        if (filObject.CurrentObjectLines.Fields.Contains(fld))
                                        {
                                            // Each qualifying double-click replaces oUpdaterForm,
                                            // and LoadFromXML replaces an open updater form. Only
                                            // the latest selection is saved.
                                            oUpdaterForm = new UpdaterForm(ref cmp);
                                            oUpdaterForm.SetObject(filObject);
                                        }

                                    }
                                }
                                                            
                            }

                        }
                        break;

                    case SAPbouiCOM.BoEventTypes.et_ITEM_PRESSED:
                        {
                            // Both conditions are evaluated because & is used. Only item 0 on form
                            // type CT_UFU starts the save.
                            if (pVal.FormTypeEx == "CT_UFU" & pVal.ItemUID == "0")
                            {
                                oForm = B1Connect.Application.Forms.ActiveForm;

                                if(oUpdaterForm != null)
                                {
                                    // A failed update leaves both forms open, with the error on the
                                    // status bar.
                                    if (!oUpdaterForm.UpdateObjectInDataBase())
                                        break;
                                    oUpdaterForm.Object.Form.Close();
                                    // The source form is closed and the document reopened by
                                    // DocEntry, so it shows the value written directly to the
                                    // table.
                                    B1Connect.Application.OpenForm(oUpdaterForm.Object.ObjectTypeEnum, oUpdaterForm.Object.Object, oUpdaterForm.Object.DocumentDocEntry.ToString());
                                    oUpdaterForm.Form.Close();
                                    // Clearing the field means a later press does nothing until a
                                    // new double-click selects a cell.
                                    oUpdaterForm = null;
                                }
                                
                            }
                        }
                        break;
                }

            }
        }
        
        /// <summary>
        /// Lets every form data event continue unchanged.
        /// </summary>
        private void Application_FormDataEvent(ref SAPbouiCOM.BusinessObjectInfo BusinessObjectInfo, out bool BubbleEvent)
        {
            BubbleEvent = true;
            if (BusinessObjectInfo.BeforeAction == true)
            {                
            }
        }
                
    }
}
