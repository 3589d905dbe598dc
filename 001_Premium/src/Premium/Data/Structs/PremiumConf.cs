/*
 * Holds configuration switches and a few settings as one object. Each value sits in a private
 * field behind a plain get/set property, with no validation or change notification, so readers see
 * exactly what the last caller assigned. A new instance has every flag false, every string null
 * and the amount zero until something fills it in.
 */
namespace Premium.Data.Structs
{
    public class PremiumConf
    {
        /// <summary>
        /// Nothing here links the thirteen bool fields that run from here through
        /// enAutomaticCheckVIESOnWz. Any combination can be set; for example, EnNipGusPrefix can be
        /// true while EnNipGus is false.
        /// </summary>
        private bool enWebSvcCheck;

        private bool enVatCheck;

        private bool enViesCheck;

        private bool enRegonGus;

        private bool enNipGus;

        private bool enNipGusPrefix;

        private bool enCpSeries;

        private bool enUDOLine;

        private bool enCrystalPrint;

        private bool enWhiteList;

        private bool enCostAccounting;

        private bool enUserFieldsUpdater;

        private bool enAutomaticCheckVIESOnWz;

        /// <summary>
        /// Nothing here trims or checks this value, so null or empty text stays exactly as
        /// assigned.
        /// </summary>
        private string jpkTableName;

        /// <summary>
        /// Stored as float, so a value such as 123456.78 is kept as 123456.78125. Readers comparing
        /// amounts should expect that rounding.
        /// </summary>
        private float cT_WL_Amount;

        /// <summary>
        /// Kept as raw text. This class neither parses nor validates it, so null and malformed
        /// values pass through unchanged.
        /// </summary>
        private string cT_WM_MFAPI_Addr;

        /// <summary>
        /// Held as text rather than a number, so an ordinal comparison would place "10" before "9".
        /// </summary>
        private string tableVersion;

        /// <summary>
        /// Every property below follows this pattern: a direct read or write of its field with no
        /// side effects. Assigning the same value twice triggers nothing.
        /// </summary>
        public bool EnWebSvcCheck
        {
            get
            {
                return enWebSvcCheck;
            }

            set
            {
                enWebSvcCheck = value;
            }
        }

        public bool EnVatCheck
        {
            get
            {
                return enVatCheck;
            }

            set
            {
                enVatCheck = value;
            }
        }

        public bool EnViesCheck
        {
            get
            {
                return enViesCheck;
            }

            set
            {
                enViesCheck = value;
            }
        }

        public bool EnRegonGus
        {
            get
            {
                return enRegonGus;
            }

            set
            {
                enRegonGus = value;
            }
        }

        public bool EnNipGus
        {
            get
            {
                return enNipGus;
            }

            set
            {
                enNipGus = value;
            }
        }

        public bool EnNipGusPrefix
        {
            get
            {
                return enNipGusPrefix;
            }

            set
            {
                enNipGusPrefix = value;
            }
        }

        public bool EnCpSeries
        {
            get
            {
                return enCpSeries;
            }

            set
            {
                enCpSeries = value;
            }
        }

        public bool EnUDOLine
        {
            get
            {
                return enUDOLine;
            }

            set
            {
                enUDOLine = value;
            }
        }

        public bool EnCrystalPrint
        {
            get
            {
                return enCrystalPrint;
            }

            set
            {
                enCrystalPrint = value;
            }
        }

        public bool EnWhiteList
        {
            get
            {
                return enWhiteList;
            }

            set
            {
                enWhiteList = value;
            }
        }

        public bool EnCostAccounting
        {
            get
            {
                return enCostAccounting;
            }

            set
            {
                enCostAccounting = value;
            }
        }

        public bool EnUserFieldsUpdater
        {
            get
            {
                return enUserFieldsUpdater;
            }

            set
            {
                enUserFieldsUpdater = value;
            }
        }

        public bool EnAutomaticCheckVIESOnWz
        {
            get
            {
                return enAutomaticCheckVIESOnWz;
            }

            set
            {
                enAutomaticCheckVIESOnWz = value;
            }
        }

        public string JpkTableName
        {
            get
            {
                return jpkTableName;
            }

            set
            {
                jpkTableName = value;
            }
        }

        /// <summary>
        /// The float passes through untouched in both directions. No rounding to a fixed number of
        /// decimals happens here.
        /// </summary>
        public float CT_WL_Amount
        {
            get
            {
                return cT_WL_Amount;
            }

            set
            {
                cT_WL_Amount = value;
            }
        }

        public string CT_WM_MFAPI_Addr
        {
            get
            {
                return cT_WM_MFAPI_Addr;
            }

            set
            {
                cT_WM_MFAPI_Addr = value;
            }
        }

        public string TableVersion
        {
            get { return tableVersion; }
            set { tableVersion = value; }
        }
    }
}
