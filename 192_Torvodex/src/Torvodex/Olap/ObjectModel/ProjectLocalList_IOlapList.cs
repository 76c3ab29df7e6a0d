/*
 * Supplies the list's events, its parameterless Calculate, its identity overrides and the helpers
 * that walk formula dependencies. Equality is by reference and hashing is by the per-instance ID,
 * so a hash lookup finds a list only as the same object. The two scanners read the model's
 * formulas through the formula parser and collect dependent context objects, either as objects or
 * as IDs in a ContextObjectIDManager. They recurse only into lists of the same T.
 */
using System;
using System.Collections.Generic;
using EltaNor.DatabaseObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	internal abstract partial class ProjectLocalList<T>
	{
		/// <summary>
		/// Refresh raises Refreshed, and Update raises Updating and Updated.
		/// </summary>
		public event EventHandler<EventArgs> Refreshed;
		public event EventHandler<EventArgs> Updating;
		public event EventHandler<EventArgs> Updated;
		public event EventHandler<EventArgs> Deleted;

		#region IOlapList Members
		public IMemberDataReader Calculate()
		{
			// Uses only what CreateCalculationParameters sets: the pick list and the calculation
			// flag.
			IListExecutor executor = parent.GetListExecutor(Type, model.Value, ContextObject);
			CalculationParameters parameters = CreateCalculationParameters();
			return executor.Calculate(model.Value, parameters, ContextObject);
		}
		#endregion

		#region IDatabaseIndependentObject Members

		public TS Service<TS>() where TS : class
		{
			// Returns null for every requested service type.
			return null;
		}

		#endregion

		#region Overrides
		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			// Object.ReferenceEquals(this, obj) is reference equality, which agrees with the
			// ID-based hash.
			return Object.ReferenceEquals(this, obj);
		}

		public override string ToString()
		{
			// Shows the model's name, so the text changes whenever UniqueName is set.
			return UniqueName;
		}
		#endregion

		#region Helpers
		protected void Initialize()
		{
			// Called once the model is set, it lets Refresh restore this starting definition even
			// before any Update.
			backupDefinition = model.Value.Serialize();
		}

		private void ScanDependencies(List<IContextObject> dependencies, bool recursive)
		{
			// A null predicate is passed here, unlike the accept-all predicate used by
			// UpdateDependencies and ScanDependencies2.
			IListModelScanner scanner = Model.GetScanner(false, null);
			IFormulaParser parser = parent.Parent.Parent.Parent.Parent.FormulaParser;
			foreach (TypedBase f in scanner.Formulas)
			{
				IFormula formula = parser.ParseUniqueName(f.FormulaUName, ContextObject);
				foreach (IContextObject co in formula.Dependencies)
				{
					// The Contains check comes before recursion, so a list already collected is
					// not scanned again and cycles between lists end.
					if (!dependencies.Contains(co))
					{
						dependencies.Add(co);
						// The recursion casts to the same generic ProjectLocalList<T>; a list of
						// another T is not followed.
						if (recursive && co.Type == ContextObjectType.List && co.InnerObject is ProjectLocalList<T>)
							(co.InnerObject as ProjectLocalList<T>).ScanDependencies(dependencies, true);
					}
				}
			}
		}

		private void ScanDependencies2(ContextObjectIDManager collector, bool recursive)
		{
			IListModelScanner scanner = Model.GetScanner(false, delegate (ListPropertyValueType type, TypedBase property) { return true; });
			IFormulaParser parser = parent.Parent.Parent.Parent.Parent.FormulaParser;
			foreach (TypedBase f in scanner.Formulas)
			{
				IFormula formula = parser.ParseUniqueName(f.FormulaUName, ContextObject);
				foreach (IContextObject co in formula.Dependencies)
				{
					// Checking the ID before adding it prevents duplicate IDs and endless
					// recursion over lists that depend on each other.
					if (!collector.Contains(co.ID))
					{
						collector.Add(co.ID);
						if (recursive && co.Type == ContextObjectType.List && co.InnerObject is ProjectLocalList<T>)
							(co.InnerObject as ProjectLocalList<T>).ScanDependencies2(collector, true);
					}
				}
			}
			// Property captions are recorded as StringIDs with the same type mapping
			// UpdateDependencies uses, so the properties it can rename are collected here too; a
			// duplicate StringID is added only once.
			foreach (ITypedProperty p in scanner.Properties)
			{
				StringIDType type = StringIDType.None;
				switch (p.Type)
				{
					case ListPropertyValueType.Filters:
						type = StringIDType.Filter;
						break;
					case ListPropertyValueType.Pages:
						type = StringIDType.Constant;
						if (!(Type.HasFlag( ListType.String )))
							continue;
					break;
					case ListPropertyValueType.Computes:
						type = StringIDType.ComputeList;
						break;
					default:
						continue;
				}
				StringID sid = new StringID(type, p.Property.Caption);
				if (!collector.Contains(sid))
					collector.Add(sid);
			}
		}

		private void MakeCompilerHappy()
		{
			if (Deleted != null)
				Deleted(this, EventArgs.Empty);
		}
		#endregion
	}

}
