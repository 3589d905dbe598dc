/*
 * Looks up a VAT number through a VIES check service and returns the model it produces. The
 * service instance comes from a factory for the REST type. It is stored in a static field, so all
 * instances share it and it is created on the first call. When the configured requester has both a
 * country code and a VAT number, they are sent with the query. Failed calls are retried after a
 * pause, and the error is rethrown once the retry limit is reached.
 */
using System;
using System.Threading;
using Ninject;
using Premium.Data;
using Premium.Data.Enumerations;
using Premium.Data.Structs;
using Premium.Models;
using Premium.Utilities;
using SAPbouiCOM;
using VIESCheckVatService;

namespace Premium.Services
{
    public class VIESService
    {
        public static string MS_MAX_CONCURRENT_REQ = "MS_MAX_CONCURRENT_REQ";
        IKernel kernel;
        static IVIESCheckVatService iCheckVatService;
        public VIESService(IKernel kernel)
        {
            this.kernel = kernel;
        }
        public VIESCheckVatService.VIESVatModel GetVIESVatModel(string countryCode, string vatNumber, int maxRetries = 6)
        {
            if (iCheckVatService == null)
            {
                iCheckVatService = VIESCheckServiceFactory.getService(ServiceType.REST);
            }
            VIESCheckVatService.VIESVatModel model = null;
            // The requester is read once, before the loop, and the same value is used on every
            // retry.
            RequesterNIP requester = kernel.Get<PremiumConfService>().RequesterNIP;
            bool GoNext = false;
            int iRetry = 0;
            do
            {
                try
                {
                    // Input with an empty country or VAT number, or a VAT number shorter than 8
                    // characters, returns a model built with a false flag and empty strings,
                    // without calling the service. This return exits the loop at once.
                    if (string.IsNullOrEmpty(countryCode) || string.IsNullOrEmpty(vatNumber) || vatNumber.Length < 8)
                    {
                        ErrorLogger.LogInfo(string.Format("Invalid VAT number: {0}", vatNumber));
                        return new VIESCheckVatService.VIESVatModel(countryCode, vatNumber, new DateTime(), false, string.Empty, string.Empty, string.Empty);
                    }
                    ErrorLogger.LogInfo(string.Format("GetVIESVatModel: ({0}-{1})", countryCode, vatNumber));
                    if (requester != null && !string.IsNullOrEmpty(requester.RequesterCountryCode) && !string.IsNullOrEmpty(requester.RequesterVatNumber))
                    {
                        model = iCheckVatService.getDetailVAT(countryCode, vatNumber, requester.RequesterCountryCode, requester.RequesterVatNumber);
                    }
                    else
                    {
                        model = iCheckVatService.getDetailVAT(countryCode, vatNumber);
                    }
                    GoNext = true;
                }
                catch (Exception e)
                {
                    iRetry += 1;
                    // With the default maxRetries of 6, five failures each wait 2 seconds (10
                    // seconds in all), and the sixth failure throws. The full exception is only
                    // logged; the new exception carries only its message.
                    if (iRetry == maxRetries)
                    {
                        ErrorLogger.LogInfo(String.Format("Wystąpił błąd w trakcie sprawdzania w VIES: ({0})", e));
                        throw new Exception(e.Message);
                    }
                    Thread.Sleep(2000);
                }
            } while (!GoNext);
            return model;
        }
    }
}
