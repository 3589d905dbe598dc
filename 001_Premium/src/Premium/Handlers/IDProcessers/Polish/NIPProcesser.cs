/*
 * Polish ID processor for NIP numbers. IsValidID checks the code with Validators.IsValidNIP, and
 * WrongID holds the message Błędny NIP.
 */
using Ninject;
using Premium.Data;
using Premium.DataValidation.Polish;
using Premium.Forms.Custom.CaptchaForm;
using Premium.Forms.SAP;
using Premium.Services;
using SyroRix.Data.Enumerators;


namespace Premium.Handlers.IDProcessers.Polish
{
    public class NIPProcesser : PolishIDProcesser
    {
        public NIPProcesser(IIDCode code, IdType idtype) : base(code, idtype)
        {
            WrongID = "Błędny NIP";
        }

        public override string WrongID { get; set; }
        public override bool IsValidID()
        {
            return Validators.IsValidNIP(IDCode.ID);
        }
    }
}
