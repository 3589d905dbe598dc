/*
 * Holds one business partner's tax data as plain get/set properties: a card code, a tax number,
 * four status strings, a line number and an attached ViesInput.
 */
namespace Premium.Data.Structs
{
    public class BussinesPartnerTaxItem
    {
        private string cardCode;

        private string licTradNum;

        private string vatPLStat;

        private string vatUEStat;

        private string vatPLStatU;

        private string vatUEStatU;

        /// <summary>
        /// Held by reference and null until assigned, so readers must check it before use. Edits
        /// made through it change the shared ViesInput object.
        /// </summary>
        private ViesInput viesInput;

        /// <summary>
        /// Defaults to 0, which cannot be told apart from a row explicitly numbered 0.
        /// </summary>
        private int lineNum;

        public ViesInput ViesInput
        {
            get { return viesInput; }
            set { viesInput = value; }
        }

        public string CardCode
        {
            get { return cardCode; }
            set { cardCode = value; }
        }

        public string LicTradNum
        {
            get { return licTradNum; }
            set { licTradNum = value; }
        }

        public string VatPLStat
        {
            get { return vatPLStat; }
            set { vatPLStat = value; }
        }

        public string VatUEStat
        {
            get { return vatUEStat; }
            set { vatUEStat = value; }
        }

        public string VatPLStatU
        {
            get { return vatPLStatU; }
            set { vatPLStatU = value; }
        }

        public string VatUEStatU
        {
            get { return vatUEStatU; }
            set { vatUEStatU = value; }
        }

        public int LineNum
        {
            get { return lineNum; }
            set { lineNum = value; }
        }
    }
}
