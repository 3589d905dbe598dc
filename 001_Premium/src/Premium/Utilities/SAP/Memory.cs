/*
 * Releases runtime wrappers of COM objects, given either as one object or as several through
 * params. Arguments that are null or are not COM objects are skipped.
 */
using System.Runtime.InteropServices;

namespace Premium.Utilities.SAP
{
    public class Memory
    {
        public static void ReleaseComObject(object ComObject)
        {
            if (ComObject != null && Marshal.IsComObject(ComObject))
            {
                Marshal.ReleaseComObject(ComObject);
                // FinalReleaseComObject sets the wrapper's reference count to zero, so the object
                // cannot be used through any reference afterwards.
                Marshal.FinalReleaseComObject(ComObject);
                ComObject = null;
            }
        }

        public static void ReleaseComObject(params object[] ComObject)
        {
            for (int i = 0; i < ComObject.Length; i++)
            {
                if (ComObject[i] != null && Marshal.IsComObject(ComObject[i]))
                {
                    Marshal.ReleaseComObject(ComObject[i]);
                    Marshal.FinalReleaseComObject(ComObject[i]);
                    ComObject[i] = null;
                }
            }
        }
    }
}
