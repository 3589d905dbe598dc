/*
 * Groups account, bank code, tax id, a value date, object type, card code and several int
 * references into one mutable object of plain get/set properties. The constructor only sets the
 * value date; everything else waits for the caller.
 */
using System;

namespace Premium.Data.Structs
{
    public class WhiteListInput
    {
        private string account;
        private string bankCode;
        private DateTime vDate;
        private string taxID;
        private string objectType;
        /// <summary>
        /// Like the other int references below, baseEntry defaults to 0, which cannot be told apart
        /// from an explicit 0.
        /// </summary>
        private int baseEntry;
        private int baseLine;
        private string cardCode;
        private int journalEntryCode;
        private int groupID;
        private int absEntry;
        /// <summary>
        /// Unlike in ViesInput, requestResponse gets no initial value, so it reads null until
        /// assigned.
        /// </summary>
        private string requestResponse;
        /// <summary>
        /// VDate starts as DateTime.Now, the local time including the time of day. A caller that
        /// needs a date-only value must strip or replace it.
        /// </summary>
        public WhiteListInput()
        {
            VDate = DateTime.Now;
        }

        public string Account
        {
            get { return account; }
            set { account = value; }
        }

        public string BankCode
        {
            get { return bankCode; }
            set { bankCode = value; }
        }

        public DateTime VDate
        {
            get { return vDate; }
            set { vDate = value; }
        }

        public string TaxID
        {
            get
            {
                return taxID;
            }

            set
            {
                taxID = value;
            }
        }

        public string ObjectType
        {
            get
            {
                return objectType;
            }

            set
            {
                objectType = value;
            }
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

        public int BaseLine
        {
            get
            {
                return baseLine;
            }

            set
            {
                baseLine = value;
            }
        }

        public string CardCode
        {
            get { return cardCode; }
            set { cardCode = value; }
        }

        public string RequestResponse
        {
            get { return requestResponse; }
            set { requestResponse = value; }
        }

        public int JournalEntryCode
        {
            get { return journalEntryCode; }
            set { journalEntryCode = value; }
        }

        public int GroupID
        {
            get
            {
                return groupID;
            }

            set
            {
                groupID = value;
            }
        }

        public int AbsEntry
        {
            get
            {
                return absEntry;
            }

            set
            {
                absEntry = value;
            }
        }
    }
}
