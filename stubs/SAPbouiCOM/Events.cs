// Stand-in of the SAP Business One UI API (SAPbouiCOM): the application's event delegates (SAP's
// signatures) and the event-info objects the client hands to them.
namespace SAPbouiCOM
{
    public delegate void _IApplicationEvents_ItemEventEventHandler(string FormUID, ref ItemEvent pVal, out bool BubbleEvent);
    public delegate void _IApplicationEvents_MenuEventEventHandler(ref MenuEvent pVal, out bool BubbleEvent);
    public delegate void _IApplicationEvents_FormDataEventEventHandler(ref BusinessObjectInfo BusinessObjectInfo, out bool BubbleEvent);
    public delegate void _IApplicationEvents_RightClickEventEventHandler(ref ContextMenuInfo eventInfo, out bool BubbleEvent);
    public delegate void _IApplicationEvents_LayoutKeyEventEventHandler(ref LayoutKeyInfo eventInfo, out bool BubbleEvent);
    public delegate void _IApplicationEvents_AppEventEventHandler(BoAppEventTypes EventType);

    public class ItemEvent
    {
        public BoEventTypes EventType { get; internal set; }
        public bool BeforeAction { get; internal set; }
        public bool ActionSuccess { get; internal set; }
        public string FormUID { get; internal set; }
        public int FormType { get; internal set; }
        public string FormTypeEx { get; internal set; }
        public string ItemUID { get; internal set; } = "";
        public string ColUID { get; internal set; } = "";
        public int Row { get; internal set; } = -1;
        public bool ItemChanged { get; internal set; }
    }

    public class MenuEvent
    {
        public string MenuUID { get; internal set; }
        public bool BeforeAction { get; internal set; }
    }

    public class BusinessObjectInfo
    {
        public BoEventTypes EventType { get; internal set; }
        public bool BeforeAction { get; internal set; }
        public bool ActionSuccess { get; internal set; }
        public string FormUID { get; internal set; }
        public string FormTypeEx { get; internal set; }
        /// <summary>The business object type, e.g. "2" partner, "30" journal entry, "15" delivery.</summary>
        public string Type { get; internal set; }
        /// <summary>The record key as SAP writes it, e.g. DocumentParams/DocEntry.</summary>
        public string ObjectKey { get; internal set; } = "";
    }

    public class ContextMenuInfo
    {
        public bool BeforeAction { get; internal set; }
        public bool ActionSuccess { get; internal set; }
        public string FormUID { get; internal set; }
        public string ItemUID { get; internal set; }
        public int Row { get; internal set; } = -1;
    }

    public class LayoutKeyInfo
    {
        public bool BeforeAction { get; internal set; }
        public string FormUID { get; internal set; }
        public string LayoutKey { get; set; } = "";
    }
}
