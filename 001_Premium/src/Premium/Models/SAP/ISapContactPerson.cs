/*
 * Mutable contact person fields, plus a method that builds a SAPContactPerson from an IGusCompany.
 */
namespace Premium.Models.SAP
{
	public interface ISAPContactPerson
	{
		string Id { get; set; }
		string Firstname { get; set; }
		string Secondname { get; set; }
		string Surname { get; set; }
		string Address { get; set; }

		SAPContactPerson GetContactPerson(IGusCompany gc);
	}
}
