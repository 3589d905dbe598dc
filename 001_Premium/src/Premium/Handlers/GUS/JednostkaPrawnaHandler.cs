/*
 * Builds a GusCompany for a legal entity from one GUS report. PobierzDane resolves GUSService from
 * the kernel and requests PublDaneRaportPrawna for the REGON. It renames root to
 * RaportJednostkaPrawna and deserializes the result. CreateGusCompany maps the praw_ fields onto a
 * new company flagged as not a natural person. ReportHandler binds this class as the default
 * IJednostkaHandler and rebinds to it when the search result type is Item0.
 */
using Ninject;
using Premium.Data.GUS;
using Premium.Exceptions;
using Premium.Services;
using SyroRix.Data.Reports;
using SyroRix.Data.Tools;
using System.Xml;
using SyroRix.Data.Enumerators;
using Premium.Forms.Custom.CaptchaForm;
using Premium.Handlers.IDProcessers;
using Premium.Handlers.IDProcessers.Polish;
using Premium.Models.SAP;
using Premium.Forms.SAP;
using Premium.Data.IDProcessers;
using Premium.Utilities;
using Premium.DataValidation.Polish;

namespace Premium.Handlers.GUS
{
    public class JednostkaPrawnaHandler : IJednostkaHandler
    {
        private IKernel kernel;
        public JednostkaPrawnaHandler(IKernel kernel)
        {
            this.kernel = kernel;
        }

        public RaportJednostkaPrawnaDane PobierzDane(string regon)
        {
            var xdoc = new XmlDocument();
            string report = kernel.Get<GUSService>().GetReport(regon, "PublDaneRaportPrawna");
            report = report.Replace("root", "RaportJednostkaPrawna");
            xdoc.LoadXml(report);
            // If the document does not deserialize to RaportJednostkaPrawna, the as cast gives
            // null and reading dane throws.
            var raport = SyroRix.Data.Tools.Deserialization.Deserialize(xdoc, typeof(RaportJednostkaPrawna)) as RaportJednostkaPrawna;

            return raport.dane;
        }

        public GusCompany CreateGusCompany(string regon)
        {
            var daneDzialalosci = PobierzDane(regon);
            var company = new GusCompany(isFizicPerson: false)
            {
                Name = daneDzialalosci.praw_nazwa,
                Borough = daneDzialalosci.praw_adSiedzGmina_Nazwa,
                PostalCode = daneDzialalosci.praw_adSiedzKodPocztowy,
                PostOffice = daneDzialalosci.praw_adSiedzMiejscowoscPoczty_Nazwa,
                Street = daneDzialalosci.praw_adSiedzUlica_Nazwa + " " + daneDzialalosci.praw_adSiedzNumerNieruchomosci,
                County = daneDzialalosci.praw_adSiedzPowiat_Nazwa,
                Voivodeship = daneDzialalosci.praw_adSiedzWojewodztwo_Nazwa,
                Country = daneDzialalosci.praw_adSiedzKraj_Nazwa,
                NIP = daneDzialalosci.praw_nip,
                KRS = daneDzialalosci.praw_numerWrejestrzeEwidencji,
                City = daneDzialalosci.praw_adSiedzMiejscowosc_Nazwa,
                Regon = regon,
                Phone = daneDzialalosci.praw_numerTelefonu,
                Email = daneDzialalosci.praw_adresEmail,
                Website = daneDzialalosci.praw_adresStronyinternetowej,
                Fax = daneDzialalosci.praw_numerFaksu,
                PremisesNo = daneDzialalosci.praw_adSiedzNumerLokalu
            };

            return company;
        }
    }
}
