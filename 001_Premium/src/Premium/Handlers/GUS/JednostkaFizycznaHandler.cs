/*
 * Builds a GusCompany for a natural person from two GUS lookups. PobierzDane fetches the
 * PublDaneRaportFizycznaOsoba report, which supplies the first, second and last names and the NIP.
 * CreateGusCompany then picks an IDzialanoscFizyczna by silosID, and that object adds the business
 * name, REGON and address from a second report. silosID must be set before CreateGusCompany runs;
 * ReportHandler sets it through Ninject property injection.
 */
using Ninject;
using SyroRix.Data.Enumerators;
using Premium.Data.GUS;
using Premium.Services;
using SyroRix.Data.Reports;
using SyroRix.Data.Tools;
using System.Xml;
using Premium.Models.SAP;

namespace Premium.Handlers.GUS
{
    public class JednostkaFizycznaHandler : IJednostkaHandler
    {
        private IKernel kernel;
        /// <summary>
        /// Chooses which activity report is queried: Item0 selects the CEIDG handler, Item1 the
        /// Rolnicza one and Item2 the Pozostala one. Any other value keeps the CEIDG default
        /// assigned before the switch.
        /// </summary>
        public rootDaneSilosID silosID { get; set; }
        public JednostkaFizycznaHandler(IKernel kernel)
        {
            this.kernel = kernel;
        }
        public RaportJednostkaFizycznaDane PobierzDane(string regon)
        {
            var xdoc = new XmlDocument();
            var report = kernel.Get<GUSService>().GetReport(regon, "PublDaneRaportFizycznaOsoba");
            report = report.Replace("root", "RaportJednostkaFizyczna");
            xdoc.LoadXml(report);
            var raport = Deserialization.Deserialize(xdoc, typeof(RaportJednostkaFizyczna)) as RaportJednostkaFizyczna;

            return raport.dane;
        }

        public GusCompany CreateGusCompany(string regon)
        {
            var daneDzialalosci = PobierzDane(regon);

            var company = new GusCompany(isFizicPerson: true)
            {
                FirstName = daneDzialalosci.fiz_imie1,
                SecondName = daneDzialalosci.fiz_imie2,
                Surname = daneDzialalosci.fiz_nazwisko,
                NIP = daneDzialalosci.fiz_nip,
                Regon = regon
            };
            // FillCompany later replaces Regon with fiz_regon9 from the activity report, so the
            // regon argument stored here can be overwritten.
            IDzialanoscFizyczna dzialnoscFizyczna = new DzialanoscFizycznaCeidg(kernel);
            switch (silosID)
            {
                case rootDaneSilosID.Item0:
                    dzialnoscFizyczna = new DzialanoscFizycznaCeidg(kernel);
                    break;
                case rootDaneSilosID.Item1:
                    dzialnoscFizyczna = new DzialalnoscFizycznaRolnicza(kernel);
                    break;
                case rootDaneSilosID.Item2:
                    dzialnoscFizyczna = new DzialalnoscFizycznaPozostala(kernel);
                    break;
            }
            if (dzialnoscFizyczna == null)
            {
                throw new Exceptions.NoCompanyFound();
            }
            // The second report is requested with the person report's fiz_regon9, not with the
            // regon passed in.
            dzialnoscFizyczna.FillCompany(ref company, daneDzialalosci.fiz_regon9);
            return company;
        }
    }
}
