using System;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using Ninject;
using Premium.Exceptions;
using Premium.Handlers.GUS;
using Premium.Models.SAP;
using Premium.PRService;
using Premium.Utilities;
using SyroRix.Data.Enumerators;

namespace Premium.Services
{
    /// <summary>
    /// Client of the GUS lookup service (endpoint "PRService.ICTGusService" in App.config). An
    /// unreachable service or a fault raises CTServiceUnavailable.
    /// </summary>
    public class GUSService
    {
        IKernel kernel;

        public GUSService(IKernel kernel)
        {
            this.kernel = kernel;
        }

        public bool IsCaptchaRequired()
        {
            return Call(c => c.IsCaptchaRequired());
        }

        /// <summary>
        /// The captcha picture as base64 text.
        /// </summary>
        public string GetCaptchaImageString()
        {
            return Call(c => c.GetCaptchaImageString());
        }

        public bool ConfirmCaptcha(string captcha)
        {
            return Call(c => c.ConfirmCaptcha(captcha ?? ""));
        }

        /// <summary>
        /// The search result XML (root/dane). Throws NoCompanyFound when it names no entity.
        /// </summary>
        public string DaneSzukaj(string id, IdType type)
        {
            var report = Call(c => c.DaneSzukaj(id, type));
            var xml = string.IsNullOrWhiteSpace(report) ? null : XDocument.Parse(report);
            // The service answers "not found" with an ErrorCode element.
            if (xml == null || xml.Descendants("ErrorCode").Any() || !xml.Descendants("Regon").Any(r => !string.IsNullOrWhiteSpace(r.Value)))
                throw new NoCompanyFound();
            return report;
        }

        /// <summary>
        /// The XML of one GUS report, e.g. "PublDaneRaportPrawna", for a REGON.
        /// </summary>
        public string GetReport(string regon, string reportName)
        {
            return Call(c => c.GetReport(regon, reportName));
        }

        /// <summary>
        /// Searches by NIP or REGON and builds the company from the report its kind of entity has.
        /// </summary>
        public GusCompany GetReport(string id, IdType type)
        {
            return kernel.Get<ReportHandler>().CreateGusCompany(id, type);
        }

        private static T Call<T>(Func<CTGusServiceClient, T> call)
        {
            var client = new CTGusServiceClient();
            try
            {
                var result = call(client);
                client.Close();
                return result;
            }
            catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException)
            {
                client.Abort();
                ErrorLogger.LogEx(ex, "GUS");
                throw new CTServiceUnavailable();
            }
        }
    }
}
