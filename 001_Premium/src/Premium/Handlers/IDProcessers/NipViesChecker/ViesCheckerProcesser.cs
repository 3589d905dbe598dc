/*
 * Concrete VIES checker with a fixed WrongID message. IsValidID checks the NIP only for country
 * code "PL" in any letter case, e.g. "pl", and accepts every other country code unchecked.
 */
using Ninject;
using SyroRix.Data.Enumerators;
using System;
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
    public class ViesCheckerProcesser : ViesCheckerIDProcesser
    {
        public ViesCheckerProcesser(IIDCode code, IdType idtype) : base(code, idtype)
        {
            this.WrongID = "Błędny NIP";
        }

        public override string WrongID { get; set; }

        public override bool IsValidID()
        {
            if (this.IDCode.CountryCode.Equals("PL", StringComparison.InvariantCultureIgnoreCase) == false)
            {
                return true;
            }

            // Validates the raw ID, not the trimmed form that Process sends to the service.
            return Validators.IsValidNIP(this.IDCode.ID);
        }
    }
}
