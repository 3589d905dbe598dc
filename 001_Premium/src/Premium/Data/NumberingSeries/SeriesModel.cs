/*
 * Wraps one row of numbering-series data so a grid or form can edit it and roll the edit back.
 * Every public property reads and writes the private SeriesData instance. BeginEdit snapshots that
 * instance, CancelEdit puts the snapshot back, and EndEdit keeps the changes. The string setters
 * other than FromFirstGrid trim their input, so surrounding whitespace is never stored.
 */
using System.ComponentModel;
using SAPbobsCOM;

namespace Premium.Data.NumberingSeries
{
    public class SeriesModel : IEditableObject
    {
        /// <summary>
        /// _data holds the live state. It starts as an empty SeriesData, so string properties read
        /// null and numbers read zero until set. CancelEdit may replace it with a different
        /// instance.
        /// </summary>
        private SeriesData _data = new SeriesData();
        /// <summary>
        /// _clone is non-null only between BeginEdit and the next EndEdit or CancelEdit.
        /// </summary>
        private SeriesData _clone;

        #region PublicProperties

        public bool Include
        {
            get => _data.Include;
            set => _data.Include = value;
        }

        public string Document
        {
            get => _data.Document;
            // Trim is called on value directly, so assigning null throws NullReferenceException
            // instead of storing null. The same holds for every setter that trims.
            set => _data.Document = value.Trim();
        }

        public string DocumentName
        {
            get => _data.DocumentName;
            set => _data.DocumentName = value.Trim();
        }

        public int SeriesNr
        {
            get => _data.SeriesNr;
            set => _data.SeriesNr = value;
        }

        public int SeriesNrNew
        {
            get => _data.SeriesNrNew;
            set => _data.SeriesNrNew = value;
        }

        public string Name
        {
            get => _data.Name;
            set => _data.Name = value.Trim();
        }

        public int InitialNumber
        {
            get => _data.InitialNumber;
            set => _data.InitialNumber = value;
        }

        public int NextNumber
        {
            get => _data.NextNumber;
            set => _data.NextNumber = value;
        }

        public int LastNumber
        {
            get => _data.LastNumber;
            set => _data.LastNumber = value;
        }

        public string PeriodIndicator
        {
            get => _data.PeriodIndicator;
            set => _data.PeriodIndicator = value.Trim();
        }

        public string Prefix
        {
            get => _data.Prefix;
            set => _data.Prefix = value.Trim();
        }

        public string Suffix
        {
            get => _data.Suffix;
            set => _data.Suffix = value.Trim();
        }

        public string Remarks
        {
            get => _data.Remarks;
            set => _data.Remarks = value.Trim();
        }

        public string FromFirstGrid
        {
            get => _data.FromFirstGrid;
            // Unlike the other string setters, this one stores the value untrimmed and accepts
            // null.
            set => _data.FromFirstGrid = value;
        }

        public BoSeriesGroupEnum GroupCode
        {
            get => _data.GroupCode;
            set => _data.GroupCode = value;
        }

        #endregion PublicProperties

        #region IEditableObject

        public void BeginEdit()
        {
            // A second BeginEdit with no end in between replaces the snapshot with the current,
            // already edited state. CancelEdit then rolls back only to that point.
            _clone = new SeriesData(_data);
        }

        public void CancelEdit()
        {
            // Without this guard, _data would become null and every property would throw
            // afterwards.
            if (_clone == null)
                return;
            _data = _clone;
            _clone = null;
        }

        public void EndEdit()
        {
            // Clearing the snapshot commits the edits, because they were already made on _data.
            _clone = null;
        }

        #endregion IEditableObject

        private class SeriesData
        {
            public string Document;
            public string DocumentName;
            public string FromFirstGrid;
            public int SeriesNr;
            public int SeriesNrNew;
            public string Name;
            public int InitialNumber;
            public int NextNumber;
            public int LastNumber;
            public string PeriodIndicator;
            public string Prefix;
            public string Suffix;
            public string Remarks;
            public BoSeriesGroupEnum GroupCode;
            public bool Include;
            public SeriesData()
            {
            }

            /// <summary>
            /// Copies every field. A shallow copy is enough because the fields are strings, ints, a
            /// bool and an enum, and none of these can be changed in place by later edits.
            /// </summary>
            public SeriesData(SeriesData copy)
            {
                Document = copy.Document;
                DocumentName = copy.DocumentName;
                FromFirstGrid = copy.FromFirstGrid;
                SeriesNr = copy.SeriesNr;
                SeriesNrNew = copy.SeriesNrNew;
                Name = copy.Name;
                InitialNumber = copy.InitialNumber;
                NextNumber = copy.NextNumber;
                LastNumber = copy.LastNumber;
                PeriodIndicator = copy.PeriodIndicator;
                Prefix = copy.Prefix;
                Suffix = copy.Suffix;
                Remarks = copy.Remarks;
                GroupCode = copy.GroupCode;
                Include = copy.Include;
            }
        }
    }
}
