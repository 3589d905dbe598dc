/*
 * Two values, VatPL and VatUE, numbered 0 and 1 by default.
 */
namespace Premium.Data.Enumerations
{
	public enum VatViesEnum
	{
		VatPL,
		VatUE,
	}
}
