// Stand-in of the outside registers: the two SOAP 1.1 services, answered with hand-written envelopes.
// MF "WeryfikacjaVAT" (SprawdzNIP) and the GUS service ICTGusService (captcha,
// DaneSzukaj, GetReport: XML strings root/dane as the GUS reports write them).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Registers
{
	public partial class RegistersServer
	{
		static readonly XNamespace Env = "http://schemas.xmlsoap.org/soap/envelope/";
		static readonly XNamespace Mf = "http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01";
		static readonly XNamespace Tempuri = "http://tempuri.org/";

		(int, string, string) Soap(string path, string soapAction, string body)
		{
			var action = (soapAction ?? "").Trim('"');
			action = action.Substring(action.LastIndexOf('/') + 1);
			var request = XDocument.Parse(body).Root.Element(Env + "Body");
			// Arguments are found by local name anywhere under the Body, whatever their namespace
			// or nesting, with none of the schema checks a real SOAP service makes.
			string Arg(string name) => request.Descendants().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
			XElement answer;
			if (path.StartsWith("/mf/") && action == "SprawdzNIP")
				answer = MfStatus(Arg("NIP"));
			else if (path.StartsWith("/gus/") && GusResult(action, Arg) is object result)
				answer = new XElement(Tempuri + action + "Response", new XElement(Tempuri + action + "Result", result));
			else
				return (500, "text/xml", Envelope(new XElement(Env + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", "Unknown action " + soapAction))));
			return (200, "text/xml", Envelope(answer));
		}

		static string Envelope(XElement content) =>
			new XElement(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Env), new XElement(Env + "Body", content)).ToString(SaveOptions.DisableFormatting);

		XElement MfStatus(string nip)
		{
			string kod, text;
			if (!Registry.ValidNip(nip))
				(kod, text) = ("I", "Błąd zapytania - Nieprawidłowy Numer Identyfikacji Podatkowej");
			else
				switch (Data.ByNip(nip)?.VatOn(DateTime.Today))
				{
					case "czynny": (kod, text) = ("C", "Podmiot o podanym identyfikatorze podatkowym NIP jest zarejestrowany jako podatnik VAT czynny"); break;
					case "zwolniony": (kod, text) = ("Z", "Podmiot o podanym identyfikatorze podatkowym NIP jest zarejestrowany jako podatnik VAT zwolniony"); break;
					default: (kod, text) = ("N", "Podmiot o podanym identyfikatorze podatkowym NIP nie jest zarejestrowany jako podatnik VAT"); break;
				}
			return new XElement(Mf + "WynikOperacji", new XElement(Mf + "Kod", kod), new XElement(Mf + "Komunikat", text));
		}

		object GusResult(string action, Func<string, string> arg)
		{
			var data = Data;
			lock (sync)
			{
				var required = data.Captcha.Pending && !captchaConfirmed;
				switch (action)
				{
					case "IsCaptchaRequired": return required ? "true" : "false";
					case "GetCaptchaImageString": return required ? CaptchaImage(data.Captcha.Text) : "";
					case "ConfirmCaptcha":
						if (required && string.Equals(arg("captcha"), data.Captcha.Text, StringComparison.OrdinalIgnoreCase))
							captchaConfirmed = true;
						return data.Captcha.Pending && !captchaConfirmed ? "false" : "true";
					case "DaneSzukaj": return DaneSzukaj(data, arg("id"), arg("idtype"));
					case "GetReport": return Report(data.ByRegon(arg("id") ?? ""), arg("raportname"));
				}
			}
			return null;
		}

		static string CaptchaImage(string text)
		{
			var random = new Random();
			using (var bitmap = new Bitmap(140, 44))
			using (var g = Graphics.FromImage(bitmap))
			using (var font = new Font(FontFamily.GenericMonospace, 20, FontStyle.Bold))
			using (var stream = new MemoryStream())
			{
				g.Clear(Color.White);
				for (var i = 0; i < 6; i++)
					g.DrawLine(Pens.Gray, random.Next(140), random.Next(44), random.Next(140), random.Next(44));
				g.DrawString(text, font, Brushes.Black, 8, 6);
				bitmap.Save(stream, ImageFormat.Png);
				return Convert.ToBase64String(stream.ToArray());
			}
		}

		static string Root(IEnumerable<(string, string)> fields) =>
			new XElement("root", new XElement("dane", fields.Select(f => new XElement(f.Item1, f.Item2 ?? "")))).ToString(SaveOptions.DisableFormatting);

		static readonly string NotFound = Root(new[] { ("ErrorCode", "4"), ("ErrorMessagePl", "Nie znaleziono podmiotu dla podanych kryteriów wyszukiwania."),
			("ErrorMessageEn", "No data found for the specified search criteria.") });

		static string DaneSzukaj(Registry data, string id, string idType)
		{
			var byRegon = idType == "REGON";
			var e = byRegon ? data.ByRegon(id ?? "") : data.ByNip(id);
			if (e == null)
				return NotFound;
			var a = e.Address;
			var fields = new List<(string, string)> { ("Regon", e.Regon), ("Nip", e.Nip), ("StatusNip", ""), ("Nazwa", e.Name),
				("Wojewodztwo", a.Voivodeship), ("Powiat", a.County), ("Gmina", a.Borough), ("Miejscowosc", a.City), ("KodPocztowy", a.PostalCode),
				("Ulica", a.Street), ("NrNieruchomosci", a.HouseNo), ("NrLokalu", a.PremisesNo), ("Typ", e.Natural ? "1" : "0") };
			if (e.Natural)
				fields.Add(("SilosID", e.Silo == "farming" ? "1" : e.Silo == "other" ? "2" : "0"));
			fields.Add(("MiejscowoscPoczty", a.PostOffice));
			return Root(fields);
		}

		/// <summary>The report of that name for the entity, or GUS's "not found" when the entity has no such report.</summary>
		static string Report(Entity e, string name)
		{
			if (e == null || e.Natural == (name == "PublDaneRaportPrawna"))
				return NotFound;
			var ceidg = name == "PublDaneRaportDzialalnoscFizycznejCeidg";
			var other = name == "PublDaneRaportDzialalnoscFizycznejPozostala";
			// Each report carries only these few fields, while GUS's own reports hold many more,
			// such as founding dates and registration bodies.
			switch (name)
			{
				case "PublDaneRaportPrawna":
					return Root(new[] { ("praw_regon14", e.Regon.Length == 9 ? e.Regon + "00000" : e.Regon), ("praw_nip", e.Nip),
						("praw_numerWrejestrzeEwidencji", e.Krs), ("praw_nazwa", e.Name) }.Concat(Seat("praw_", e)));
				case "PublDaneRaportFizycznaOsoba":
					return Root(new[] { ("fiz_regon9", e.Regon), ("fiz_nip", e.Nip), ("fiz_nazwisko", e.Surname), ("fiz_imie1", e.FirstName), ("fiz_imie2", e.SecondName) });
				case "PublDaneRaportDzialalnoscFizycznejRolnicza" when e.Silo == "farming":
				case "PublDaneRaportDzialalnoscFizycznejCeidg" when e.Silo == "CEIDG":
				case "PublDaneRaportDzialalnoscFizycznejPozostala" when e.Silo == "other":
					var fields = new List<(string, string)> { ("fiz_regon9", e.Regon), ("fiz_nazwa", e.Name) };
					if (ceidg || other)
						fields.Add((ceidg ? "fizC_numerwRejestrzeEwidencji" : "fizP_numerwRejestrzeEwidencji", e.Krs));
					return Root(fields.Concat(Seat("fiz_", e)));
			}
			return NotFound;
		}

		/// <summary>The seat address and contact fields, named with the report's prefix.</summary>
		static IEnumerable<(string, string)> Seat(string p, Entity e)
		{
			var a = e.Address;
			return new[] { (p + "adSiedzKraj_Nazwa", a.Country), (p + "adSiedzWojewodztwo_Nazwa", a.Voivodeship), (p + "adSiedzPowiat_Nazwa", a.County),
				(p + "adSiedzGmina_Nazwa", a.Borough), (p + "adSiedzKodPocztowy", a.PostalCode), (p + "adSiedzMiejscowoscPoczty_Nazwa", a.PostOffice),
				(p + "adSiedzMiejscowosc_Nazwa", a.City), (p + "adSiedzUlica_Nazwa", a.Street), (p + "adSiedzNumerNieruchomosci", a.HouseNo),
				(p + "adSiedzNumerLokalu", a.PremisesNo), (p + "numerTelefonu", e.Phone), (p + "numerFaksu", e.Fax), (p + "adresEmail", e.Email),
				(p + "adresStronyinternetowej", e.Www) };
		}
	}
}
