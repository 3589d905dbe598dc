/*
 * Fetches the GUS report PublDaneRaportDzialalnoscFizycznejRolnicza for a REGON and renames root
 * so the XML deserializes as RaportDzialanoscFizycznaRolnicza. FillCompany then copies the name,
 * REGON and seat address onto a GusCompany. It follows the same steps as the other
 * IDzialanoscFizyczna implementations but sets fewer fields.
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
    public class DzialalnoscFizycznaRolnicza : IDzialanoscFizyczna
    {
        private IKernel kernel;

        public DzialalnoscFizycznaRolnicza(IKernel kernel)
        {
            this.kernel = kernel;
        }

        public RaportDzialanoscFizycznaRolniczaDane PobierzDane(string regon)
        {
            var xdoc = new XmlDocument();
            var report = kernel.Get<GUSService>().GetReport(regon, "PublDaneRaportDzialalnoscFizycznejRolnicza");
            report = report.Replace("root", "RaportDzialanoscFizycznaRolnicza");
            xdoc.LoadXml(report);
            var raport = Deserialization.Deserialize(xdoc, typeof(RaportDzialanoscFizycznaRolnicza)) as RaportDzialanoscFizycznaRolnicza;
            return raport.dane;
        }

        public void FillCompany(ref GusCompany company, string regon)
        {
            // Only the name, REGON and address are written. KRS, Phone, Email, Website, Fax and
            // PremisesNo keep whatever values the caller's GusCompany already had.
            var daneDzialalosci = PobierzDane(regon);
            company.Name = daneDzialalosci.fiz_nazwa;
            company.Regon = daneDzialalosci.fiz_regon9;
            company.PostOffice = daneDzialalosci.fiz_adSiedzMiejscowoscPoczty_Nazwa;
            company.PostalCode = daneDzialalosci.fiz_adSiedzKodPocztowy;
            company.Country = daneDzialalosci.fiz_adSiedzKraj_Nazwa;
            company.County = daneDzialalosci.fiz_adSiedzPowiat_Nazwa;
            // Street receives only the street name; no building or premises number is appended
            // here.
            company.Street = daneDzialalosci.fiz_adSiedzUlica_Nazwa;
            company.Voivodeship = daneDzialalosci.fiz_adSiedzWojewodztwo_Nazwa;
            company.Borough = daneDzialalosci.fiz_adSiedzGmina_Nazwa;
            company.City = daneDzialalosci.fiz_adSiedzMiejscowosc_Nazwa;
        }
    }
}
