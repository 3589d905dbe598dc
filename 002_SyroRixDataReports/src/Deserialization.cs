namespace SyroRix.Data.Tools
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    public static class Deserialization
    {
        /// <summary>Reads the document's root element as an object of the given XmlSerializer class.</summary>
        public static object Deserialize(XmlDocument document, Type type)
        {
            using (var reader = new XmlNodeReader(document.DocumentElement))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }
    }
}
