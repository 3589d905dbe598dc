/*
 * Turns an id into a GusCompany in two steps. It first runs a GUS search, then hands the work to
 * the IJednostkaHandler that matches the type of the entity found. The handler is chosen by
 * rebinding IJednostkaHandler on the shared Ninject kernel. Because of this, the binding left by
 * the last call affects any later resolution of that interface elsewhere.
 */
using Ninject;
using Premium.Data.GUS;
using Premium.Services;
using SyroRix.Data.Enumerators;
using SyroRix.Data.Tools;
using System.Linq;
using System.Xml;

namespace Premium.Handlers.GUS
{
    public class ReportHandler
    {
        private XmlDocument xml;
        private IKernel kernel { get; set; }

        public ReportHandler(IKernel kernel)
        {
            this.kernel = kernel;
            // Binds the legal-entity handler as the default, which stays in use when the search
            // type is neither Item0 nor Item1.
            kernel.Bind<IJednostkaHandler>().To<JednostkaPrawnaHandler>();
        }

        public DaneSzukajdane GetDaneSzukajReport(string id, IdType type)
        {
            xml = new XmlDocument();

            var report = kernel.Get<Services.GUSService>().DaneSzukaj(id, type);
            report = report.Replace("root", "DaneSzukaj");
            xml.LoadXml(report);

            var _user = Deserialization.Deserialize(xml, typeof(DaneSzukaj)) as DaneSzukaj;
            // Takes the first match. An empty result gives null, and CreateGusCompany then fails
            // when it reads dane.Typ.
            return _user.dane.FirstOrDefault();
        }
        public Premium.Models.SAP.GusCompany CreateGusCompany(string id, IdType type)
        {
            DaneSzukajdane dane = GetDaneSzukajReport(id, type);
            if (dane.Typ == rootDaneTyp.Item0)
            {
                kernel.Rebind<IJednostkaHandler>().To<JednostkaPrawnaHandler>().WithConstructorArgument<IKernel>(kernel);
            }
            if (dane.Typ == rootDaneTyp.Item1)
            {
                // silosID is injected as a property so the person handler knows which activity
                // report to fetch.
                kernel.Rebind<IJednostkaHandler>().To<JednostkaFizycznaHandler>().WithConstructorArgument<IKernel>(kernel).WithPropertyValue("silosID", dane.SilosID);
            }

            return kernel.Get<IJednostkaHandler>().CreateGusCompany(dane.Regon);
        }
    }
}
