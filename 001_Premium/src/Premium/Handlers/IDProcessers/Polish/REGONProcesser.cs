/*
 * Polish ID processor for REGON numbers. IsValidID checks the code with Validators.RegonValidate,
 * and WrongID holds the message Błędny REGON for a failed check.
 */
using Ninject;
using Premium.Connections;
using Premium.Data;
using Premium.DataValidation.Polish;
using Premium.Forms.Custom.CaptchaForm;
using Premium.Forms.SAP;
using Premium.Services;
using Premium.Utilities;
using Premium.Utilities.SAP;
using SyroRix.Data.Enumerators;
using SAPbouiCOM;


namespace Premium.Handlers.IDProcessers.Polish
{
    public class REGONProcesser : PolishIDProcesser
    {
        public REGONProcesser(IIDCode code, IdType id) : base(code, id)
        {
            WrongID = "Błędny REGON";
        }

        public override string WrongID { get; set; }
        public override bool IsValidID()
        {
            return Validators.RegonValidate(IDCode.ID);
        }
    }
}
