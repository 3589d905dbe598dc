/*
 * Default concrete processor: IsValidID accepts every ID and WrongID stays null, so everything
 * else, including the VIES lookup, comes from DefaultIDProcesser.
 */
using Ninject;
using SAPbouiCOM;
using Premium.Connections;
using Premium.Data;
using Premium.Exceptions;
using Premium.Forms.SAP;
using Premium.Services;
using Premium.Utilities;
using Premium.Utilities.SAP;

namespace Premium.Handlers.IDProcessers.Default
{
    public class DefaultProcesser : DefaultIDProcesser
    {
        public DefaultProcesser(IIDCode code) : base(code)
        {
        }

        public override string WrongID { get; set; }

        public override bool IsValidID()
        {
            return true;
        }
    }

}
