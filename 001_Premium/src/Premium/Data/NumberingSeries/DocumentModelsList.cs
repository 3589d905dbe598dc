/*
 * Builds the catalogue of document models, grouped by product tag. GetDocumentList is the only
 * public entry. It picks which of the three private builders to call from a product string and
 * joins their lists in the fixed order SAP, PF, DMS. Only the SAP builder takes the two flags,
 * which add optional entries. Nothing is cached, so each call allocates new lists and new
 * DocumentModel objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Premium.Data.NumberingSeries
{
    public class DocumentModelsList
    {
        /// <summary>
        /// Product tags are found by case-sensitive substring search. So "SAP;PF" yields both
        /// groups, "sap" yields none, and an empty string returns an empty list. The two flags
        /// matter only when the SAP group is included.
        /// </summary>
        public static List<DocumentModel> GetDocumentList(bool projectManagment, bool srodkiTrwale, string products = null)
        {
            // A null or omitted product string means the SAP group alone, e.g.
            // GetDocumentList(true, false) returns the SAP list with the project entry added.
            if (products == null) products = "SAP";
            List<DocumentModel> currentList = new List<DocumentModel>();
            if (products.Contains("SAP"))
                currentList.AddRange(AddSAPDocuments(projectManagment, srodkiTrwale));
            if (products.Contains("PF"))
                currentList.AddRange(AddPFDocuments());
            if (products.Contains("DMS"))
                currentList.AddRange(AddDMSDOcuments());
            return currentList;
        }

        /// <summary>
        /// Returns the SAP entries in list order, each tagged "SAP". Object codes are not unique
        /// here: "1470000049", "1470000075" and "1470000060" appear in the base list and again
        /// under the ŚT names when srodkiTrwale is true, and "1250000025" appears twice. Callers
        /// therefore cannot key these entries by code alone; "002" and "2" are distinct strings.
        /// </summary>
        private static List<DocumentModel> AddSAPDocuments(bool projectManagment, bool srodkiTrwale)
        {
            var pr = "SAP";
            List<DocumentModel> objectList = new List<DocumentModel>();
            objectList.Add(new DocumentModel("Amortyzacha ręczna ŚT", "1470000075", pr));
            objectList.Add(new DocumentModel("Anulowanie faktury sprzedaży", "14", pr));
            objectList.Add(new DocumentModel("Anulowanie faktury zakupu", "19", pr));
            objectList.Add(new DocumentModel("Bilans otwarcia magazynu", "310000001", pr));
            objectList.Add(new DocumentModel("Depozyty", "25", pr));
            objectList.Add(new DocumentModel("Dokumenty przyjęcia środka trw", "1470000049", pr));
            objectList.Add(new DocumentModel("Dokument Pz", "20", pr));
            objectList.Add(new DocumentModel("Dokument Wz", "15", pr));
            objectList.Add(new DocumentModel("Faktury korygujące sprzedaży", "165", pr));
            objectList.Add(new DocumentModel("Faktury korygujące zakupu", "163", pr));
            objectList.Add(new DocumentModel("Faktury sprzedaży", "13", pr));
            objectList.Add(new DocumentModel("Faktury zakupu", "18", pr));
            objectList.Add(new DocumentModel("Grupa ofert zakupu", "540000024", pr));
            objectList.Add(new DocumentModel("Inwentaryzacja zapasów", "1470000065", pr));
            objectList.Add(new DocumentModel("Korekta przyjęcia środka trwałego", "1470000060", pr));
            objectList.Add(new DocumentModel("Koszt dostawy", "69", pr));
            objectList.Add(new DocumentModel("Księgowanie różnic inwentaryzacyjnych", "10000071", pr));
            objectList.Add(new DocumentModel("Oferta zakupu", "540000006", pr));
            objectList.Add(new DocumentModel("Oferty", "23", pr));
            objectList.Add(new DocumentModel("Partnerzy handlowi - Dostawca", "002", pr));
            objectList.Add(new DocumentModel("Partnerzy handlowy- Odbiorca", "2", pr));
            objectList.Add(new DocumentModel("Płatności przychodzące", "24", pr));
            objectList.Add(new DocumentModel("Płatności wychodzące", "46", pr));
            // The list has 48 entries with both flags false, 49 with only projectManagment, 54
            // with only srodkiTrwale and 55 with both.
            if (projectManagment)
                objectList.Add(new DocumentModel("Zarządzanie projektem", "234000021", pr));
            // The six ŚT entries are inserted mid-list, before the remaining base entries, so the
            // positions of all later entries shift with the flags.
            if (srodkiTrwale)
            {
                objectList.Add(new DocumentModel("ŚT - Kapitalizacja", "1470000049", pr));
                objectList.Add(new DocumentModel("ŚT - Amortyzacja ręczna", "1470000075", pr));
                objectList.Add(new DocumentModel("ŚT - Korekta środka trwałego", "1470000060", pr));
                objectList.Add(new DocumentModel("ŚT - Rozchód", "1470000094", pr));
                objectList.Add(new DocumentModel("ŚT - Przeksięguj", "1470000090", pr));
                objectList.Add(new DocumentModel("ŚT - Przeszacowanie środków trwałych", "1470000085", pr));
            }
            objectList.Add(new DocumentModel("Przesunięcia magazynowe", "67", pr));
            objectList.Add(new DocumentModel("Przeszacowanie zapasów", "162", pr));
            objectList.Add(new DocumentModel("Przychodzące zlecenie płatnicze", "1660000003", pr));
            objectList.Add(new DocumentModel("Przyjęcie materiałów", "59", pr));
            objectList.Add(new DocumentModel("Storno faktury korygującej sprzedaży", "166", pr));
            objectList.Add(new DocumentModel("Storno faktury korygującej zakupu", "164", pr));
            objectList.Add(new DocumentModel("Towary", "4", pr));
            objectList.Add(new DocumentModel("Umowa ramowa sprzedaży", "1250000025", pr));
            objectList.Add(new DocumentModel("Umowa ramowa zakupu", "1250000025", pr));
            objectList.Add(new DocumentModel("Wychodzące zlecenie płatnicze", "1660000004", pr));
            objectList.Add(new DocumentModel("Wydanie materiałów", "60", pr));
            objectList.Add(new DocumentModel("Wniosek o zwrot do Wz", "234000031", pr));
            objectList.Add(new DocumentModel("Wniosek o zwrot do Pz", "234000032", pr));
            objectList.Add(new DocumentModel("Zaliczka z tytułu sprzedaży", "203", pr));
            objectList.Add(new DocumentModel("Zaliczka z tytułu zakupu", "204", pr));
            objectList.Add(new DocumentModel("Zamówienia zakupu", "22", pr));
            objectList.Add(new DocumentModel("Zapisy księgowe", "30", pr));
            objectList.Add(new DocumentModel("Zasoby", "290", pr));
            objectList.Add(new DocumentModel("Zgłoszenie serwisowe", "191", pr));
            objectList.Add(new DocumentModel("Zlecenie produkcyjne", "202", pr));
            objectList.Add(new DocumentModel("Zlecenia sprzedaży", "17", pr));
            objectList.Add(new DocumentModel("Zlecenia zakupu", "1470000113", pr));
            objectList.Add(new DocumentModel("Zwrot", "21", pr));
            objectList.Add(new DocumentModel("Zwroty", "16", pr));
            objectList.Add(new DocumentModel("Żądanie przesunięcia magazynowego", "1250000001", pr));

            return objectList;
        }

        /// <summary>
        /// Returns eleven PF entries whose codes are "CT_PF_" identifiers; it takes no flags, so
        /// its content never varies.
        /// </summary>
        private static List<DocumentModel> AddPFDocuments()
        {
            var pr = "PF";
            List<DocumentModel> objectList = new List<DocumentModel>()
            {
                new DocumentModel("Complaint","CT_PF_Complaint", pr),
                new DocumentModel("CT_PF_OPRD","CT_PF_OlProd", pr),
                new DocumentModel("DownTime","CT_PF_DownTime", pr),
                new DocumentModel("Inventory Register","CT_PF_InvReg", pr),
                new DocumentModel("Manufacturing Order","CT_PF_ManufacOrd", pr),
                new DocumentModel("NCMR Transaction","CT_PF_NcmrTrans", pr),
                new DocumentModel("Operation Time Recording","CT_PF_OperTimeRec", pr),
                new DocumentModel("Operation Time Recording Ajdusted","CT_PF_OperTRecAdj", pr),
                new DocumentModel("Pick Order","CT_PF_PickOrder", pr),
                new DocumentModel("Pick Receipt","CT_PF_PickReceipt", pr),
                new DocumentModel("Quality Control Test","CT_PF_QCTest", pr)

            };
            return objectList;
        }

        /// <summary>
        /// Returns four DMS entries that all carry the object code "xx", with the distinguishing
        /// identifier held in the name. Within this group only ObjectName tells entries apart, and
        /// == still separates them because it compares names too.
        /// </summary>
        private static List<DocumentModel> AddDMSDOcuments()
        {
            var pr = "DMS";
            List<DocumentModel> objectList = new List<DocumentModel>()
            {
                new DocumentModel("CT_DS_OSOR", "xx", pr),
                new DocumentModel("CT_DS_OSRQ", "xx", pr),
                new DocumentModel("CT_DS_OWCL", "xx", pr),
                new DocumentModel("CT_DS_OWRN", "xx", pr),
            };
            return objectList;

        }
    }
}
