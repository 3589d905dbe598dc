namespace SAPbouiCOM {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>This enumerator is used to validate the combination of defined event
    /// and its microsoft.visualbasic.compatibility.vb6.enum - BoEventTypes. Failure to
    /// validate causes SAP Business One to return the following error message: "There
    /// is a mismatch between the defined event and the Visual Basic event microsoft.visualbasic.compatibility.vb6.enum"</summary>
    [Guid("DB2EA180-B300-4B72-9587-DCDF8B4AE66B")]
    public enum BoAppEventTypes {
        /// <summary>Application is shutting down.</summary>
        aet_ShutDown = 64,

        /// <summary>The selected company has changed.</summary>
        aet_CompanyChanged = 65,

        /// <summary>The user language version has been changed.</summary>
        aet_LanguageChanged = 66,

        /// <summary>The SAP Business One server is being shut down.</summary>
        aet_ServerTerminition = 67,

        /// <summary>Application font has changed.</summary>
        aet_FontChanged = 129,
    }

    /// <summary>Enum for auto managed field attribute settings</summary>
    [Guid("06437FA6-B76D-4FA8-A665-CDF8BD4326F1")]
    public enum BoAutoManagedAttr {
        /// <summary>Magage Visiblity</summary>
        ama_Visible = 1,

        /// <summary>Manage Editablity</summary>
        ama_Editable = 2,
    }
}
