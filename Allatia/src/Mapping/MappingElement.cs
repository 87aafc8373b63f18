using System;

namespace Mapping
{
    /// <summary>
    /// Base of the sources and targets of a Mapping: a text for the grid and a typed equality.
    /// </summary>
    public abstract class MappingElement
    {
        public abstract String Description { get; }

        public virtual bool Equals(MappingElement other)
        {
            return ReferenceEquals(this, other);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MappingElement);
        }

        public override int GetHashCode()
        {
            return Description.GetHashCode();
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
