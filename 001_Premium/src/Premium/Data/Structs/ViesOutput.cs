/*
 * Bundles a result code, a request identifier and response text with the BussinesPartnerTaxItem
 * they relate to. Every member is null until assigned. The item is held by reference, so changes
 * made through it are visible to every holder.
 */
namespace Premium.Data.Structs
{
    public class ViesOutput
    {
        private string code;

        private string requestIdentifier;

        private string requestResponse;

        private BussinesPartnerTaxItem bussinesPartnerTaxItem;


        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        public string RequestIdentifier
        {
            get { return requestIdentifier; }
            set { requestIdentifier = value; }
        }

        public string RequestResponse
        {
            get { return requestResponse; }
            set { requestResponse = value; }
        }

        public BussinesPartnerTaxItem BussinesPartnerTaxItem
        {
            get { return bussinesPartnerTaxItem; }
            set { bussinesPartnerTaxItem = value; }
        }
    }
}
