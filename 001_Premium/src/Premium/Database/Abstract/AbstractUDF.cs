/*
 * Field description that also carries a numeric FieldID.
 */
namespace Premium.Database.Abstract
{
	public class AbstractUDF : AbstractField
	{
		public int FieldID { get; set; }

		public AbstractUDF()
		{
		}
	}
}
