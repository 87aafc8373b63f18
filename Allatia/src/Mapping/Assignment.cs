using System.Collections.Generic;
using System.ComponentModel;

namespace Mapping
{
    /// <summary>
    /// One source with its chosen target. Besides the common targets of the Mapping, an assignment
    /// may offer its own SpecialTargets and the NoTarget choice.
    /// </summary>
    public class Assignment<S, T> : INotifyPropertyChanged
        where S : MappingElement, new()
        where T : MappingElement, new()
    {
        public static T NoTarget = new T();

        private S source;
        private T target;

        public Assignment()
        {
        }

        public Assignment(S s, T t)
        {
            this.source = s;
            this.target = t;
        }

        public S Source
        {
            get { return source; }
            set { source = value; }
        }

        public T Target
        {
            get { return target; }
            set
            {
                target = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Target"));
            }
        }

        public bool AllowNoTarget = true;

        public List<T> SpecialTargets = new List<T>();

        /// <summary>
        /// Source and target are shared; the special target list is copied.
        /// </summary>
        public Assignment<S, T> Clone()
        {
            Assignment<S, T> copy = new Assignment<S, T>(source, target);
            copy.AllowNoTarget = AllowNoTarget;
            copy.SpecialTargets = new List<T>(SpecialTargets);
            return copy;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
