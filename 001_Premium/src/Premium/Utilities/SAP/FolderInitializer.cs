/*
 * Turns on automatic pane selection for the folder items on a form. It does nothing for a null
 * form and ignores any error raised while iterating.
 */
using System;

namespace Premium.Utilities.SAP
{
    public class FolderInitializer
    {
        internal static void Initialize(SAPbouiCOM.Form form)
        {
            try
            {
                if (form == null) return;
                foreach (SAPbouiCOM.Item item in form.Items)
                {
                    if (item.Type == SAPbouiCOM.BoFormItemTypes.it_FOLDER)
                    {
                        (item.Specific as SAPbouiCOM.Folder).AutoPaneSelection = true;
                    }
                }
            }
            catch (Exception) { }
        }
    }
}
