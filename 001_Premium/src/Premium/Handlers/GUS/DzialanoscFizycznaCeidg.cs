/*
 * Fetches the GUS report PublDaneRaportDzialalnoscFizycznejCeidg for a REGON and renames root so
 * the XML deserializes as RaportDzialnoscFizycznaCeidg. FillCompany then copies the name, REGON,
 * registry number and seat address onto a GusCompany. Unlike the other IDzialanoscFizyczna
 * implementations, it folds the building and premises numbers into Street.
 */
using Ninject;
using Premium.Data.GUS;
using Premium.Models.SAP;
using Premium.Services;
using SyroRix.Data.Reports;
using SyroRix.Data.Tools;
using System.Xml;

namespace Premium.Handlers.GUS
{
    public class DzialanoscFizycznaCeidg : IDzialanoscFizyczna
    {
        private IKernel kernel;
        public DzialanoscFizycznaCeidg(IKernel kernel)
        {
            this.kernel = kernel;
        }

        public RaportDzialnoscFizycznaCeidgDane PobierzDane(string regon)
        {
            var xdoc = new XmlDocument();
            var report = kernel.Get<GUSService>().GetReport(regon, "PublDaneRaportDzialalnoscFizycznejCeidg");
            // The replacement text must match the RaportDzialnoscFizycznaCeidg type used below;
            // otherwise the as cast returns null and reading dane throws.
            report = report.Replace("root", "RaportDzialnoscFizycznaCeidg");
            xdoc.LoadXml(report);
            var raport = Deserialization.Deserialize(xdoc, typeof(RaportDzialnoscFizycznaCeidg)) as RaportDzialnoscFizycznaCeidg;
            return raport.dane;
        }

        public void FillCompany(ref GusCompany company, string regon)
        {
            var daneDzialalosci = PobierzDane(regon);
            company.Name = daneDzialalosci.fiz_nazwa;
            company.Regon = daneDzialalosci.fiz_regon9;
            company.KRS = daneDzialalosci.fizC_numerwRejestrzeEwidencji;
            company.PostOffice = daneDzialalosci.fiz_adSiedzMiejscowoscPoczty_Nazwa;
            company.PostalCode = daneDzialalosci.fiz_adSiedzKodPocztowy;
            company.Country = daneDzialalosci.fiz_adSiedzKraj_Nazwa;
            company.County = daneDzialalosci.fiz_adSiedzPowiat_Nazwa;
            // Example: street X, building 5 and premises 3 give Street "X 5 lok. 3". With an empty
            // or null premises number the result is "X 5". A null street or building number is
            // concatenated as empty text.
            var numerlokalu = (!string.IsNullOrEmpty(daneDzialalosci.fiz_adSiedzNumerLokalu)) ? (" lok. " + daneDzialalosci.fiz_adSiedzNumerLokalu) : "";
            company.Street = daneDzialalosci.fiz_adSiedzUlica_Nazwa + " " + daneDzialalosci.fiz_adSiedzNumerNieruchomosci + numerlokalu;
            company.Voivodeship = daneDzialalosci.fiz_adSiedzWojewodztwo_Nazwa;
            company.Borough = daneDzialalosci.fiz_adSiedzGmina_Nazwa;
            company.City = daneDzialalosci.fiz_adSiedzMiejscowosc_Nazwa;
        }
    }
}
