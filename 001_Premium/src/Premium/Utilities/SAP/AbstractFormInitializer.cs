/*
 * Base for loading a SAP Business One form from an XML definition file and preparing it before the
 * user sees it. LoadForm first edits the XML: it hides the form, adds a 1x1 size-marker item at
 * the client width and height, and suffixes the uid with a shared static counter. It then sends
 * the XML through LoadBatchActions, looks the form up by that uid, turns on automatic folder pane
 * selection and calls the subclass's InitializeForm. Only after that is the form shown, and two
 * background tasks then merge extra columns into the static translations dictionary and register
 * the form with FormResizer. The counter, translations and VisualBehaviour are static and shared
 * by every subclass.
 */
using CylaLia.Core.Connection;
using CylaLia.Core.UI.Resizing;
using Ninject;
using Premium.Connections;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

namespace Premium.Utilities.SAP
{
    public abstract class AbstractFormInitializer
    {
        /// <summary>
        /// LoadForm appends this to each form uid and then increments it, across all subclasses, so
        /// two loads of a file with uid frm get frm0 and frm1.
        /// </summary>
        protected static int counter = 0;

        /// <summary>
        /// Dictionary containing Dictionary of [fromType,[lang, string of xml]]  xmls with translations
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> translations = new Dictionary<string, Dictionary<string, string>>();

        public class FormModeVisualChange
        {
            public string FormType { get; set; }

            public string GoToFindModeItemUID { get; set; }

            public string GoToAddModeItemUID { get; set; }
        }

        public static Dictionary<string, FormModeVisualChange> VisualBehaviour = new Dictionary<string, FormModeVisualChange>();

        private XmlDocument xmlDoc;
        /// <summary>
        /// This flag and StoreXMLFile together decide whether LoadForm schedules UpdateFormXML.
        /// Both are false unless a subclass sets them, so the update runs only when StoreXMLFile is
        /// true and this stays false.
        /// </summary>
        protected bool LoadedFromDictionary = false;
        protected bool StoreXMLFile;
        /// <summary>
        /// After LoadForm this holds the counter-suffixed uid, not the uid from the file, and
        /// FixXmlData writes this value into batch XML.
        /// </summary>
        protected string formUID;
        protected FormResizer formresizer;

        /// <summary>
        /// Form files must carry the uid, FormType, client_width and client_height attributes,
        /// because LoadForm and PutSizeMarker read the values of these nodes directly.
        /// </summary>
        protected const string UIDPath = "Application/forms/action/form/@uid";
        protected const string formTypePath = "Application/forms/action/form/@FormType";
        protected const string clinetWidthPath = "Application/forms/action/form/@client_width";
        protected const string clientHeightPath = "Application/forms/action/form/@client_height";

        protected const string ActiveItemFormPath = "Application/forms/action/form/ActiveItem";
        protected const string ActiveItemFindFormPath = "Application/forms/action/form/ActiveItem/@FindDefaultItemUID";
        protected const string ActiveItemAddFormPath = "Application/forms/action/form/ActiveItem/@AddDefaultItemUID";
        protected const string FormVisiblePath = "Application/forms/action/form/@visible";

        protected SAPbouiCOM.Application application;

        private string pathToFormXML;

        public abstract string FormName { get; }

        protected IKernel kernel;

        /// <summary>
        /// The kernel must be able to resolve SAPConnection; its application is captured once and
        /// used for every load by this instance.
        /// </summary>
        public AbstractFormInitializer(IKernel kernel)
        {
            this.kernel = kernel;
            application = this.kernel.Get<SAPConnection>().application;
        }

        /// <summary>
        /// The order matters: the XML is hidden and marked before the uid changes and the batch
        /// load runs, and InitializeForm works on the still-hidden form, which is shown only
        /// afterwards. A failed batch load is rethrown wrapped in a new exception that carries the
        /// same message.
        /// </summary>
        public virtual SAPbouiCOM.Form LoadForm(string pathToFormXML)
        {
            xmlDoc = new XmlDocument();
            xmlDoc.Load(pathToFormXML);
            MakeNotVisible(ref xmlDoc);
            PutSizeMarker(ref xmlDoc);

            var formUID = xmlDoc.SelectSingleNode(UIDPath).Value;
            var FormType = xmlDoc.SelectSingleNode(formTypePath).Value;

            xmlDoc.SelectSingleNode(UIDPath).Value = formUID + counter++; // for avoid duplication

            // The local formUID above keeps the uid from the file. The field gets the suffixed
            // value, which is what Forms.Item looks up below.
            this.formUID = xmlDoc.SelectSingleNode(UIDPath).Value;
            var xmlDocOuterXML = xmlDoc.DocumentElement.OuterXml;

            var lang = application.Language.ToString();
            var preXmlData = "";

            // preXmlData is empty, so FixXmlData returns an empty string and the else branch loads
            // the edited file XML.
            var xmlData = FixXmlData(preXmlData);

            try
            {
                if (!String.IsNullOrEmpty(xmlData))
                    application.LoadBatchActions(ref xmlData);
                else
                    application.LoadBatchActions(ref xmlDocOuterXML);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            // The form just loaded, by its unique uid, also when other instances of FormName are open.
            SAPbouiCOM.Form frm = application.Forms.Item(this.formUID);

            // Folders get automatic pane selection before InitializeForm runs, so subclass code
            // already sees that setting.
            FolderInitializer.Initialize(frm);

            InitializeForm(frm);

            // This task reads the live form with GetAsXML and changes only the translations entry
            // for this form type and language.
            if (StoreXMLFile && !LoadedFromDictionary)
            {
                Task t = new System.Threading.Tasks.Task(() =>
                {
                    UpdateFormXML(frm, lang);
                });
                t.Start();
            }
            // Errors from showing the form or enabling format search are swallowed, so LoadForm
            // still returns the form.
            try
            {
                if (!frm.Visible)
                    frm.Visible = true;

                frm.EnableFormatSearch();
            }
            catch (Exception)
            {
            }

            // Registration with FormResizer and any scaling data are applied on a background task.
            // LoadForm returns without waiting for it, and any failure inside the task is ignored.
            Task task = new System.Threading.Tasks.Task(() =>
            {
                try
                {
                    FormResizer.AddForm(frm);

                    List<Control> scalingData = GetScalingData();

                    if (scalingData != null)
                    {
                        FormResizer.LoadScalingData(frm, scalingData);
                    }

                }
                catch { }
            });

            task.Start();

            return frm;
        }

        /// <summary>
        /// Among open forms whose TypeEx equals formType, returns the one with the highest
        /// TypeCount; for example, counts 1 and 3 return the form with 3. With no match it returns
        /// the active form, and a null or empty type throws.
        /// </summary>
        private SAPbouiCOM.Form GetForm(string formType)
        {
            if (String.IsNullOrEmpty(formType))
                throw new Exception("Invalid form type.");

            var enumerator = ConnectionHolder.Application.Forms.GetEnumerator();
            List<Tuple<string, int>> uniqueIds = new List<Tuple<string, int>>();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                var frmTmp = enumerator.Current as SAPbouiCOM.Form;
                if (frmTmp.TypeEx == formType)
                {
                    uniqueIds.Add(new Tuple<string, int>(frmTmp.UniqueID, frmTmp.TypeCount));
                }
            }
            if (uniqueIds.Count > 0)
                return ConnectionHolder.Application.Forms.Item(uniqueIds.FirstOrDefault(p => p.Item2 == uniqueIds.Max(k => k.Item2)).Item1);
            return ConnectionHolder.Application.Forms.ActiveForm;
        }

        /// <summary>
        /// Sets the visible attribute to 0 so that the batch load creates the form hidden. It tries
        /// the path as written and then in lower case, so the attribute must exist under one of the
        /// two spellings.
        /// </summary>
        private void MakeNotVisible(ref XmlDocument doc)
        {
            XmlNode node = doc.SelectSingleNode(FormVisiblePath);
            if (node == null)
                node = doc.SelectSingleNode(FormVisiblePath.ToLower(CultureInfo.InvariantCulture));

            node.Value = "0";
        }

        /// <summary>
        /// Hides the first form element that has a visible attribute. A document without one throws
        /// here, which UpdateFormXML catches.
        /// </summary>
        private void MakeNotVisible(ref XDocument doc)
        {
            doc.Descendants().FirstOrDefault(p => p.Name.LocalName == "form" && p.Attribute("visible") != null).Attribute("visible").Value = "0";
        }

        /// <summary>
        /// Appends an invisible 1x1 item with uid smarker and type 4 to the form's items action
        /// node. For example, client_width 600 and client_height 400 place it at left 600 and top
        /// 400.
        /// </summary>
        private void PutSizeMarker(ref XmlDocument doc)
        {
            var width = doc.SelectSingleNode(clinetWidthPath).Value;
            var heigth = doc.SelectSingleNode(clientHeightPath).Value;
            string pathToition = "Application/forms/action/form/items/action";

            var sizeMarkerItem = new XElement("item");

            var SizeMarker = doc.SelectSingleNode(pathToition);

            XmlNode item = doc.CreateNode(XmlNodeType.Element, "item", doc.NamespaceURI);
            XmlAttribute uid = doc.CreateAttribute("uid"); uid.Value = "smarker"; item.Attributes.Append(uid);
            XmlAttribute left = doc.CreateAttribute("left"); left.Value = width; item.Attributes.Append(left);
            XmlAttribute top = doc.CreateAttribute("top"); top.Value = heigth; item.Attributes.Append(top);
            XmlAttribute type = doc.CreateAttribute("type"); type.Value = "4"; item.Attributes.Append(type);
            XmlAttribute widthInside = doc.CreateAttribute("width"); widthInside.Value = "1"; item.Attributes.Append(widthInside);
            XmlAttribute heightInside = doc.CreateAttribute("height"); heightInside.Value = "1"; item.Attributes.Append(heightInside);
            XmlAttribute visibleInside = doc.CreateAttribute("visible"); visibleInside.Value = "0"; item.Attributes.Append(visibleInside);
            SizeMarker.AppendChild(item);
        }

        /// <summary>
        /// Returns an empty string for empty input. Otherwise it sets the uid to the current
        /// formUID field, removes the ActiveItem element and returns the rewritten XML.
        /// </summary>
        private string FixXmlData(string xmlData)
        {
            if (string.IsNullOrEmpty(xmlData))
                return "";

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlData);
            doc.SelectSingleNode(UIDPath).Value = formUID;
            var activeItem = doc.SelectSingleNode(ActiveItemFormPath);
            if (activeItem != null)
                activeItem.ParentNode.RemoveChild(activeItem);
            return doc.OuterXml;
        }

        /// <summary>
        /// Adds datatable, matrix and grid columns that the live form has but the stored translated
        /// XML lacks. New columns follow the last existing column of the same owner, in order. Any
        /// error, including a missing dictionary entry, leaves the translations unchanged.
        /// </summary>
        private void UpdateFormXML(SAPbouiCOM.Form frm, string lang)
        {
            try
            {

                // Looks up the stored XML by form TypeEx and then by language; a missing key
                // throws and is caught below.
                var originalxml = XDocument.Parse(translations[frm.TypeEx][lang]);
                var newxml = XDocument.Parse(frm.GetAsXML());
                MakeNotVisible(ref newxml);

                foreach (var newdatatable in newxml.Descendants().Where(p => p.Name.LocalName.Equals("datatable", StringComparison.InvariantCultureIgnoreCase)))
                {
                    string datatableuid = newdatatable.Attribute("Uid").Value;
                    // Each live datatable must exist in the stored XML with the same Uid;
                    // otherwise the null result throws and nothing is saved.
                    var originaldatatable = originalxml.Descendants().FirstOrDefault(p => p.Name.LocalName == newdatatable.Name.LocalName && p.Attribute("Uid").Value == datatableuid);
                    var lastColumnOriginalXml = originaldatatable.Descendants().LastOrDefault(p => p.Name.LocalName.Equals("Column", StringComparison.InvariantCultureIgnoreCase));
                    foreach (var newcolumn in newdatatable.Descendants().Where(p => p.Name.LocalName.Equals("Column", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        string uid = newcolumn.Attribute("Uid").Value;
                        if (originaldatatable.Descendants().FirstOrDefault(p => p.Name.LocalName == newcolumn.Name.LocalName && p.Attribute("Uid") != null && p.Attribute("Uid").Value == uid) == null)//when column not found
                        {
                            // Moving the pointer onto the inserted element keeps the live order:
                            // with stored columns A and B and new columns C and D, the result is
                            // A, B, C, D.
                            lastColumnOriginalXml.AddAfterSelf(newcolumn);
                            lastColumnOriginalXml = (XElement)lastColumnOriginalXml.NextNode;
                        }
                    }
                }

                // Items whose type attribute is "127" hold column elements keyed by a lowercase
                // uid attribute.
                foreach (var mtx in newxml.Descendants().Where(p => p.Name.LocalName == "item" && p.Attribute("type") != null && p.Attribute("type").Value == "127"))
                {
                    string matrixuid = mtx.Attribute("uid").Value;
                    var originalMatrix = originalxml.Descendants().FirstOrDefault(p => p.Name.LocalName == mtx.Name.LocalName && p.Attribute("uid").Value == matrixuid);
                    var lastColumnOriginalXml = originalMatrix.Descendants().LastOrDefault(p => p.Name.LocalName.Equals("column", StringComparison.InvariantCultureIgnoreCase));
                    foreach (var newcolumn in mtx.Descendants().Where(p => p.Name.LocalName.Equals("column", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        string uid = newcolumn.Attribute("uid").Value;
                        if (originalMatrix.Descendants().FirstOrDefault(p => p.Name.LocalName == newcolumn.Name.LocalName && p.Attribute("uid") != null && p.Attribute("uid").Value == uid) == null) //when column not found
                        {
                            lastColumnOriginalXml.AddAfterSelf(newcolumn);
                            lastColumnOriginalXml = (XElement)lastColumnOriginalXml.NextNode;
                        }
                    }
                }

                // Items whose type attribute is "128" hold GridColumn elements, keyed by UniqueID
                // instead.
                foreach (var mtx in newxml.Descendants().Where(p => p.Name.LocalName == "item" && p.Attribute("type") != null && p.Attribute("type").Value == "128"))
                {
                    string matrixuid = mtx.Attribute("uid").Value;
                    var originalMatrix = originalxml.Descendants().FirstOrDefault(p => p.Name.LocalName == mtx.Name.LocalName && p.Attribute("uid").Value == matrixuid);
                    var lastColumnOriginalXml = originalMatrix.Descendants().LastOrDefault(p => p.Name.LocalName.Equals("GridColumn", StringComparison.InvariantCultureIgnoreCase));
                    foreach (var newcolumn in mtx.Descendants().Where(p => p.Name.LocalName.Equals("GridColumn", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        string uid = newcolumn.Attribute("UniqueID").Value;
                        if (originalMatrix.Descendants().FirstOrDefault(p => p.Name.LocalName == newcolumn.Name.LocalName && p.Attribute("UniqueID") != null && p.Attribute("UniqueID").Value == uid) == null)//when column not found
                        {
                            lastColumnOriginalXml.AddAfterSelf(newcolumn);
                            lastColumnOriginalXml = (XElement)lastColumnOriginalXml.NextNode;
                        }
                    }
                }

                // Reached only if all three passes succeed, so a partly merged document is never
                // saved.
                translations[frm.TypeEx][lang] = originalxml.ToString();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Subclasses override this to supply controls for FormResizer.LoadScalingData. The default
        /// empty list is still passed on, while returning null skips that call.
        /// </summary>
        public virtual List<Control> GetScalingData()
        {
            return new List<Control>(1);
        }

        public void SetPathToFormXML(string path)
        {
            this.pathToFormXML = path;
        }

        /// <summary>
        /// Called by LoadForm once the form exists and its folders are set, while the form is still
        /// hidden.
        /// </summary>
        public abstract void InitializeForm(SAPbouiCOM.Form form);
    }
}
