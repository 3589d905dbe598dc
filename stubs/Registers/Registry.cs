// Stand-in of the outside registers (MF VAT status, MF white list, VIES, the GUS service): the registry
// data all four answer from, read from the registry JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Registers
{
	public class Address
	{
		public string Country, Voivodeship, County, Borough, City, PostOffice, PostalCode, Street, HouseNo, PremisesNo;

		public string Line => $"{Street} {HouseNo}{(string.IsNullOrEmpty(PremisesNo) ? "" : "/" + PremisesNo)}".Trim();
	}

	public class EuVat
	{
		public string Country, Number;
		public bool Valid;
	}

	public class Entity
	{
		public string Nip, Regon, Krs, Name, FirstName, SecondName, Surname, Phone, Email, Www, Fax;
		/// <summary>"legal" or "natural"; Silo of a natural person: "CEIDG", "farming" or "other".</summary>
		public string Person = "legal", Silo;
		public Address Address = new Address();
		/// <summary>VAT status: "czynny", "zwolniony", "niezarejestrowany"; VatFrom/VatTo bound it in time (from VatTo on: "wykreślony").</summary>
		public string Vat = "niezarejestrowany";
		public DateTime? VatFrom, VatTo;
		public List<string> Accounts = new List<string>();
		public List<EuVat> Eu = new List<EuVat>();
		/// <summary>The white list answers HTTP 429 for this entity; VIES answers MS_UNAVAILABLE for it.</summary>
		public bool WhiteListLimit, ViesUnavailable;

		public bool Natural => Person == "natural";

		public string VatOn(DateTime day)
		{
			if (VatTo.HasValue && day.Date >= VatTo.Value.Date)
				return "wykreślony";
			return VatFrom.HasValue && day.Date < VatFrom.Value.Date ? "niezarejestrowany" : Vat;
		}
	}

	public class Captcha
	{
		public bool Pending;
		public string Text;
	}

	public class Registry
	{
		public Captcha Captcha = new Captcha();
		public List<Entity> Entities = new List<Entity>();

		public static Registry Load(string path) => JsonConvert.DeserializeObject<Registry>(File.ReadAllText(path));

		public Entity ByNip(string nip) => Entities.FirstOrDefault(e => !string.IsNullOrEmpty(e.Nip) && e.Nip == nip);

		public Entity ByRegon(string regon) => Entities.FirstOrDefault(e => !string.IsNullOrEmpty(e.Regon) && (e.Regon == regon || e.Regon + "00000" == regon));

		public static bool ValidNip(string nip)
		{
			if (nip == null || nip.Length != 10 || !nip.All(char.IsDigit))
				return false;
			int[] w = { 6, 5, 7, 2, 3, 4, 5, 6, 7 };
			var sum = w.Select((x, i) => x * (nip[i] - '0')).Sum() % 11;
			return sum != 10 && sum == nip[9] - '0';
		}
	}
}
