using System;

namespace CylaLia.Core.Attributes
{
    /// <summary>
    /// Names the form uid an event handler serves.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class FormUidAttribute : Attribute
    {
        public string FormUid { get; }

        public FormUidAttribute(string formUid)
        {
            FormUid = formUid;
        }
    }

    /// <summary>
    /// Names the form type an event handler serves.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class FormTypeAttribute : Attribute
    {
        public string FormType { get; }

        public FormTypeAttribute(string formType)
        {
            FormType = formType;
        }
    }
}
