/*
 * Holds the data of one check request and its response as mutable properties that a caller fills
 * in and passes on. The constructor stamps the creation date and time from the local clock and
 * starts the response as an empty string. All other values keep their defaults until assigned.
 */
using System;

namespace Premium.Data.Structs
{
    public class ViesInput
    {
        private int userSign;

        private DateTime createDate;

        private DateTime createTime;

        private string requestedCardCode;

        private string requestedTax;

        private string requestResponse;

        private string objectType;

        private int baseEntry;

        private string baseCode;

        private string cardCode;

        private string checkType;

        private string _ref;

        private string result;

        private string requestIdentifier;

        /// <summary>
        /// DateTime.Now is read twice, so CreateDate and CreateTime can differ by a few ticks. Both
        /// hold the full local date and time of day, not one part each.
        /// </summary>
        public ViesInput()
        {
            createDate = DateTime.Now;
            createTime = DateTime.Now;
            // RequestResponse therefore reads "" rather than null before a response is set, so
            // reading its Length right after construction does not throw. RequestedCardCode,
            // RequestedTax and the other strings still start as null.
            requestResponse = "";
        }

        public int UserSign
        {
            get { return userSign; }
            set { userSign = value; }
        }

        public DateTime CreateDate
        {
            get { return createDate; }
            set { createDate = value; }
        }

        public DateTime CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }

        public string RequestedCardCode
        {
            get { return requestedCardCode; }
            set { requestedCardCode = value; }
        }

        public string RequestedTax
        {
            get { return requestedTax; }
            set { requestedTax = value; }
        }

        public string RequestResponse
        {
            get { return requestResponse; }
            set { requestResponse = value; }
        }

        public string ObjectType
        {
            get { return objectType; }
            set { objectType = value; }
        }

        public int BaseEntry
        {
            get
            {
                return baseEntry;
            }

            set
            {
                baseEntry = value;
            }
        }

        public string BaseCode
        {
            get { return baseCode; }
            set { baseCode = value; }
        }

        public string CheckType
        {
            get { return checkType; }
            set { checkType = value; }
        }

        /// <summary>
        /// Backed by _ref because ref is a C# keyword.
        /// </summary>
        public string Ref
        {
            get { return _ref; }
            set { _ref = value; }
        }

        public string Result
        {
            get { return result; }
            set { result = value; }
        }

        public string RequestIdentifier
        {
            get
            {
                return requestIdentifier;
            }

            set
            {
                requestIdentifier = value;
            }
        }
    }
}
