/*
 * Reads ObjectsDictionary.xml from the current directory into a map from form type to the line
 * tables and fields listed for it. Each child of the root element must carry a FormType attribute.
 * Each of that element's children must carry a Table attribute, and its inner text gives the field
 * name.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UserFieldsUpdater.Documents;

namespace UserFieldsUpdater
{
    public class ObjectsDictionary
    {
        private struct ObjectLine
        {
            public string LineObject;
            public string Field;
        }

        private List<ObjectLine> objectLineList;
        private ObjectLine objectLine;

        /// <summary>
        /// Keyed by FormType. If a FormType appears twice in the XML, Add throws and the
        /// constructor fails.
        /// </summary>
        private Dictionary<string, List<ObjectLine>> objectsDictionary = new Dictionary<string, List<ObjectLine>>();

        public ObjectsDictionary()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(System.Environment.CurrentDirectory + @"\UI\Forms\Custom\UserFieldsUpdater\ObjectsDictionary.xml");

            var nodeList = xmlDocument.SelectNodes("/Objects/Object");

            foreach (XmlNode objectNode in xmlDocument.DocumentElement)
            {
                string formTypeValue = objectNode.Attributes["FormType"].Value;
                // A new list is created for each object node, so no two form types share a list of
                // lines.
                objectLineList = new List<ObjectLine>();

               
                foreach (XmlNode objectLinesNode in objectNode.ChildNodes)
                {
                    objectLine = new ObjectLine();

                    objectLine.LineObject = objectLinesNode.Attributes["Table"].Value;
                    objectLine.Field = objectLinesNode.InnerText;

                    objectLineList.Add(objectLine);                    
                }
                objectsDictionary.Add(formTypeValue, objectLineList);
            }
        }
    }
}
