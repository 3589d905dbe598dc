/*
 * Holds the UI application and the DI API company; assigning Company picks a HANA or SQL Server
 * query dialect from the company's database server type.
 */
using Ninject;
using Premium.Queries;
using SAPbobsCOM;

namespace Premium.Connections
{
	public class SAPConnection
	{
		Company company;
		IKernel kernel;

		public SAPbouiCOM.Application application { get; set; }
		/// <summary>
		/// Both are static and reset on each Company assignment, so the latest assignment on any
		/// instance decides them for the whole process.
		/// </summary>
		public static BoDataServerTypes ServerType { get; private set; }
		public static IQuery Query { get; private set; }
		public Company Company
		{
			get => this.company;
			set
			{
				this.company = value;

				if (company.DbServerType == BoDataServerTypes.dst_HANADB)
				{
					Query = new HANAQuery();
				}
				else
				{
					Query = new MSSQLQuery();
				}
				ServerType = company.DbServerType;
			}
		}

		public SAPConnection(IKernel kernel)
		{
			this.kernel = kernel;
		}
	}
	
}
