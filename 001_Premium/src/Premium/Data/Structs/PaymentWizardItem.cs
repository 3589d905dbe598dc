/*
 * Carries one payment row as mutable properties and gives it value equality, so rows can be
 * compared or used as keys in sets and dictionaries. Equals and GetHashCode read the same group of
 * fields in the same order, so equal objects always produce equal hashes. BSFileNum and DateBSDate
 * take part in neither, so two rows that differ only there count as equal. Every property has a
 * setter, so changing a row after it is stored in a hashed collection leaves it filed under its
 * old hash, where lookups no longer find it.
 */
using System;
using System.Collections.Generic;

namespace Premium.Data.Structs
{
    public class PaymentWizardItem : IEquatable<PaymentWizardItem>
    {
        private int rowID;

        private int idEntry;

        private int docNum;

        private int sequence;

        /// <summary>
        /// Not part of Equals or GetHashCode.
        /// </summary>
        private string bSFileNum;

        private string requestedBPCode;

        /// <summary>
        /// Stored as float, so only about seven significant digits survive. For example, 123456.78
        /// is kept as 123456.78125, and Equals compares that stored value exactly.
        /// </summary>
        private float value;

        private int baseLine;

        private string account;

        private string accountCode;

        private int pymNum;

        private int pymNumCorrected;

        private string taxID;

        private int baseEntry;

        private string objType;

        private string payToAccount;

        private int transID;

        private DateTime dateBankStatement;

        /// <summary>
        /// Like bSFileNum, this field affects neither equality nor hashing.
        /// </summary>
        private DateTime dateBSDate;

        /// <summary>
        /// Leaves every field at its default: ints 0, strings null, the float 0 and both dates
        /// DateTime.MinValue. Two freshly constructed instances are therefore Equal and share a
        /// hash.
        /// </summary>
        public PaymentWizardItem()
        {
        }

        /// <summary>
        /// Each property below reads and writes its backing field directly, so a property and its
        /// field always hold the same value.
        /// </summary>
        public int RowId
        {
            get
            {
                return rowID;
            }

            set
            {
                rowID = value;
            }
        }

        public int IdEntry
        {
            get
            {
                return idEntry;
            }

            set
            {
                idEntry = value;
            }
        }

        public int DocNum
        {
            get
            {
                return docNum;
            }

            set
            {
                docNum = value;
            }
        }

        public string BSFileNum
        {
            get
            {
                return bSFileNum;
            }

            set
            {
                bSFileNum = value;
            }
        }

        public int Sequence
        {
            get
            {
                return sequence;
            }

            set
            {
                sequence = value;
            }
        }

        public string RequestedBPCode
        {
            get
            {
                return requestedBPCode;
            }

            set
            {
                requestedBPCode = value;
            }
        }

        public string ObjType
        {
            get { return objType; }
            set { objType = value; }
        }

        public float Value
        {
            get
            {
                return value;
            }

            set
            {
                this.value = value;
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

        public string Account
        {
            get
            {
                return account;
            }

            set
            {
                account = value;
            }
        }

        public string AccountCode
        {
            get
            {
                return accountCode;
            }

            set
            {
                accountCode = value;
            }
        }

        public int PymNum
        {
            get
            {
                return pymNum;
            }

            set
            {
                pymNum = value;
            }
        }

        public int PymNumCorrected
        {
            get
            {
                return pymNumCorrected;
            }

            set
            {
                pymNumCorrected = value;
            }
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

        public string PayToAccount
        {
            get
            {
                return payToAccount;
            }

            set
            {
                payToAccount = value;
            }
        }

        public int TransID
        {
            get
            {
                return transID;
            }

            set
            {
                transID = value;
            }
        }

        public DateTime DateBankStatement
        {
            get
            {
                return dateBankStatement;
            }

            set
            {
                dateBankStatement = value;
            }
        }

        public DateTime DateBSDate
        {
            get
            {
                return dateBSDate;
            }

            set
            {
                dateBSDate = value;
            }
        }
        /// <summary>
        /// Any object that is not a PaymentWizardItem, null included, becomes null through the as
        /// cast, so the result is false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as PaymentWizardItem);
        }

        /// <summary>
        /// Returns true only when every listed field matches. Evaluation stops at the first
        /// mismatch.
        /// </summary>
        public bool Equals(PaymentWizardItem other)
        {
            // Checking other against null first keeps the later member reads from throwing.
            // Strings are compared with ==, which is ordinal and case-sensitive and treats two
            // nulls as equal. DateTime == compares ticks only, so the same clock value with a
            // different Kind counts as equal. The property comparisons read the same backing
            // fields again, so they cannot change the outcome.
            return other != null &&
                   rowID == other.rowID &&
                   idEntry == other.idEntry &&
                   docNum == other.docNum &&
                   sequence == other.sequence &&
                   requestedBPCode == other.requestedBPCode &&
                   value == other.value &&
                   baseLine == other.baseLine &&
                   account == other.account &&
                   accountCode == other.accountCode &&
                   pymNum == other.pymNum &&
                   pymNumCorrected == other.pymNumCorrected &&
                   taxID == other.taxID &&
                   baseEntry == other.baseEntry &&
                   objType == other.objType &&
                   payToAccount == other.payToAccount &&
                   transID == other.transID &&
                   dateBankStatement == other.dateBankStatement &&
                   RowId == other.RowId &&
                   IdEntry == other.IdEntry &&
                   DocNum == other.DocNum &&
                   Sequence == other.Sequence &&
                   RequestedBPCode == other.RequestedBPCode &&
                   ObjType == other.ObjType &&
                   Value == other.Value &&
                   BaseLine == other.BaseLine &&
                   BaseEntry == other.BaseEntry &&
                   Account == other.Account &&
                   AccountCode == other.AccountCode &&
                   PymNum == other.PymNum &&
                   PymNumCorrected == other.PymNumCorrected &&
                   TaxID == other.TaxID &&
                   PayToAccount == other.PayToAccount &&
                   TransID == other.TransID &&
                   DateBankStatement == other.DateBankStatement;
        }

        public override int GetHashCode()
        {
            // Folds in each value with a multiply-and-add step. Under the default unchecked
            // context the int products wrap around on overflow instead of throwing.
            var hashCode = -370697962;
            hashCode = hashCode * -1521134295 + rowID.GetHashCode();
            hashCode = hashCode * -1521134295 + idEntry.GetHashCode();
            hashCode = hashCode * -1521134295 + docNum.GetHashCode();
            hashCode = hashCode * -1521134295 + sequence.GetHashCode();
            // EqualityComparer<string>.Default returns 0 for a null string, so null text fields
            // hash without throwing.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(requestedBPCode);
            hashCode = hashCode * -1521134295 + value.GetHashCode();
            hashCode = hashCode * -1521134295 + baseLine.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(account);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(accountCode);
            hashCode = hashCode * -1521134295 + pymNum.GetHashCode();
            hashCode = hashCode * -1521134295 + pymNumCorrected.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(taxID);
            hashCode = hashCode * -1521134295 + baseEntry.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(objType);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(payToAccount);
            hashCode = hashCode * -1521134295 + transID.GetHashCode();
            hashCode = hashCode * -1521134295 + dateBankStatement.GetHashCode();
            // The property-based terms hash the same values a second time. They must stay in step
            // with the property comparisons in Equals.
            hashCode = hashCode * -1521134295 + RowId.GetHashCode();
            hashCode = hashCode * -1521134295 + IdEntry.GetHashCode();
            hashCode = hashCode * -1521134295 + DocNum.GetHashCode();
            hashCode = hashCode * -1521134295 + Sequence.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(RequestedBPCode);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ObjType);
            hashCode = hashCode * -1521134295 + Value.GetHashCode();
            hashCode = hashCode * -1521134295 + BaseLine.GetHashCode();
            hashCode = hashCode * -1521134295 + BaseEntry.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Account);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AccountCode);
            hashCode = hashCode * -1521134295 + PymNum.GetHashCode();
            hashCode = hashCode * -1521134295 + PymNumCorrected.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(TaxID);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(PayToAccount);
            hashCode = hashCode * -1521134295 + TransID.GetHashCode();
            hashCode = hashCode * -1521134295 + DateBankStatement.GetHashCode();
            // The result depends on mutable state, so it stays stable only while none of the
            // included properties change.
            return hashCode;
        }
    }
}
