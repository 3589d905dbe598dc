/*
 * Mutable description of one user-defined field (name, description, type, subtype, size, default,
 * owning table and optional valid values), filled by the table classes through object
 * initializers.
 */
using SAPbobsCOM;
using System.Collections.Generic;

namespace Premium.Database.Abstract
{
	public class AbstractField
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public BoFieldTypes FieldType { get; set; }
		public BoFldSubTypes FieldSubType { get; set; }
		public int EditSize { get; set; }
		public string DefaultValue { get; set; }
		public string Tablename { get; set; }
		public Dictionary<string, string> ValidValues { get; set; }

		/// <summary>
		/// Unset properties keep their defaults: null strings and dictionary, and 0 for EditSize.
		/// </summary>
		public AbstractField()
		{
		}
	}
}
