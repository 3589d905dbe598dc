using System.ComponentModel;

namespace Premium.Data.Enumerations
{
	/// <summary>
	/// Document object type codes. The numbers must match the system's object type codes.
	/// </summary>
	public enum ObjectsID
	{
		//
		// Summary:
		//     A/R noninterim invoice
		[Description("Faktura_sprzedaży")]
		Faktura_sprzedaży = 13,
		//
		// Summary:
		//     A/R credit note, this variable is used in cancelation of A/R invoice
		[Description("Anulowanie_faktur_sprzedaży")]
		Anulowanie_faktur_sprzedaży = 14,
		//
		// Summary:
		//     A Delivery
		[Description("Dokumenty_Wz")]
		Dokumenty_Wz = 15,
		//
		// Summary:
		//     A Returns
		[Description("Zwroty")]
		Zwroty = 16,
		//
		// Summary:
		//     Sales order
		[Description("Zlecenia_sprzedaży")]
		Zlecenia_sprzedaży = 17,
		//
		// Summary:
		//     Purchase invoice
		[Description("Faktury_zakupu")]
		Faktury_zakupu = 18,
		//
		// Summary:
		//     A/P credit note
		[Description("Anulowanie_faktury_zakupu")]
		Anulowanie_faktury_zakupu = 19,
		//
		// Summary:
		//     A Goods Receipt PO
		[Description("Dokument_Pz")]
		Dokument_Pz = 20,
		//
		// Summary:
		//     A Goods Return
		[Description("Zwrot")]
		Zwrot = 21,
		//
		// Summary:
		//     Purchase order
		[Description("Zamówienia_zakupu")]
		Zamówienia_zakupu = 22,
		//
		// Summary:
		//     Sales quotation
		[Description("Oferty")]
		Oferty = 23,
		//
		// Summary:
		//     A document of a payment received on a document (including cash on delivery)
		[Description("Płatność_przychodząca")]
		Płatność_przychodząca = 24,
		/// <summary>
		/// This member has no summary, unlike the others, and keeps its explicit value of 25.
		/// </summary>
		[Description("Depozyty")]
		Depozyty = 25,
		//
		// Summary:
		//     Journal entries
		[Description("Zapisy_księgowe")]
		Zapisy_księgowe = 30,
		//
		// Summary:
		//     Outgoing payment
		[Description("Płatności_wychodzące")]
		Płatności_wychodzące = 46,
		//
		// Summary:
		//     Stock entry
		[Description("Przyjęcie_materiałów")]
		Przyjęcie_materiałów = 59,
		//
		// Summary:
		//     Stock withdrawal
		[Description("Wydanie_materiałów")]
		Wydanie_materiałów = 60,
		//
		// Summary:
		//     Stock transfer
		[Description("Przesunięcia_magazynowe")]
		Przesunięcia_magazynowe = 67,
		//
		// Summary:
		//     Landedcost
		[Description("Koszty_dostawy")]
		Koszty_dostawy = 69,
		//
		// Summary:
		//     Stock price list
		[Description("Przeszacowanie_zapasów")]
		Przeszacowanie_zapasów = 162,
		//
		// Summary:
		//     A/P correction invoice
		[Description("Faktury_korygujące_zakupu")]
		Faktury_korygujące_zakupu = 163,
		//
		// Summary:
		//     Financial cancelations purchase correction invoice
		[Description("Storno_faktury_korygującej_zakupu")]
		Storno_faktury_korygującej_zakupu = 164,
		//
		// Summary:
		//     A/R correction invoice
		[Description("Faktury_korygujące_sprzedaży")]
		Faktury_korygujące_sprzedaży = 165,
		//
		// Summary:
		//     Financial cancelations sales correction invoice
		[Description("Storno_faktury_korygującej_sprzedaży")]
		Storno_faktury_korygującej_sprzedaży = 166,
		//
		// Summary:
		//     Production order
		[Description("Zlecenie_produkcyjne")]
		Zlecenie_produkcyjne = 202,
		//
		// Summary:
		//     Downpayment invoice
		[Description("Zaliczka_z_tytułu_sprzedaży")]
		Zaliczka_z_tytułu_sprzedaży = 203,
		//
		// Summary:
		//     Down payment invoice purchase
		[Description("Zaliczka_z_tytułu_zakupu")]
		Zaliczka_z_tytułu_zakupu
	}
}
