// Stand-in of the outside registers: the two REST/JSON services. MF white list (api/search/nip, nips,
// bank-account; api/check/nip/.../bank-account/...) and VIES (check-vat-number).
using System;
using System.Collections.Generic;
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

		/// <summary>The error answer for a malformed NIP or account, or null when it is well formed.</summary>
		static (int, string, string)? WlBad(string kind, string value)
		{
			var nip = kind == "nip";
			var name = nip ? "NIP" : "numer konta";
			var length = nip ? 10 : 26;
			if (string.IsNullOrEmpty(value))
				return WlError(400, nip ? "WL-112" : "WL-109", $"Pole '{name}' nie może być puste.");
			if (value.Length != length)
				return WlError(400, nip ? "WL-113" : "WL-110", $"Pole '{name}' ma nieprawidłową długość. Wymagane {length} znaków ({(nip ? "1234567890" : "11112222333344445555666677")}).");
			if (!value.All(char.IsDigit))
				return WlError(400, nip ? "WL-114" : "WL-111", $"Pole '{name}' zawiera niedozwolone znaki. Wymagane tylko cyfry ({(nip ? "1234567890" : "11112222333344445555666677")}).");
			if (nip && !Registry.ValidNip(value))
				return WlError(400, "WL-115", "Nieprawidłowy NIP.");
			return null;
		}

		(int, string, string) WhiteList(string[] parts, string dateText)
		{
			if (string.IsNullOrEmpty(dateText))
				return WlError(400, "WL-101", "Pole 'data' nie może być puste.");
			if (!DateTime.TryParseExact(dateText, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day))
				return WlError(400, "WL-103", "Pole 'data' ma nieprawidłowy format.");
			if (day > DateTime.Today)
				return WlError(400, "WL-102", "Pole 'data' nie może być datą przyszłą.");
			var data = Data;
			// One (kind, value) pair per path argument: search/nip/{nip}, search/nips/{nip,...}, search/bank-account/{account},
			// check/nip/{nip}/bank-account/{account}.
			var args = new List<(string, string)>();
			for (var i = 1; i + 1 < parts.Length; i += 2)
				args.AddRange(parts[i + 1].Split(',').Select(v => (parts[i] == "nips" ? "nip" : parts[i], v)));
			var route = parts.Length == 3 ? $"{parts[0]}/{parts[1]}" : parts.Length == 5 ? $"{parts[0]}/{parts[1]}/{parts[3]}" : "";
			if (route != "search/nip" && route != "search/nips" && route != "search/bank-account" && route != "check/nip/bank-account" || args.Count == 0)
				return (404, "text/plain", "Not found");
			foreach (var (kind, value) in args)
				if (WlBad(kind, value) is (int, string, string) bad)
					return bad;
			var involved = args.SelectMany(a => a.Item1 == "nip" ? new[] { data.ByNip(a.Item2) } : data.Entities.Where(e => e.Accounts.Contains(a.Item2)).ToArray());
			if (involved.Any(e => e != null && e.WhiteListLimit))
				return WlError(429, "WL-130", "Przekroczono limit zapytań.");
			var result = new JObject();
			switch (route)
			{
				case "search/nip":
					result["subject"] = Subject(data.ByNip(args[0].Item2), day);
					break;
				case "search/nips":
					result["entries"] = new JArray(args.Select(a => new JObject { ["identifier"] = a.Item2,
						["subjects"] = new JArray(new[] { Subject(data.ByNip(a.Item2), day) }.Where(s => s != null)) }));
					break;
				case "search/bank-account":
					result["subjects"] = new JArray(data.Entities.Where(e => e.Accounts.Contains(args[0].Item2)).Select(e => Subject(e, day)).Where(s => s != null));
					break;
				default:
					var subject = Subject(data.ByNip(args[0].Item2), day);
					result["accountAssigned"] = subject != null && subject["accountNumbers"].Values<string>().Contains(args[1].Item2) ? "TAK" : "NIE";
					break;
			}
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
