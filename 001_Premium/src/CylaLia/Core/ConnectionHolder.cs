namespace CylaLia.Core.Connection
{
    /// <summary>
    /// The UI application and DI company of the running add-on, set once at start.
    /// </summary>
    public static class ConnectionHolder
    {
        public static SAPbouiCOM.Application Application { get; set; }

        public static SAPbobsCOM.Company Company { get; set; }
    }
}
