/*
 * Concrete NIP checker: the constructor sets WrongID to a fixed message, and IsValidID passes the
 * untrimmed ID straight to Validators.IsValidNIP, whatever the country code.
 */
using Ninject;
using SyroRix.Data.Enumerators;
using Premium.Connections;
using Premium.Data;
using Premium.DataValidation.Polish;
using Premium.Exceptions;
using Premium.Forms.SAP;
using Premium.Handlers.IDProcessers.Default;
using Premium.Services;
using Premium.Utilities;
using Premium.Utilities.SAP;
using SAPbouiCOM;

namespace Premium.Handlers.IDProcessers.NipViesChecker
{
    public class NipCheckerProcesser : NipCheckerIDProcesser
    {
        public NipCheckerProcesser(IIDCode code, IdType idtype) : base(code, idtype)
        {
            this.WrongID = "Błędny NIP";
        }

        public override string WrongID { get; set; }

        public override bool IsValidID()
        {
            return Validators.IsValidNIP(this.IDCode.ID);
        }
    }
}
