using System;
using Ninject;
using Premium.Connections;
using Premium.Data.Structs;
using Premium.DataValidation.Polish;
using Premium.Utilities;
using Premium.Utilities.SAP;
using SAPbobsCOM;

namespace Premium.Services
{
    /// <summary>
    /// Settings of the own company taken from the company database.
    /// </summary>
    public class PremiumConfService
    {
        IKernel kernel;

        public PremiumConfService(IKernel kernel)
        {
            this.kernel = kernel;
        }

        /// <summary>
        /// The federal tax id of the company (OADM.TaxIdNum), e.g. "PL 526-025-09-95" gives "PL" and
        /// "5260250995"; null when the company has none.
        /// </summary>
        public RequesterNIP RequesterNIP
        {
            get
            {
                Recordset rs = null;
                try
                {
                    rs = kernel.Get<SAPConnection>().Company.GetBusinessObject(BoObjectTypes.BoRecordset);
                    rs.DoQuery(SAPConnection.Query.SelectOADM);
                    if (rs.RecordCount == 0)
                        return null;
                    var code = Common.getIDCodeFromNIPEU(Convert.ToString(rs.Fields.Item("TaxIdNum").Value));
                    if (code == null)
                        return null;
                    return new RequesterNIP { RequesterCountryCode = code.CountryCode, RequesterVatNumber = Validators.TrimNipOrRegon(code.ID) };
                }
                finally
                {
                    Memory.ReleaseComObject(rs);
                }
            }
        }
    }
}
