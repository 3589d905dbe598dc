/*
 * Lists two service names, GUS and VIES, as selectable values.
 */
namespace Premium.Data.Enumerations
{
	public enum ServicesEnum
	{
		GUS,
		VIES
	}
}
