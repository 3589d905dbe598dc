/*
 * Pairs a float amount with a code string. The float keeps only about seven significant digits,
 * and CodeValut is null until assigned.
 */
namespace Premium.Data.Structs
{
    public class ValueAndValuteCode
    {
        private string codeValut;

        private float value;

        public string CodeValut
        {
            get { return codeValut; }
            set { codeValut = value; }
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
    }
}
