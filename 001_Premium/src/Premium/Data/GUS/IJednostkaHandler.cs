/*
 * Contract that builds and returns a new GusCompany from a regon string.
 */
using Premium.Models.SAP;

namespace Premium.Data.GUS
{
	public interface IJednostkaHandler
	{
		GusCompany CreateGusCompany(string regon);
	}
}
