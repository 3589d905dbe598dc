/*
 * A plain holder for the fields of one GUS entity, which FillGUSData copies onto the partner form.
 * Every property but FillCP can be set after construction, so one left unset stays null and the
 * form then keeps its own value.
 */
namespace Premium.Models.SAP
{
	/// <summary>
	/// Company data from a GUS report. A natural person also gives a contact person (FillCP).
	/// </summary>
	public class GusCompany : IGusCompany
	{
		public GusCompany(bool isFizicPerson)
		{
			// FillCP is fixed here, and only when it is true does FillGUSData build a contact
			// person from FirstName and Surname.
			FillCP = isFizicPerson;
		}

		public bool FillCP { get; }
		public string Regon { get; set; }
		public string NIP { get; set; }
		public string KRS { get; set; }
		public string Name { get; set; }
		public string FirstName { get; set; }
		public string SecondName { get; set; }
		public string Surname { get; set; }
		public string Phone { get; set; }
		public string Fax { get; set; }
		public string Email { get; set; }
		public string Website { get; set; }
		public string Voivodeship { get; set; }
		public string County { get; set; }
		public string Borough { get; set; }
		public string Street { get; set; }
		public string PostalCode { get; set; }
		public string PostOffice { get; set; }
		public string PremisesNo { get; set; }
		public string City { get; set; }
		public string Country { get; set; }
	}
}
