/*
 * Result codes of a white-list check, numbered explicitly from 0 for WynikPozytywny to 10, so each
 * name keeps a fixed integer value.
 */
namespace Premium.Data.Enumerations
{
	public enum WhiteListEnum
	{
		WynikPozytywny = 0,
		BrakInformacjiOPodmiocie = 1,
		VatNieaktywny = 2,
		KontoNiezgodne = 3,
		Niezasadne = 4,
		Zwolniony = 5,
		Error = 6,
		LimitExceed = 7,
		Format = 8,
		NiePobranoKontaDoSprawdzenia = 9,
		KontoMaNieprawidlowaDlugosc = 10

	}
}
