// Stand-in of the SAP Business One UI API (SAPbouiCOM): the enumerations the add-on uses, with
// SAP's numeric values.
namespace SAPbouiCOM
{
    public enum BoEventTypes
    {
        et_ITEM_PRESSED = 1,
        et_KEY_DOWN = 2,
        et_GOT_FOCUS = 3,
        et_LOST_FOCUS = 4,
        et_COMBO_SELECT = 5,
        et_CLICK = 6,
        et_DOUBLE_CLICK = 7,
        et_MATRIX_LINK_PRESSED = 8,
        et_VALIDATE = 10,
        et_FORM_LOAD = 16,
        et_FORM_UNLOAD = 17,
        et_FORM_ACTIVATE = 18,
        et_FORM_CLOSE = 20,
        et_FORM_RESIZE = 21,
        et_CHOOSE_FROM_LIST = 27,
        et_RIGHT_CLICK = 28,
        et_MENU_CLICK = 32,
        et_FORM_DATA_ADD = 33,
        et_FORM_DATA_UPDATE = 34,
        et_FORM_DATA_DELETE = 35,
        et_FORM_DATA_LOAD = 36,
        et_PRINT_LAYOUT_KEY = 80,
    }

    public enum BoFormItemTypes
    {
        it_BUTTON = 4,
        it_STATIC = 8,
        it_EDIT = 16,
        it_FOLDER = 99,
        it_RECTANGLE = 100,
        it_COMBO_BOX = 113,
        it_LINKED_BUTTON = 116,
        it_PICTURE = 117,
        it_EXTEDIT = 118,
        it_CHECK_BOX = 121,
        it_MATRIX = 127,
    }

    public enum BoFormMode
    {
        fm_FIND_MODE = 0,
        fm_OK_MODE = 1,
        fm_UPDATE_MODE = 2,
        fm_ADD_MODE = 3,
        fm_VIEW_MODE = 4,
    }

    public enum BoStatusBarMessageType
    {
        smt_None = 0,
        smt_Warning = 1,
        smt_Error = 2,
        smt_Success = 3,
    }

    public enum BoMessageTime
    {
        bmt_Short = 0,
        bmt_Medium = 1,
        bmt_Long = 2,
    }

    public enum BoMenuType
    {
        mt_SEPERATOR = 0,
        mt_STRING = 1,
        mt_POPUP = 2,
    }

    public enum BoFormObjectEnum
    {
        fo_BusinessPartner = 2,
        fo_DeliveryNotes = 15,
        fo_DeliveryNotesReturns = 16,
        fo_PurchaseInvoice = 18,
        fo_GoodsReceiptPO = 20,
        fo_GoodsReturns = 21,
        fo_JournalPosting = 30,
        fo_GoodsReceipt = 59,
        fo_GoodsIssue = 60,
    }

    public enum BoCreatableObjectType
    {
        cot_FormCreationParams = 0,
        cot_MenuCreationParams = 1,
    }

    public enum BoDataType
    {
        dt_SHORT_NUMBER = 0,
        dt_LONG_NUMBER = 1,
        dt_DATE = 2,
        dt_SUM = 4,
        dt_SHORT_TEXT = 9,
        dt_LONG_TEXT = 10,
    }

    public enum BoLanguages
    {
        ln_English = 3,
        ln_Polish = 5,
        ln_German = 9,
    }
}
