// Stand-in of the VIESCheckVatService client library: a REST client to the VIES "check-vat-number"
// endpoint whose base URL is the appSetting "VIESRestUrl" of the running exe; a VIES error code in the
// answer becomes the exception message.
using System;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VIESCheckVatService
{
	public enum ServiceType
	{
		REST
	}

	public interface IVIESCheckVatService
	{
		VIESVatModel getDetailVAT(string countryCode, string vatNumber);
		VIESVatModel getDetailVAT(string countryCode, string vatNumber, string requesterCountryCode, string requesterVatNumber);
	}

	public static class VIESCheckServiceFactory
	{
		public static IVIESCheckVatService getService(ServiceType type)
		{
			return new VIESRestService(ConfigurationManager.AppSettings["VIESRestUrl"]);
		}
	}

	public class VIESVatModel
	{
		public VIESVatModel(string countryCode, string vatNumber, DateTime requestDate, bool valid, string name, string address, string requestIdentifier)
		{
			CountryCode = countryCode;
			VatNumber = vatNumber;
			RequestDate = requestDate;
			Valid = valid;
			Name = name;
			Address = address;
			RequestIdentifier = requestIdentifier;
		}

		public string CountryCode { get; }
		public string VatNumber { get; }
		public DateTime RequestDate { get; }
		public bool Valid { get; }
		public string Name { get; }
		public string Address { get; }
		public string RequestIdentifier { get; }
	}

	class VIESRestService : IVIESCheckVatService
	{
		static readonly HttpClient http = new HttpClient();
		readonly string url;

		public VIESRestService(string baseUrl)
		{
			if (string.IsNullOrEmpty(baseUrl))
				throw new ConfigurationErrorsException("appSettings VIESRestUrl is not set");
			url = baseUrl.TrimEnd('/') + "/check-vat-number";
		}

		public VIESVatModel getDetailVAT(string countryCode, string vatNumber)
		{
			return getDetailVAT(countryCode, vatNumber, null, null);
		}

		public VIESVatModel getDetailVAT(string countryCode, string vatNumber, string requesterCountryCode, string requesterVatNumber)
		{
			var request = new JObject
			{
				["countryCode"] = countryCode,
				["vatNumber"] = vatNumber,
				["requesterMemberStateCode"] = requesterCountryCode,
				["requesterNumber"] = requesterVatNumber
			};
			var answer = http.PostAsync(url, new StringContent(request.ToString(Formatting.None), Encoding.UTF8, "application/json")).Result;
			var body = answer.Content.ReadAsStringAsync().Result;
			JObject json;
			try { json = JObject.Parse(body); }
			catch (JsonException) { throw new Exception(answer.IsSuccessStatusCode ? "SERVICE_UNAVAILABLE" : $"HTTP {(int)answer.StatusCode}"); }
			var error = (json["errorWrappers"] as JArray)?.Select(e => (string)e["error"]).FirstOrDefault();
			if (error != null)
				throw new Exception(error);
			if (!answer.IsSuccessStatusCode)
				throw new Exception("SERVICE_UNAVAILABLE");
			return new VIESVatModel((string)json["countryCode"], (string)json["vatNumber"], (DateTime?)json["requestDate"] ?? DateTime.Now,
				(bool?)json["valid"] ?? false, (string)json["name"], (string)json["address"], (string)json["requestIdentifier"]);
		}
	}
}
