using System;
using System.Collections.Generic;

namespace CylaLia.Core.UI.Resizing
{
    /// <summary>
    /// One item to keep in proportion with its form when the form is resized.
    /// </summary>
    public class Control
    {
        public string ItemUID { get; set; }
        public bool ScaleLeft { get; set; }
        public bool ScaleTop { get; set; }
        public bool ScaleWidth { get; set; }
        public bool ScaleHeight { get; set; }
    }

    /// <summary>
    /// Keeps, per form uid, the designed size (the hidden "smarker" item that the form loader puts
    /// at client width and height) and the items to scale.
    /// </summary>
    public class FormResizer
    {
        class FormScaling
        {
            public int Width;
            public int Height;
            public List<Control> Controls = new List<Control>();
        }

        static readonly Dictionary<string, FormScaling> forms = new Dictionary<string, FormScaling>();

        public static void AddForm(SAPbouiCOM.Form form)
        {
            SAPbouiCOM.Item marker = null;
            try
            {
                marker = form.Items.Item("smarker");
                lock (forms)
                    forms[form.UniqueID] = new FormScaling { Width = marker.Left, Height = marker.Top };
            }
            finally
            {
                Premium.Utilities.SAP.Memory.ReleaseComObject(marker);
            }
        }

        public static void LoadScalingData(SAPbouiCOM.Form form, List<Control> controls)
        {
            lock (forms)
                forms[form.UniqueID].Controls = controls;
        }
    }
}
