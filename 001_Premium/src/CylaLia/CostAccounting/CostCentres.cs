/*
 * A plain data holder with three string codes and three double amounts.
 */
namespace CylaLia.CostAccounting
{
    class CostCentres
    {
        public string PrcCode { get; set; }
        public string AcctCode { get; set; }
        public string ContrAcct { get; set; }
        public double Percent { get; set; }
        public double PrcValue { get; set; }
        public double Total { get; set; }
    }
}
