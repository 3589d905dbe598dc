/*
 * Read-only company record: a FillCP flag, registry numbers, company and personal names, contact
 * details, and a postal address split into voivodeship, county, borough, street, postal code, post
 * office, premises number, city and country.
 */
namespace Premium.Models.SAP
{
	public interface IGusCompany
	{
		bool FillCP { get; }
		string Regon { get; }
		string NIP { get; }
		string KRS { get; }
		string Name { get; }
		string FirstName { get; }
		string SecondName { get; }
		string Surname { get; }
		string Phone { get; }
		string Fax { get; }
		string Email { get; }
		string Website { get; }

		string Voivodeship { get; }
		string County { get; }
		string Borough { get; }
		string Street { get; }
		string PostalCode { get; }
		string PostOffice { get; }
		string PremisesNo { get; }
		string City { get; }
		string Country { get; }
	}
}
