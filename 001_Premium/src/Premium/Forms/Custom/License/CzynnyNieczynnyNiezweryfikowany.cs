/*
 * Plain mutable holder pairing one VatViesEnum value with three integer counts; each property only
 * wraps its private field, with no validation, and the counts start at zero.
 */
using Premium.Data.Enumerations;

namespace Premium.Forms.Custom.License
{
    class CzynnyNieczynnyNiezweryfikowany
    {
        VatViesEnum vatVies;
        int active;
        int inActive;
        int unverified;
        public VatViesEnum VatVies { get => vatVies; set => vatVies = value; }
        public int Active { get => active; set => active = value; }
        public int InActive { get => inActive; set => inActive = value; }
        public int Unverified { get => unverified; set => unverified = value; }
    }
}
