/*
 * Declares shared cost-accounting contracts and constants: a data-event interface with a Before
 * step that returns a bool and an After step that returns nothing, two small selector enums, and
 * nested string constants for the journal-entry form type and its header and line user fields.
 */
using SAPbobsCOM;

namespace CylaLia.CostAccounting
{
	public interface ICostAccountingFormDataEvent
	{
		CostAccounting oCostAccounting { get; set; }
		bool CostAccountingBefore(ref SAPbouiCOM.BusinessObjectInfo businessObjectInfo);
		void CostAccountingAfter(ref SAPbouiCOM.BusinessObjectInfo businessObjectInfo);
	}

	public enum JournalEntryFormChangeType
	{
		AddNewItems,
		UpdateItems
	}

	public enum CallTypes
	{
		UIAPI,
		DIAPI,
	}
	/// <summary>
	/// The nested structs act only as namespaces for const strings; none has instance members.
	/// </summary>
	public struct Constants
	{
		public struct JournalEntries
		{
			#region PublicStructs
			public struct FormSystemUIDs
			{
				public const string JournalEntriesFormType = "392";
			}
			public struct UserFields
			{
				public struct Header
				{
					public const string TransactionType = "U_TransType";
					public const string BaseReference = "U_BaseRef";
					public const string BaseJEReference = "U_BaseJERef";
					public const string IsCreatedInCostAccounting = "U_IsCA";
				}
				public struct Lines
				{
					public const string BaseLineNumReference = "U_LineNumRef";
				}
			}
			#endregion
		}
	}
}
