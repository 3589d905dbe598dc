/*
 * Contract that fills a GusCompany passed by ref, so the implementation may also replace it, from
 * a regon string.
 */
using Premium.Models.SAP;

namespace Premium.Data.GUS
{
	public interface IDzialanoscFizyczna
	{
		void FillCompany(ref GusCompany company, string regon);
	}
}
