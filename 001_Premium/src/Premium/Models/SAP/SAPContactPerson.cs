namespace Premium.Models.SAP
{
	/// <summary>
	/// Contact person of a partner made from the natural person a GUS report names.
	/// </summary>
	public class SAPContactPerson : ISAPContactPerson
	{
		public string Id { get; set; }
		public string Firstname { get; set; }
		public string Secondname { get; set; }
		public string Surname { get; set; }
		public string Address { get; set; }

		/// <summary>
		/// Id is the name shown on the partner (first name and surname, at most 50 characters);
		/// Address is the company's street with premises, postal code and city.
		/// </summary>
		public SAPContactPerson GetContactPerson(IGusCompany gc)
		{
			var id = $"{gc.FirstName} {gc.Surname}".Trim();
			return new SAPContactPerson
			{
				Id = id.Length > 50 ? id.Substring(0, 50) : id,
				Firstname = gc.FirstName,
				Secondname = gc.SecondName,
				Surname = gc.Surname,
				Address = $"{GusAddress.Street(gc)}, {gc.PostalCode} {GusAddress.City(gc)}".Trim(' ', ',')
			};
		}
	}

	/// <summary>
	/// Address parts as written on a partner: the street with " lok. " and the premises number when
	/// the report gives it apart, and the city or, failing that, the post office.
	/// </summary>
	internal static class GusAddress
	{
		public static string Street(IGusCompany gc)
		{
			var street = (gc.Street ?? "").Trim();
			return string.IsNullOrEmpty(gc.PremisesNo) ? street : $"{street} lok. {gc.PremisesNo}";
		}

		public static string City(IGusCompany gc)
		{
			return string.IsNullOrEmpty(gc.City) ? gc.PostOffice : gc.City;
		}
	}
}
