namespace SAPbobsCOM {
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>This interface provides access to the logged-on company data.</summary>
	[ComImport]
	[Guid("3BA8DAED-5B33-4CE4-A4B8-B4308D86E524")]
	public interface ICompany
	{
	    /// <summary>Returns the signature of the user logged on to the company. (Read-only
	    /// property)</summary>
	    /// <returns>
	    /// Long, with read-only access.
	    /// </returns>
	    [DispId(5)]
	    int UserSignature
	    {
	        // The accessor's DispId must match the property's DispId (5) for COM dispatch to
	        // resolve it.
	        [DispId(5)]
	        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
	        [return: MarshalAs(UnmanagedType.I4)]
	        get;
	    }

	    /// <summary>Returns the name of the logged-on company. (Read-only property)</summary>
	    /// <returns>
	    /// String, with read-only access.
	    /// </returns>
	    [DispId(6)]
	    string CompanyName
	    {
	        // The getter uses the same DispId as the property (6), and the value is marshalled as
	        // a BSTR.
	        [DispId(6)]
	        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
	        [return: MarshalAs(UnmanagedType.BStr)]
	        get;
	    }

	    /// <summary>Retrieves the object based on the method you called.</summary>
	    /// <param name="Object">String, with read-only access. Required.</param>
	    /// <returns>
	    /// Disp, with read-only access.
	    /// </returns>
	    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
	    [DispId(14)]
	    [return: MarshalAs(UnmanagedType.IDispatch)]
	    object GetBusinessObject([In] BoObjectTypes Object);

	    /// <summary>Returns the most recent error.</summary>
	    /// <param name="errCode">n Long, with read-only access. Required. n Pass the
	    ///           value ByRef. n Pass a null value.</param>
	    /// <param name="errMsg">n String, with read-only access. Required. n Pass the
	    ///           value ByRef. n Pass a null value.</param>
	    [DispId(19)]
	    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
	    void GetLastError(
	        [Out] out int errCode, [Out, MarshalAs(UnmanagedType.BStr)] out string errMsg);

	    /// <summary>Starts a new transaction.</summary>
	    [DispId(20)]
	    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
	    void StartTransaction();

	    /// <summary>Ends the current transaction. Called with either BoWfTransOpt.wf_Commit
	    /// or BoWfTransOpt.wf_RollBack</summary>
	    /// <param name="endType">n BoWfTransOpt, with read-only access. Required.</param>
	    [DispId(21)]
	    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
	    void EndTransaction([In] BoWfTransOpt endType);

	    /// <summary>Returns the UserTables object. (Read-only property)</summary>
	    /// <returns>
	    /// n Object, with read-only access. n If the user tables could not be retrieved, returns a
	    ///         null value.
	    /// </returns>
	    [DispId(27)]
	    UserTables UserTables
	    {
	        // The getter shares DispId 27. According to the summary above, the result can be null
	        // when user tables cannot be retrieved, so check it before use.
	        [DispId(27)]
	        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
	        [return: MarshalAs(UnmanagedType.Interface)]
	        get;
	    }

	    /// <summary>Returns YES if a transaction has started. (Read-only property)</summary>
	    /// <returns>
	    /// YesNo (Microsoft.VisualBasic.VariantType.Integer in Microsoft Visual Basic), with read-only access.
	    /// </returns>
	    [DispId(31)]
	    bool InTransaction
	    {
	        // This is exposed as a bool, so no BoYesNoEnum conversion is needed. Check it before
	        // calling EndTransaction.
	        [DispId(31)]
	        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
	        get;
	    }

	    /// <summary>Sets the SAP Business One database server type.</summary>
	    /// <returns>
	    /// Integer, with full access.
	    /// </returns>
	    [DispId(36)]
	    BoDataServerTypes DbServerType
	    {
	        // DbServerType is the only member of this interface with a setter, and both accessors
	        // share DispId 36.
	        [DispId(36)]
	        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
	        get;
	        // The setter must use the same DispId as the getter, otherwise the property splits
	        // into two dispatch members.
	        [DispId(36)]
	        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
	        [param: In]
	        set;
	    }

	    /// <summary>Returns the most recent error description. (Read-only property)</summary>
	    /// <returns>
	    /// String, with read-only access.
	    /// </returns>
	    [return: MarshalAs(UnmanagedType.BStr)]
	    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
	    [DispId(39)]
	    string GetLastErrorDescription();

	    /// <summary>Returns the most recent error code. (Read-only property)</summary>
	    /// <returns>
	    /// Long, with read-only access.
	    /// </returns>
	    [DispId(40)]
	    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
	    [return: MarshalAs(UnmanagedType.I4)]
	    int GetLastErrorCode();

	    /// <summary>Returns the version of the Company object. (Read-only property)</summary>
	    /// <returns>
	    /// n ProtoType e Version of the Company object. n Long, with read-only access.
	    /// </returns>
	    [DispId(42)]
	    int Version
	    {
	        // The getter shares DispId 42 and returns a 32-bit integer.
	        [DispId(42)]
	        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
	        [return: MarshalAs(UnmanagedType.I4)]
	        get;
	    }

	    /// <summary>Provides access to company service.</summary>
	    /// <returns>
	    /// Object, with read-only access.
	    /// </returns>
	    [DispId(46)]
	    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
	    [return: MarshalAs(UnmanagedType.Interface)]
	    CompanyService GetCompanyService();
	}
}
