/*
 * Describes the Goods Receipt form (form type 721, header table OIGN) for the updater. It records
 * which line matrix holds editable user fields, which fields those are, and which document and
 * line a double-click points at. The event constructor binds to the clicked form and reads its
 * DocEntry. SetCurrentObjectLines then picks the line set for the clicked item and row, and reads
 * that line's LineNum. UpdaterForm builds its UPDATE from the chosen line set and these two
 * numbers.
 */
using SAPbouiCOM;
using System;
using System.Collections.Generic;

namespace UserFieldsUpdater.Documents
{
    public class GoodsReceipt : IObjects
    {
        #region IObjects Members

        public SAPbouiCOM.Form Form { get; set; }
        public string DocumentName { get; set; }
        public string Object { get; set; }
        public string FormType { get; set; }
        public string ObjectNo { get; set; }
        public List<IObjectLines> ObjectLinesList { get; set; }
        public IObjectLines CurrentObjectLines { get; set; }
        public SAPbobsCOM.BoObjectTypes ObjectType { get; set; }
        public SAPbouiCOM.BoFormObjectEnum ObjectTypeEnum { get; set; }

        public int DocumentDocEntry { get; set; }
        public int DocumentLineNum { get; set; }

        #endregion

        private B1Connect B1Connect { get; set; }

        /// <summary>
        /// This constructor fills only the fixed metadata. Form stays null and DocumentDocEntry
        /// stays 0, so SetCurrentObjectLines cannot read line data on an instance built this way.
        /// </summary>
        public GoodsReceipt()
        {           

            DocumentName = "Dokument PW";
            Object = "OIGN";
            FormType = "721";
            ObjectNo = "59";
            ObjectType = SAPbobsCOM.BoObjectTypes.oInventoryGenEntry;
            ObjectTypeEnum = BoFormObjectEnum.fo_GoodsReceipt;
           

            ObjectLinesList = new List<IObjectLines>()
            {
                CreateGoodsReceiptContents()                
            };           

        }

        /// <summary>
        /// The item event handler calls this for a double-click on a form of type 721. pVal.FormUID
        /// must name a form that is open.
        /// </summary>
        public GoodsReceipt(ref SAPbouiCOM.ItemEvent pVal, ref B1Connect connect)
        {
            B1Connect = connect;

            DocumentName = "Dokument PW";
            Object = "OIGN";
            FormType = "721";
            ObjectNo = "59";
            ObjectType = SAPbobsCOM.BoObjectTypes.oInventoryGenEntry;
            ObjectTypeEnum = BoFormObjectEnum.fo_GoodsReceipt;

            Form = connect.Application.Forms.Item(pVal.FormUID);
            // A document not yet added (add or find mode) has no DocEntry and keeps 0.
            int.TryParse(Form.DataSources.DBDataSources.Item(Object).GetValue("DocEntry", 0), out int docEntry);
            DocumentDocEntry = docEntry;

            ObjectLinesList = new List<IObjectLines>()
            {
                CreateGoodsReceiptContents()
            };
        }

        /// <summary>
        /// row is the matrix row from the event and counts from 1, while data source offsets count
        /// from 0. A double-click on row 4 therefore reads LineNum at offset 3. A row of 0, or an
        /// item other than the line matrix, leaves CurrentObjectLines null. Each entry in the list
        /// overwrites the result, so the last entry decides.
        /// </summary>
        public void SetCurrentObjectLines(string itemUID, int row)
        {
            foreach (IObjectLines item in ObjectLinesList)
            {
                if (item.ItemNo == itemUID && row > 0)
                {
                    CurrentObjectLines = item;
                    DocumentLineNum = Convert.ToInt32(Form.DataSources.DBDataSources.Item(CurrentObjectLines.ObjectLinesName).GetValue("LineNum", row - 1));
                }
                else
                {
                    CurrentObjectLines = null;
                }
            }
        }

        #region GoodsReceiptContents

        /// <summary>
        /// Line table IGN1 is edited through matrix item 13. Only the columns named in Fields open
        /// the updater.
        /// </summary>
        private GoodsReceiptContents CreateGoodsReceiptContents()
        {
            return new GoodsReceiptContents()
            {
                ObjectLinesName = "IGN1",
                ItemNo = "13",
                Fields = new List<string>()
                {
                    "U_NumAtCard",
                    "U_SuchaMasa"
                }
            };
        }

        /// <summary>
        /// The struct is boxed once when it is added to ObjectLinesList as an IObjectLines. Setting
        /// CurrentField and Row through CurrentObjectLines changes that same boxed value, and
        /// SetObject reads it later.
        /// </summary>
        private struct GoodsReceiptContents : IObjectLines
        {
            public string ObjectLinesName { get; set; }
            public string ItemNo { get; set; }

            public List<string> Fields { get; set; }

            /// <summary>
            /// The event handler sets this to the UID of the double-clicked column, and sets Row to
            /// the clicked row.
            /// </summary>
            public string CurrentField { get; set; }

            public int Row { get; set; }
        }


        #endregion
    }
}
