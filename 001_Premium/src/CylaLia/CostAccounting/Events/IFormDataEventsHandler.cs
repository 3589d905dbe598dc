/*
 * Contract for reacting to form data load, update (before and after) and add; each method takes
 * the business object info by ref, but BubbleEvent is passed by value, so an implementation cannot
 * send a changed flag back through it.
 */
namespace CylaLia.CostAccounting.Events
{
	public interface IFormDataEventsHandler
	{
		void FormDataLoadAfter(ref SAPbouiCOM.BusinessObjectInfo businessObjectInfo, bool BubbleEvent);
		void FormDataUpdateAfter(ref SAPbouiCOM.BusinessObjectInfo businessObjectInfo, bool BubbleEvent);
		void FormDataUpdateBefore(ref SAPbouiCOM.BusinessObjectInfo businessObjectInfo, bool BubbleEvent);
		void FormDataAddAfter(ref SAPbouiCOM.BusinessObjectInfo businessObjectInfo, bool BubbleEvent);
	}
}
