using System;

namespace ALLATIA.Util
{
    /// <summary>
    /// Put on an enum: converts the enum's stored text to its integer value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public abstract class StringToIntConverterAttribute : Attribute
    {
        public abstract int Convert(string s);
    }
}
