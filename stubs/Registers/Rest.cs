// Stand-in of the outside registers: the two REST/JSON services. MF white list (api/search/nip/...)
// and VIES (check-vat-number).
using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Registers
{
	public partial class RegistersServer
	{
		static readonly string[] EuCountries = "AT BE BG CY CZ DE DK EE EL ES FI FR HR HU IE IT LT LU LV MT NL PL PT RO SE SI SK XI".Split(' ');

		static (int, string, string) Json(int status, object json) => (status, "application/json", JsonConvert.SerializeObject(json));

		static (int, string, string) WlError(int status, string code, string message) => Json(status, new { code, message });

		static string RequestId() => Guid.NewGuid().ToString("N").Substring(0, 5) + "-" + Guid.NewGuid().ToString("N").Substring(0, 7);

		/// <summary>The error answer for a malformed NIP, or null when it is well formed.</summary>
		static (int, string, string)? WlBad(string nip)
		{
			if (string.IsNullOrEmpty(nip))
				return WlError(400, "WL-112", "Pole 'NIP' nie może być puste.");
			if (nip.Length != 10)
				return WlError(400, "WL-113", "Pole 'NIP' ma nieprawidłową długość. Wymagane 10 znaków (1234567890).");
			if (!nip.All(char.IsDigit))
				return WlError(400, "WL-114", "Pole 'NIP' zawiera niedozwolone znaki. Wymagane tylko cyfry (1234567890).");
			if (!Registry.ValidNip(nip))
				return WlError(400, "WL-115", "Nieprawidłowy NIP.");
			return null;
		}

		/// <summary>search/nip/{nip}: the entity on the white list on that day.</summary>
		(int, string, string) WhiteList(string[] parts, string dateText)
		{
			if (string.IsNullOrEmpty(dateText))
				return WlError(400, "WL-101", "Pole 'data' nie może być puste.");
			if (!DateTime.TryParseExact(dateText, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day))
				return WlError(400, "WL-103", "Pole 'data' ma nieprawidłowy format.");
			if (day > DateTime.Today)
				return WlError(400, "WL-102", "Pole 'data' nie może być datą przyszłą.");
			// Only search/nip is served here; the white list's other searches, such as
			// search/bank-account, get a plain 404 from this stub.
			if (parts.Length != 3 || parts[0] != "search" || parts[1] != "nip")
				return (404, "text/plain", "Not found");
			if (WlBad(parts[2]) is (int, string, string) bad)
				return bad;
			var entity = Data.ByNip(parts[2]);
			// The 429 here comes from a flag on the entity in the registry file, not from counting
			// requests as the real white list does.
			if (entity != null && entity.WhiteListLimit)
				return WlError(429, "WL-130", "Przekroczono limit zapytań.");
			var result = new JObject { ["subject"] = Subject(entity, day) };
			result["requestDateTime"] = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss");
			result["requestId"] = RequestId();
			return Json(200, new JObject { ["result"] = result });
		}

		/// <summary>The entity as the white list shows it on that day; null when it is not on the list.</summary>
		static JObject Subject(Entity e, DateTime day)
		{
			var vat = e?.VatOn(day);
			if (vat == null || vat == "niezarejestrowany")
				return null;
			var removed = vat == "wykreślony";
			var a = e.Address;
			// PESEL, residence address, representatives, authorized clerks and partners are always
			// empty and hasVirtualAccounts always false here, while the real white list fills them
			// from its records.
			return new JObject
			{
				["name"] = e.Name.ToUpper(),
				["nip"] = e.Nip,
				["statusVat"] = removed ? "Niezarejestrowany" : vat == "zwolniony" ? "Zwolniony" : "Czynny",
				["regon"] = e.Regon,
				["pesel"] = null,
				["krs"] = e.Krs,
				["residenceAddress"] = null,
				["workingAddress"] = $"{a.Line}, {a.PostalCode} {a.City}".ToUpper(),
				["representatives"] = new JArray(),
				["authorizedClerks"] = new JArray(),
				["partners"] = new JArray(),
				["registrationLegalDate"] = e.VatFrom?.ToString("yyyy-MM-dd"),
				["registrationDenialBasis"] = null,
				["registrationDenialDate"] = null,
				["restorationBasis"] = null,
				["restorationDate"] = null,
				["removalBasis"] = removed ? "Art. 96 ust. 9 ustawy o VAT" : null,
				["removalDate"] = removed ? e.VatTo?.ToString("yyyy-MM-dd") : null,
				["accountNumbers"] = new JArray(removed ? new string[0] : e.Accounts.ToArray()),
				["hasVirtualAccounts"] = false
			};
		}

		(int, string, string) Vies(string body)
		{
			var request = JObject.Parse(body);
			var country = (string)request["countryCode"] ?? "";
			var number = ((string)request["vatNumber"] ?? "").Replace(" ", "");
			if (!EuCountries.Contains(country) || number.Length == 0)
				return ViesError(400, "INVALID_INPUT");
			var entity = Data.Entities.FirstOrDefault(e => e.Eu.Any(v => v.Country == country && v.Number == number));
			if (entity != null && entity.ViesUnavailable)
				return ViesError(500, "MS_UNAVAILABLE");
			var valid = entity != null && entity.Eu.First(v => v.Country == country && v.Number == number).Valid;
			var a = entity?.Address;
			var requester = !string.IsNullOrEmpty((string)request["requesterMemberStateCode"]) && !string.IsNullOrEmpty((string)request["requesterNumber"]);
			return Json(200, new JObject
			{
				["countryCode"] = country,
				["vatNumber"] = number,
				["requestDate"] = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'"),
				["valid"] = valid,
				["requestIdentifier"] = requester ? "WAPI" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper() : "",
				["name"] = valid ? entity.Name : "---",
				["address"] = valid ? $"{a.Line}\n{a.PostalCode} {a.City}" : "---"
			});
		}

		static (int, string, string) ViesError(int status, string error) =>
			Json(status, new { actionSucceed = false, errorWrappers = new[] { new { error, message = (string)null } } });
	}
}
