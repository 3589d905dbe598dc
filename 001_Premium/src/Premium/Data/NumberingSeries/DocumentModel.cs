/*
 * Value holder for one document entry (object code, display name and product tag), with equality
 * operators that compare all three strings by value.
 */
namespace Premium.Data.NumberingSeries
{
    public class DocumentModel
    {
        public string ObjectCode { get; set; }
        public string ObjectName { get; set; }
        public string ProductAssociation { get; set; }


        /// <summary>
        /// Arguments come in the order name, code, product, unlike the property order, so swapping
        /// the first two stores the name as the code.
        /// </summary>
        public DocumentModel(string name, string code, string prod)
        {
            this.ObjectCode = code;
            this.ObjectName = name;
            this.ProductAssociation = prod;
        }

        public static bool operator ==(DocumentModel left, DocumentModel right)
        {
            return left.ObjectCode == right.ObjectCode && left.ObjectName == right.ObjectName && left.ProductAssociation == right.ProductAssociation;
        }
        public static bool operator !=(DocumentModel left, DocumentModel right)
        {
            return left.ObjectCode != right.ObjectCode || left.ObjectName != right.ObjectName || left.ProductAssociation != right.ProductAssociation;
        }
    }
}
