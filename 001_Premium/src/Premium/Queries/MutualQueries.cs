/*
 * Keeps more HANA SQL templates as constants and exposes each through a static read-only property,
 * so they are used without an instance. Placeholders such as {0} are left for callers to fill
 * before execution. A private helper encodes a TimeSpan as an hours-and-minutes integer.
 */
using System;
using SyroRix.Data.Enumerators;

namespace Premium.Queries
{
    public class MutualQueries
    {
        // Common
        private const string selectFormTypesFromAll = "SELECT DISTINCT T0.\"U_Form\" FROM \"@CT_PR_OLSP\" T0 UNION SELECT \"U_FormType\" FROM \"@CT_PR_PRCF\"";
        private const string selectUDOLSConfiguration = "SELECT T0.\"U_Form\", T0.\"U_Item\", T0.\"U_Column\" FROM \"@CT_PR_OLSP\" T0";
        private const string selectPrintingReportType = "select \"CODE\" from \"RTYP\" where \"FRM_TYPE\"=N'{0}'";
        private const string selectPrintingConfiguration = "select * from \"@CT_PR_PRCF\"";
        private const string selectIndices = "SELECT * FROM OPID";
        private const string selectAllDataBusinessPartners = "SELECT * FROM OCRD";
        private const string selectUserID = "select \"USERID\" from \"OUSR\" where \"USER_CODE\"=N'{0}'";
        /// <summary>
        /// TOP 1 without ORDER BY returns OBJTYPE from whichever row the database reads first. {0}
        /// is a quoted table name, and an empty table gives no row.
        /// </summary>
        private const string selectObjType = "select TOP 1 \"OBJTYPE\" from \"{0}\"";
        public static string SelectFormTypesFromAll
        {
            get
            {
                return selectFormTypesFromAll;
            }
        }

        public static string SelectUDOLSConfiguration
        {
            get
            {
                return selectUDOLSConfiguration;
            }
        }

        public static string SelectPrintingReportType
        {
            get
            {
                return selectPrintingReportType;
            }
        }

        public static string SelectPrintingConfiguration
        {
            get
            {
                return selectPrintingConfiguration;
            }
        }

        public static string SelectIndices
        {
            get
            {
                return selectIndices;
            }
        }

        public static string SelectAllDataBusinessPartners
        {
            get
            {
                return selectAllDataBusinessPartners;
            }
        }

        public static string SelectUserID
        {
            get
            {
                return selectUserID;
            }
        }
        public static string SelectObjType
        {
            get
            {
                return selectObjType;
            }
        }


        /// <summary>
        /// Computes hours times 100 plus minutes, so 14:35 becomes 1435. Days and seconds are
        /// ignored, so one day and 2:05 gives 205.
        /// </summary>
        private static int ConvertToSapTime(TimeSpan time)
        {
            return ((time.Hours * 100) + time.Minutes);
        }

    }
}
