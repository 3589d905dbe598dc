/*
 * Read-only description of a document kind: active flag, lines table name, and object type as both
 * enum and number.
 */
namespace CylaLia.CostAccounting.Settings
{
	public interface IDocument
	{
		bool Active { get; }
		string DocumentLinesTable { get; }
		SAPbobsCOM.BoObjectTypes ObjectType { get; }
		string ObjectTypeNumber { get; }

	}
}
