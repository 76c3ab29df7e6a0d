/*
 * Presents one hierarchy's calculations as a read-only, filtered view over the alias-wide
 * calculation collection, which remains the only store. A calculation belongs to the view when its
 * OwnerID matches the hierarchy's unique path, ignoring case. Every count, index and enumeration
 * filters the alias collection again, and the alias collection's Added and Refreshed events are
 * relayed to this view's subscribers. Adding and pasting throw ReadOnlyCalculationCollection and
 * Copy throws NotSupportedException; Refresh refreshes the whole alias collection, not only this
 * hierarchy's share.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Common.Exceptions;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Implementation of hierarchy object.
    /// </summary>
    internal class SubCalculations : ICalculations
    {
        private IHierarchy _hierarchy;
        private DatabaseAlias _alias;
        private string _owner;

        public SubCalculations(IHierarchy hierarchy)
        {
            _hierarchy = hierarchy;
            // The alias is reached three parents up from the hierarchy, and its calculation
            // collection's events drive this view's own events.
            _alias = _hierarchy.Parent.Parent.Parent as DatabaseAlias;
            _alias.Calculations.Added += new EventHandler<CalculationEventArgs>(calculations_Added);
            _alias.Calculations.Refreshed += new EventHandler<EventArgs>(calculations_Refreshed);
            // The owner key is taken once here; every calculation is later matched against it.
            _owner = (_hierarchy as Hierarchy).HierarchyUniquePath.ToString();
        }

        public event EventHandler<CalculationEventArgs> Added;
        public event EventHandler<EventArgs> Refreshed;

        public int Count
        {
            get
            {
                return _alias.Calculations.Cast<ProjectCalculationEx>().Count(IsMyCalculation);
            }
        }
        public ICalculation this[int index]
        {
            get
            {
                // The index counts only this hierarchy's calculations: with alias calculations X
                // (this hierarchy), Y (another), Z (this hierarchy), index 1 gives Z; an index at
                // or past the filtered count makes ElementAt throw.
                return _alias.Calculations.Cast<ProjectCalculationEx>().Where(IsMyCalculation).ElementAt(index);
            }
        }
        public ICalculation this[Guid guid]
        {
            get
            {
                // Lookup goes through the alias collection, and a calculation owned by another
                // hierarchy is reported as absent with null.
                var calc = _alias.Calculations[guid] as ProjectCalculationEx;
                if (calc != null && IsMyCalculation(calc))
                    return calc;
                return null;
            }
        }
        public ICalculation this[string name]
        {
            get
            {
                var calc = _alias.Calculations[name] as ProjectCalculationEx;
                if (calc != null && IsMyCalculation(calc))
                    return calc;
                return null;
            }
        }

        public CollectionPermissionAccess Permission
        {
            get 
            {
                return _alias.Calculations.Permission;
            }
        }

        public bool Refresh()
        {
            // Refreshes every calculation in the alias collection; its Refreshed event then
            // reaches this view's subscribers through calculations_Refreshed.
            return _alias.Calculations.Refresh();
        }

        public ICalculation Add(string name)
        {
            throw new ReadOnlyCalculationCollection();
        }

        public ICalculation Add(string name, IHierarchy hierarchy)
        {
            throw new ReadOnlyCalculationCollection();
        }

        public ICalculation Add(string name, string description, IHierarchy hierarchy)
        {
            throw new ReadOnlyCalculationCollection();
        }

        public IList<ICalculation> Paste(XmlLoader loader, IHierarchy hierarchy)
        {
            throw new ReadOnlyCalculationCollection();
        }

        public void Copy(XmlBuilder builder)
        {
            throw new NotSupportedException("This method is not supported on the sub-collection.");
        }

        public IEnumerator<ICalculation> GetEnumerator()
        {
            return _alias.Calculations.Cast<ProjectCalculationEx>().Where(IsMyCalculation).Cast<ICalculation>().GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void calculations_Added(object sender, CalculationEventArgs e)
        {
            // Only additions owned by this hierarchy are passed on, reusing the original event
            // arguments.
            if (IsMyCalculation(e.Object as ProjectCalculationEx) &&
                this.Added != null)
            {
                this.Added(this, e);
            }
        }
        private void calculations_Refreshed(object sender, EventArgs e)
        {
            // Refreshes are relayed unfiltered, since a refresh covers all calculations.
            if (this.Refreshed != null)
            {
                this.Refreshed(this, e);
            }
        }

        private bool IsMyCalculation(ProjectCalculationEx calculation)
        {
            // Null covers both a null argument and an added object that is not a
            // ProjectCalculationEx.
            if (calculation == null)
                return false;
            // If the hierarchy that this is for is not the same
            if (string.Compare(_owner, calculation.OwnerID, true) != 0)
                return false;
            // Otherwise, valid
            return true;
        }
    }
}
