/*
 * Internal contract for two item events: form load after and item pressed before.
 */
using SAPbouiCOM;
namespace CylaLia.CostAccounting.Events
{
	interface IItemEventsHandler
	{
		void FormLoadAfter(ref ItemEvent pVal, bool BubleEvent);
		void ItemPressedBefore(ref ItemEvent pVal, bool BubleEvent);
	}
}
