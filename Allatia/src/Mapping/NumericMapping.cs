/*
 * Holds numeric mappings: each NumericAssignment pairs a source with a decimal target and raises
 * PropertyChanged only when the target actually changes, which a BindingList of them forwards as
 * an item change. NumericMapping keeps these in a BindingList for grid binding. It can be built as
 * a copy of another mapping, pull targets from another mapping by matching sources, take over all
 * of another mapping's assignments, or zero every target. The bulk operations turn list events off
 * during the loop and raise a single reset afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace Mapping
{
    public class NumericAssignment<S>:INotifyPropertyChanged
        where S : new()
    {
        private S source;
        private decimal target;

        #region Constructors
        public NumericAssignment()
        {
        }

        public NumericAssignment(S s, decimal t)
        {
            this.Source = s;
            this.Target = t;
        }
        /// <summary>
        /// Source is assigned as is, so for a reference type S the copy and the original share one
        /// source object; Target is a decimal and is copied by value.
        /// </summary>
        public NumericAssignment(NumericAssignment<S> na)
        {
            this.Source = na.Source;
            this.Target = na.Target;
        }

        #endregion

        public S Source
        {
            set { source = value; }
            get { return source; }
        }

        public decimal Target
        {
            get { return target; }
            set
            {
                // Comparing first means that assigning the same value raises no PropertyChanged,
                // and so no item change on the bound list.
                if (target != value)
                {
                    target = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChangedEventArgs propertyChanged = new PropertyChangedEventArgs("Target");
                        this.PropertyChanged(this, propertyChanged);
                    }
                }
            }
        }

        public string ToString()
        {
            return "Source: " + Source.ToString() + " Target: " + Target.ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;

    }

    /// <summary>
    /// A collection of NumericAssigments, which Targets is an ordinary numerical data field presented in a DataGridView.
    /// </summary>
    /// <typeparam name="S"></typeparam>
    public class NumericMapping<S>
        where S : new()
    {
        private BindingList<NumericAssignment<S>> assignments = new BindingList<NumericAssignment<S>>();
        
        /// <summary>
        /// Assignments is the identification information of items mapped
        /// together with the new mappings. It is a list of sources with individual
        /// Targets.
        /// </summary>
        public BindingList<NumericAssignment<S>> Assignments
        {
            get { return assignments; }
            set
            {
                if (value != null)
                {
                    assignments = value;
                }
            }
        }
        public NumericMapping()
        {

        }

        /// <summary>
        /// Copies each assignment into a new NumericAssignment, so editing targets here does not
        /// change the other mapping.
        /// </summary>
        public NumericMapping(NumericMapping<S> other)
        {
            List<NumericAssignment<S>> temporaryAssignments = new List<NumericAssignment<S>>(other.assignments.Count);

            foreach (NumericAssignment<S> s in other.assignments)
            {
                NumericAssignment<S> na = new NumericAssignment<S>(s);
                temporaryAssignments.Add(na);
            }
            assignments = new System.ComponentModel.BindingList<NumericAssignment<S>>(temporaryAssignments);
        }

        /// <summary>
        /// For each own assignment, takes the target of the first assignment in existingMapping
        /// whose Source equals it; unmatched rows keep their target. E.g. own {a:1, b:2} read from
        /// {b:5, c:7} becomes {a:1, b:5}.
        /// </summary>
        public void ReadExisting(NumericMapping<S> existingMapping)
        {
            foreach (var assignment in Assignments)
            {
                NumericAssignment<S> value = existingMapping.Assignments.FirstOrDefault(x => x.Source.Equals(assignment.Source));
                if (value != null)
                    assignment.Target = value.Target;
            }
        }
        public void AdoptAllValues(NumericMapping<S> other)
        {
            // With list events off, clearing and adding cause no per-item notifications;
            // ResetBindings then sends one Reset so bound grids rebuild once.
            assignments.RaiseListChangedEvents = false;
            assignments.Clear();
            foreach (var mapping in other.assignments)
            {
                assignments.Add(new NumericAssignment<S>(mapping));
            }
            assignments.RaiseListChangedEvents = true;
            assignments.ResetBindings();
        }

        /// <summary>
        /// Items already at 0 raise nothing, and the other changes are not forwarded while list
        /// events are off; the final ResetBindings refreshes the bindings in one step.
        /// </summary>
        public void AllToZero()
        {
            assignments.RaiseListChangedEvents = false;
            foreach (var item in assignments)
            {
                item.Target = 0;
            }
            assignments.RaiseListChangedEvents = true;
            assignments.ResetBindings();
        }
    }
}
