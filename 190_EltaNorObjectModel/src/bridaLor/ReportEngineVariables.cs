using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
	class ReportEngineVariables : IReportVariables
	{
		#region Private Member Variables

		private IReportContext _reportContext;
		private Dictionary<Guid, ReportEngineVariable> _variables;

		#endregion

		#region Constructors Destructors

		public ReportEngineVariables(IReportContext reportContext)
		{
			_reportContext = reportContext;
			_variables = new Dictionary<Guid,ReportEngineVariable>();
		}

		#endregion
		#region Public Properties

        /// <summary>
        /// Gets the Inherited Collection Permissions from the context
        /// </summary>
        public AlnoLix.ObjectModel.CollectionPermissionAccess Permission
        {
            get
            {
                // Start with no rights. Only View can be granted here, and only when the parent
                // allows ObjectView.
                AlnoLix.ObjectModel.CollectionPermissionAccess permissions = 0;

                // Variables are controlled by the context - inherit view only
                if ((this._reportContext.Parent.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Read) >= AlnoLix.ObjectModel.ObjectPermissionAccess.Read)
                    permissions |= AlnoLix.ObjectModel.CollectionPermissionAccess.Read;

                return permissions;
            }
        }

		/// <summary>
		/// gets the number of variables in this collection
		/// </summary>
		public int Count 
		{
			get
			{
				return _variables.Count;
			}
		}

		/// <summary>
		/// gets the variable at the given index
		/// </summary>
		public IReportVariable this[int index]
		{
			get
			{
                // Position follows the dictionary's value order, which Dictionary does not promise
                // to keep stable. Each call walks the values from the start, and an index outside
                // 0..Count-1 throws ArgumentOutOfRangeException.
                return _variables.Values.Cast<IReportVariable>().ElementAt(index);
			}
		}

		/// <summary>
		/// gets the variable with the given ID
		/// </summary>
		public IReportVariable this[Guid id]
		{
			get
			{
				ReportEngineVariable var = null;
				// An unknown ID leaves var null, so the indexer returns null instead of throwing.
				_variables.TryGetValue(id, out var);
				return var;
			}
		}

		/// <summary>
		/// gets the variable with the given name
		/// </summary>
		public IReportVariable this[string name]
		{
			get
			{
				// Names are matched ignoring case, so "Region" finds "REGION". Names are not kept
				// unique, so the first match wins, and null is returned when none matches.
				return _variables.Values.FirstOrDefault(variable => string.Compare(variable.UniqueName , name , true) == 0);
			}
		}

		#endregion
		#region Methods

		/// <summary>
		/// adds new variable with the given name. Has no default value
		/// </summary>
		public IReportVariable Add(string name)
		{
			return this.Add(Guid.Empty, name, null, null, false, true, true);
		}

		/// <summary>
		/// adds new variable with the givens default value
		/// </summary>
		public IReportVariable Add(string name, string defaultValue)
		{
			return this.Add(Guid.Empty, name, defaultValue, null, false, true, true);
		}

		/// <summary>
		/// add new variable with defaultValue and userValue. UserValue overrides default value
		/// </summary>
		public IReportVariable Add(string name, string defaultValue, string userValue)
		{
			// The variable inherits the default only when no user value is given.
			return this.Add(Guid.Empty, name, defaultValue, userValue, false, true, userValue == null);	//if there is no user value then inherit from Default.
		}

		/// <summary>
		/// add new variable with defaultValue and userValue. UserValue overrides default value
		/// if isPersistent is true the the uservalue is saved automatically when this variable 
		/// changes
		/// </summary>
		public IReportVariable Add(string name, string defaultValue, string userValue, bool isPersistent)
		{
			return this.Add(Guid.Empty, name, defaultValue, userValue, false, isPersistent , userValue == null);
		}

		/// <summary>
		/// raises the Refreshing and Refreshed events
		/// </summary>
		public bool Refresh()
		{
			// Refreshing and Refreshed are raised back to back, and the method always returns
			// true.
			if (Refreshing != null)
				Refreshing(this, System.EventArgs.Empty);

			if (Refreshed != null)
				Refreshed(this, System.EventArgs.Empty);

			return true;
		}

		/// <summary>
		/// removes the given variable from the collection
		/// </summary>
		public void RemoveInternal(IReportVariable var)
		{
			// Removing an ID that is not present changes nothing, but the timestamp is still
			// updated.
			_variables.Remove(var.ID);
			this.Parent.UpdateTimeStamp();
		}

		/// <summary>
		/// removes all the variables
		/// </summary>
		public void RemoveAll()
		{
			List<Guid> guids = new List<Guid>();

			foreach (Guid guid in _variables.Keys)
			{
				guids.Add(guid);
			}

			// The keys are copied first so that Delete may change _variables during the loop.
			// Enumerating Keys directly while the dictionary changes throws
			// InvalidOperationException.
			foreach (Guid guid in guids)
			{
				_variables[guid].Delete();
			}
			
			this.Parent.UpdateTimeStamp();
		}

		#endregion

		#region IEnumerable<IReportVariable> Members

		/// <summary>
		/// gets the enumerator for this collection
		/// </summary>
		public IEnumerator<IReportVariable> GetEnumerator()
		{
			return _variables.Values.Cast<IReportVariable>().GetEnumerator();
		}

		#endregion

		#region System.Collections.IEnumerable Members

		/// <summary>
		/// returns the enumerator for this collection
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		#region IRepositoryObjects<IReportVariable> Members


		public IList<IReportVariable> Paste(XmlLoader loader, ContextObjectIDManager coManager, bool createNew)
		{
            return ReportVariableCopyAndOverwriteHelper.Import(this, loader, coManager, createNew);
		}

		public void Copy(XmlBuilder builder)
		{
            ReportVariableCopyAndOverwriteHelper.Export(this, builder);
		}

		#endregion

		#region IReportVariables Members

		public bool ContainsUserVariable
		{
			// True when at least one variable is not a system variable. False for an empty
			// collection.
			get { return (from variable in _variables.Values where (variable as QuateTo.ObjectModel.IVariableBase).IsSystemVariable == false select variable).Any(); }
		}

		#endregion

		#region IReportVariables Events

		/// <summary>
		/// event raised when a variable is added to the collection
		/// </summary>
		public event EventHandler<ReportVariableEventArgs> Added;

		/// <summary>
		/// event raised when the refresh method is called for this collection
		/// </summary>
		public event EventHandler<EventArgs> Refreshing;

		/// <summary>
		/// event raised at the end of the refresh method
		/// </summary>
		public event EventHandler<EventArgs> Refreshed;


		#endregion

		/// <summary>
		/// adds given guid new variable with the givens default value, uservalue and systemVariable
		/// </summary>
		public ReportEngineVariable Add(Guid guid, string name, string defaultValue, string userValue, bool systemVariable, bool isPersistent, bool inheritsValue)
		{
			// Guid.Empty means the caller has no ID, so a fresh one is made.
			if (guid == Guid.Empty)
				guid = Guid.NewGuid();

			ReportEngineVariable variable = new ReportEngineVariable(_reportContext, guid, name, systemVariable, userValue, defaultValue, isPersistent, inheritsValue);
			// A duplicate ID throws ArgumentException here, before the Added event and the
			// timestamp update.
			_variables.Add(variable.ID, variable);
			if (Added != null)
			{
				Added(this, new ReportVariableEventArgs(variable));
			}
			this.Parent.UpdateTimeStamp();
			return variable;

		}

		#region IReportVariables Members


		public IReportContext Parent
		{
			get { return this._reportContext; }
		}
        #endregion

    }
}
