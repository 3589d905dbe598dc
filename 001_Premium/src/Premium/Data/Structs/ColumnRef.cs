/*
 * Plain value triple that names a form, an item and a column by string.
 */
namespace Premium.Data.Structs
{
	public struct ColumnRef
	{
		public string Form;
		public string Item;
		public string Column;
	}
}
