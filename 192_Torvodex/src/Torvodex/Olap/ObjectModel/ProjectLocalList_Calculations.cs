/*
 * Provides the list's calculation and member-lookup calls. Each call asks the parent subsystem for
 * an executor with the current Type, model and context object, then passes the current model to
 * it. The Calculate overloads start from CreateCalculationParameters, so they include the
 * pick-list members and the calculation flag. Each then sets only the fields that set it apart:
 * root-only with empty suppression, a parent to expand, or drilled-down members. The lookup and
 * drill-path methods do not build those parameters at all.
 */
using System;
using System.Collections.Generic;
using EltaNor.DatabaseObjectModel;
using EltaNor.Common;
using QuaneRa.Executor.ListObjectModel;
using QuaneRa.Executor;

namespace Torvodex.Olap.ObjectModel
{
	internal abstract partial class ProjectLocalList<T>
	{
		#region Calculations
		public IMemberDataReader Calculate(bool rootMembersOnly)
		{
			// Empty members are not suppressed in this overload.
			return Calculate(rootMembersOnly, false);
		}

		public IMemberDataReader Calculate(bool rootMembersOnly, bool supressEmptyElements)
		{
			IListExecutor executor = parent.GetListExecutor(Type, model.Value, ContextObject);
			CalculationParameters parameters = CreateCalculationParameters();
			parameters.RootMembers = rootMembersOnly;
			parameters.SupressEmptyMembers = supressEmptyElements;
			return executor.Calculate(model.Value, parameters, ContextObject);
		}

		public IMemberDataReader Calculate(string parentUniqueID)
		{
			IListExecutor executor = parent.GetListExecutor(Type, model.Value, ContextObject);
			CalculationParameters parameters = CreateCalculationParameters();
			// Only ParentToExpand is set; RootMembers and SupressEmptyMembers are not touched
			// here.
			parameters.ParentToExpand = parentUniqueID;
			return executor.Calculate(model.Value, parameters, ContextObject);
		}

		public IMemberDataReader Calculate( string parentUniqueID, bool supressEmptyElements )
		{
			IListExecutor executor = parent.GetListExecutor(Type, model.Value, ContextObject);
			CalculationParameters parameters = CreateCalculationParameters();
			parameters.ParentToExpand = parentUniqueID;
			parameters.SupressEmptyMembers = supressEmptyElements;
			return executor.Calculate(model.Value, parameters, ContextObject);
		}

		public IMemberDataReader Calculate(string[] drillDownMembers)
		{
			IListExecutor executor = parent.GetListExecutor(Type, model.Value, ContextObject);
			CalculationParameters parameters = CreateCalculationParameters();
			// The drilled-down members are passed on as given; neither ParentToExpand nor
			// RootMembers is set.
			parameters.DrilledDownMembers = drillDownMembers;
			return executor.Calculate(model.Value, parameters, ContextObject);
		}

		public IMemberDataReader GetDefaultMember()
		{
			// The executor is requested with the current Type and model on every call, so a change
			// to either between calls takes effect.
			IListExecutor executor = parent.GetListExecutor(Type, model.Value, ContextObject);
			return executor.GetDefaultMember(model.Value, ContextObject);
		}

		public bool ValidateMember(string memberUniqueName)
		{
			IListExecutor executor = parent.GetListExecutor(Type, model.Value, ContextObject);
			return executor.ValidateMember(model.Value, memberUniqueName, ContextObject);
		}

		public List<string> ValidateMembers( List<string> validatedMembers )
		{
			IListExecutor executor = parent.GetListExecutor(Type, model.Value, ContextObject);
			return executor.ValidateMembers(model.Value, validatedMembers, ContextObject);
		}

		public List<string> FixDrillPath(string[] drillDownMembers, string collapsedMember )
		{
			// Passes false for removeChildrenOfCollapsedMemberOnly.
			return FixDrillPath(drillDownMembers, collapsedMember, false);
		}

		public List<string> FixDrillPath(string[] drillDownMembers, string collapsedMember, bool removeChildrenOfCollapsedMemberOnly)
		{
			IListExecutor executor = parent.GetListExecutor(Type, model.Value, ContextObject);
			// The drill path, the collapsed member and the flag travel together to the executor in
			// one FixDrillPathParameters object.
			FixDrillPathParameters parameters = new FixDrillPathParameters();
			parameters.DrilledDownMembers = drillDownMembers;
			parameters.CollapsedMember = collapsedMember;
			parameters.OnlyRemoveChildrenOfCollapsedMember = removeChildrenOfCollapsedMemberOnly;
			return executor.FixDrillPath(model.Value, parameters, ContextObject);
		}

		public string GetAttributeForUniqueName( string uniqueName, string attributeName )
		{
			IListExecutor executor = parent.GetListExecutor(Type, model.Value, ContextObject);
			return executor.GetAttributeForUniqueName( model.Value, ContextObject, uniqueName, attributeName );
		}

		public List<string> GetExpandAllDrillPath(string expandedMember)
		{
			IListExecutor executor = parent.GetListExecutor(Type, model.Value, ContextObject);
			return executor.GetExpandAllDrillPath(model.Value, expandedMember, ContextObject);
		}
		#endregion
	}
}
