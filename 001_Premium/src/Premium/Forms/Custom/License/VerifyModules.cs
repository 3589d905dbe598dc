/*
 * Holds two boolean flags as plain properties over private fields, both false until set.
 */
namespace Premium.Forms.Custom.License
{
    class VerifyModules
    {
        bool vatCzynny;
        bool vatUE;
        public bool VatCzynny { get => vatCzynny; set => vatCzynny = value; }
        public bool VatUE { get => vatUE; set => vatUE = value; }
    }
}
