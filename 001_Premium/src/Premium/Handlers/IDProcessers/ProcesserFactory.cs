/*
 * Static factory that creates the concrete ID processors and returns them as their base types, so
 * callers do not depend on the concrete classes.
 */
using Premium.Data;
using Premium.Data.IDProcessers;
using Premium.Handlers.IDProcessers.Default;
using Premium.Handlers.IDProcessers.NipViesChecker;
using Premium.Handlers.IDProcessers.Polish;
using SyroRix.Data.Enumerators;

namespace Premium.Handlers.IDProcessers
{
    public class ProcesserFactory
    {
        public static PolishIDProcesser GetPolishProcesser(IIDCode code, IdType type)
        {
            switch (type)
            {
                case IdType.NIP:
                    return new NIPProcesser(code, type);

                case IdType.REGON:
                    return new REGONProcesser(code, type);
            }
            // Any IdType other than NIP or REGON still gets an NIPProcesser. It keeps the given
            // type but validates the code as a NIP.
            return new NIPProcesser(code, type);
        }
        public static DefaultIDProcesser GetDefaultProcesser(IIDCode code)
        {
            return new DefaultProcesser(code);
        }

        public static NipCheckerIDProcesser GetNipProcesser(IIDCode code, IdType type)
        {
            return new NipCheckerProcesser(code, type);
        }
        public static ViesCheckerIDProcesser GetViesProcesser(IIDCode code, IdType type)
        {
            return new ViesCheckerProcesser(code, type);
        }

    }
}
