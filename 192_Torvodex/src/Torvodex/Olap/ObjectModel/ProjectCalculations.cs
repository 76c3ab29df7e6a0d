using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.Common.Exceptions;

namespace Torvodex.Olap.ObjectModel
{
	/// <summary>
	/// Arguments set for the Calculation event
	/// </summary>
	public sealed class CalculationEventArgs : AddedEventArgs<ICalculation>
	{
		/// <summary>
		/// Construcotr for a calculation arguments object
		/// <param name="calculation" type="Torvodex.Olap.ObjectModel.ICalculation">
		///		<para>
		///		Object of type <see cref="Torvodex.Olap.ObjectModel.ICalculation"/>
		///		</para>
		///	</param>
		/// </summary>
		internal CalculationEventArgs(ICalculation calculation)
			: base(calculation)
		{
		}
	}

	/// <summary>
	/// Implementation of object collection of type <see cref="Torvodex.Olap.ObjectModel.ICalculations"/>
	/// </summary>
	internal class ProjectCalculationsEx : ProjectCalculations, ICalculations
	{
		/// <summary>
		/// Parent of data source
		/// </summary>
		private DatabaseAlias parent;
		/// <summary>
		/// Member variable to hold event for Calculation
		/// </summary>
        private EventHandler<CalculationEventArgs> calculationAdded;
		/// <summary>
		/// Event for refreshing the calculation
		/// </summary>
        private EventHandler<EventArgs> calculationRefreshed;


        /// <summary>
        /// Assumes the parent is a ProjectAlias. Any other type makes the cast produce null and
        /// throws a NullReferenceException here.
        /// </summary>
        public ProjectCalculationsEx(DataObjectBase _parent)
            : base(_parent, false)
        {
            this.parent = (_parent as ProjectAlias).ProjectDataSource as DatabaseAlias;
        }
        public new ICalculation this[int index]
        {
            get
            {
                return base[index] as ICalculation;
            }
        }
		public new ICalculation this[Guid guid]
		{
            get
            {
                return base[guid] as ICalculation;
            }
        }
		public new ICalculation this[string name]
		{
			get 
			{
                return base[name] as ICalculation;
            }
		}
        public CollectionPermissionAccess Permission
        {
            get
            {
                return DWCoreObjectUpdater.GetChildrenPermissions(parent.Project);
            }
        }

        public new bool Refresh()

        {
            // When connected, every existing calculation is dropped before the collection reloads.
            // The reloaded calculations are then created again afterwards.
            if (this.parent.Connected)
            {
                foreach (ProjectCalculationEx calc in this)
                {
                    calc.Drop();
                }
            }
            base.Refresh(true);

            if (this.parent.Connected)
            {
                // Create in the order in which they were made
                foreach (ProjectCalculationEx calc in SortedByCreationOrder)
                {
                    calc.Create();
                }
            }

            if (calculationRefreshed != null)
			{
                calculationRefreshed(this, EventArgs.Empty);
			}

			return true;
		}

        public ICalculation Add(string name)
        {
            // This overload adds nothing and always returns null.
            return null;
        }

        public ICalculation Add(string name, IHierarchy hierarchy)
        {
            return AddInternal(name, null, hierarchy);
        }

        public ICalculation Add(string name, string description, IHierarchy hierarchy)
        {
            return AddInternal(name, description, hierarchy);
        }


        public void Copy(QuateTo.Tools.Xml.XmlBuilder builder)
        {
            builder.BeginElement("Calculations");
            foreach (ICalculation calc in this)
            {
                calc.Copy(builder);
            }
            builder.EndElement();
        }

		/// <summary>
		/// Function to paste a Calculation in the cube.
		/// <param name="loader" type="QuateTo.Tools.Xml.XmlLoader">
		///		<para> Object of xmlloader <see cref="QuateTo.Tools.Xml.XmlLoader"/> </para>
		/// <param name="hierarchy" type="Torvodex.Olap.ObjectModel.IHierarchy">
		///		<para> Object of IHierarchy <see cref="Torvodex.Olap.ObjectModel.IHierarchy"/> </para>
		/// </param>
		/// </summary>
		public IList<ICalculation> Paste(XmlLoader loader, IHierarchy hierarchy)
		{
			IList<ICalculation> pastedCalcs = new List<ICalculation>();
			// Handles both a "Calculations" wrapper and a single "Calculation" node. Each pasted
			// item is first added as "NewCalculation" and then overwritten with the loaded data.
			if (loader.NodeName.CompareTo("Calculations") == 0)
			{
				loader.ForEachChildElement(() =>
				{
					ICalculation pastedCalc = AddInternal("NewCalculation", null, hierarchy);
					pastedCalc.Overwrite(loader);
					pastedCalcs.Add(pastedCalc);
				});
			}
			if (loader.NodeName.CompareTo("Calculation") == 0)
			{
				ICalculation pastedCalc = AddInternal("NewCalculation", null, hierarchy);
				pastedCalc.Overwrite(loader);
				pastedCalcs.Add(pastedCalc);
			}
			// Returns null rather than an empty list when the node name matched neither form.
			if (pastedCalcs.Count == 0)
			{
				return null;
			}
			return pastedCalcs;
		}
		/// <summary>
		/// Returns the enumerator associated with the collection
		/// </summary>
		public IEnumerator<ICalculation> GetEnumerator()
		{
			// Return ICalculation enumerator
            return base.Dictionary.Values.Cast<ICalculation>().GetEnumerator();
		}
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

		/// <summary>
		/// The event will get fired after a new calculation is added to the object collection.
		/// </summary>
		public event EventHandler<CalculationEventArgs> Added
		{
			add
			{
				// Add new event.
                EventHandler<CalculationEventArgs> added = calculationAdded;
                EventHandler<CalculationEventArgs> head;
				// Lock-free subscription: the loop retries until no other thread has changed the
				// delegate between the read and the CompareExchange.
				do
				{
                    head = added;
                    EventHandler<CalculationEventArgs> createdBeforeAdd = (EventHandler<CalculationEventArgs>)Delegate.Combine(head, value);
                    added = System.Threading.Interlocked.CompareExchange<EventHandler<CalculationEventArgs>>(ref calculationAdded, createdBeforeAdd, head);
                } while (added != head);

			}
			remove
			{
				// Remove an existing event
                EventHandler<CalculationEventArgs> added = calculationAdded;
                EventHandler<CalculationEventArgs> head;
				do
				{
                    head = added;
                    EventHandler<CalculationEventArgs> createdBeforeAdd = (EventHandler<CalculationEventArgs>)Delegate.Remove(head, value);
                    added = System.Threading.Interlocked.CompareExchange<EventHandler<CalculationEventArgs>>(ref calculationAdded, createdBeforeAdd, head);
				}
                while (added != head);
			}
		}

		/// <summary>
		/// The event will get fired when the calculation list refreshed
		/// </summary>
        public event EventHandler<EventArgs> Refreshed
		{
			add
			{
				// Add new event.
                EventHandler<EventArgs> added = calculationRefreshed;
                EventHandler<EventArgs> head;
				do
				{
                    head = added;
                    EventHandler<EventArgs> createdBeforeAdd = (EventHandler<EventArgs>)Delegate.Combine(head, value);
                    added = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref calculationRefreshed, createdBeforeAdd, head);
				}
                while (added != head);

			}
			remove
			{
				// Remove a new event
                EventHandler<EventArgs> added = calculationRefreshed;
                EventHandler<EventArgs> head;
				do
				{
                    head = added;
                    EventHandler<EventArgs> createdBeforeAdd = (EventHandler<EventArgs>)Delegate.Remove(head, value);
                    added = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref calculationRefreshed, createdBeforeAdd, head);
				}
                while (added != head);
			}
		}

        /// <summary>
        /// The calculations ordered by the sequence in which they were created
        /// </summary>
        internal IEnumerable<ICalculation> SortedByCreationOrder
        {
            get
            {
                // Sorts by CreationOrder, not by the order of the underlying dictionary.
                return base.Dictionary.Values.Cast<ICalculation>().OrderBy(calculation => calculation.CreationOrder);
            }
        }


        int IRepositoryObjects.Count
        {
            get { return base.Count; }
        }

        /// <summary>
        /// Function to add calculation
        /// <param name="name" type="string">
        ///		<para> Name of calculation </para>
        /// <param name="hierarchy" type="Torvodex.Olap.ObjectModel.IHierarchy">
        ///		<para> Object of IHierarchy <see cref="Torvodex.Olap.ObjectModel.IHierarchy"/> </para>
        /// </param>
        /// </summary>
        private ProjectCalculationEx AddInternal(string name, string description, IHierarchy hierarchy)
        {
            try
            {
                // The add and its first update run inside one transaction. Any failure rolls it
                // back and is rethrown as a CollectionAddException.
                Root().BeginTransaction(new string[] { ProjectCalculation.ObjectName() });
                ProjectCalculationEx newCalculation = (ProjectCalculationEx)base.Add();
                newCalculation.Name = name;
                newCalculation.Hierarchy = hierarchy;
                newCalculation.Description = description;
                newCalculation.UpdateInternal(false);
                Root().CommitTransaction();

                // event to inform that calculation has been added.
                if (calculationAdded != null)
                {
                    // Raise the event.
                    calculationAdded(this, new CalculationEventArgs(newCalculation));
                }
                return newCalculation;
            }
            catch (Exception ex)
            {
                Root().RollbackTransaction();
                throw new CollectionAddException(parent.Parent.Parent.Parent.Parent.Parent, ex, ProjectCalculation.ObjectName());
            }
        } // AddInternal
    }
}
