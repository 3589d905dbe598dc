using System.Collections.Generic;

namespace UserFieldsUpdater.Documents
{
    /// <summary>
    /// A document whose line fields the updater edits: its form, header table, entry and the
    /// line definition of the clicked matrix.
    /// </summary>
    public interface IObjects
    {
        SAPbouiCOM.Form Form { get; set; }
        string DocumentName { get; set; }
        string Object { get; set; }
        string FormType { get; set; }
        string ObjectNo { get; set; }
        List<IObjectLines> ObjectLinesList { get; set; }
        IObjectLines CurrentObjectLines { get; set; }
        SAPbobsCOM.BoObjectTypes ObjectType { get; set; }
        SAPbouiCOM.BoFormObjectEnum ObjectTypeEnum { get; set; }
        int DocumentDocEntry { get; set; }
        int DocumentLineNum { get; set; }

        void SetCurrentObjectLines(string itemUID, int row);
    }

    /// <summary>
    /// A line table of a document: its matrix item, the fields that may be edited, and the field
    /// and row being edited.
    /// </summary>
    public interface IObjectLines
    {
        string ObjectLinesName { get; set; }
        string ItemNo { get; set; }
        List<string> Fields { get; set; }
        string CurrentField { get; set; }
        int Row { get; set; }
    }
}
