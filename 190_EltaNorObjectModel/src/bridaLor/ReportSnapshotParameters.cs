/*
 * Keeps a report snapshot's parameters in a dictionary keyed by the context object ID of each
 * parameter's variable. It persists them as XML in the parent snapshot's DWReport.XMLReport, under
 * a ReportSnapshotDefinition root with a SnapshotParameters element. Refresh, Paste,
 * LoadParameters and the Definition setter all clear the dictionary and rebuild it from that
 * stored XML. Add and Clear change only the dictionary; Copy and the Definition getter serialize
 * it. Update asks the parent to persist its snapshot definition.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections;
using System.Collections.Generic;
using QuateTo.ObjectModel;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Common.Exceptions;

namespace EltaNor.ObjectModel.bridaLor
{
	internal class ReportSnapshotParameters : IReportSnapshotParameters
	{
		private ReportSnapshot parent = null;
		private Dictionary<ContextObjectID, ReportSnapshotParameter> parameters = null;

		public ReportSnapshotParameters(ReportSnapshot _parent, bool load)
		{
			this.parent = _parent;
			this.parameters = new Dictionary<ContextObjectID, ReportSnapshotParameter>();
			if (load == true)
				this.LoadXml(_parent.DWReport.XMLReport, null);
		}

		public int Count
		{
			get { return this.parameters.Count; }
		}

		public IReportSnapshotParameter this[ContextObjectID id]
		{
			get
			{
				ReportSnapshotParameter p = null;
				// TryGetValue leaves p null for an unknown ID, so a missing parameter yields null
				// rather than an exception.
				this.parameters.TryGetValue(id, out p);
				return p;
			}
		}

		public void Update()
		{
			// Automatic check-in is turned off only for the duration of the parent's update and
			// switched back on afterwards.
			DWCoreObjectUpdater.AutoCheckIn = false;
			this.parent.UpdateSingle(UpdateMode.XmlSnapshotDefinition);
			DWCoreObjectUpdater.AutoCheckIn = true;
		}

		public void Refresh()
		{
			this.LoadXml(this.parent.DWReport.XMLReport, null);
		}

		public string Copy()
		{
			return this.SaveXml();
		}

		public void Paste(string xml, ContextObjectIDManager updater)
		{
			// A null or empty string is stored as EmptyDefinition, so the reload finds an empty
			// SnapshotParameters element and ends with zero parameters.
			if (String.IsNullOrEmpty(xml) == true)
				this.parent.DWReport.XMLReport = ReportSnapshotParameters.EmptyDefinition;
			else
				this.parent.DWReport.XMLReport = xml;
			this.LoadXml(this.parent.DWReport.XMLReport, updater);
		}

		public IReportSnapshotParameter this[string uniqueName]
		{
			get
			{
				// Linear scan with a case-insensitive name comparison; the first match wins, and
				// parameters without a variable are skipped.
				if (String.IsNullOrEmpty(uniqueName) == true)
					return null;

				foreach (ReportSnapshotParameter parameter in this.parameters.Values)
				{
					if ((parameter.Variable != null) && (String.Compare(uniqueName, parameter.Variable.UniqueName, true) == 0))
						return parameter;
				}
				return null;
			}
		}

		public IEnumerator<IReportSnapshotParameter> GetEnumerator()
		{
			foreach (ReportSnapshotParameter parameter in this.parameters.Values)
				yield return parameter;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.parameters.Values.GetEnumerator();
		}

		public static string EmptyDefinition
		{
			get
			{
				// Uses the same root, version and element as SaveXml with no children, so it
				// matches the output of SaveXml for an empty collection.
				XmlBuilder xmlBuilder = new XmlBuilder("ReportSnapshotDefinition", 1);
				xmlBuilder.BeginElement("SnapshotParameters");
				xmlBuilder.EndElement();
				return xmlBuilder.Result;
			}
		}

		public string Definition
		{
			get
			{ return this.SaveXml(); }
			set
			{
				this.parent.DWReport.XMLReport = (String.IsNullOrEmpty(value) ? EmptyDefinition : value);
				this.LoadXml(this.parent.DWReport.XMLReport, null);
			}
		}

		public bool LoadParameters(ContextObjectIDManager updater)
		{
			return this.LoadXml(this.parent.DWReport.XMLReport, updater);
		}

		public ReportSnapshotParameter Add(IReportVariable variable)
		{
			// A variable already present returns the existing parameter unchanged; its Value is
			// not overwritten.
			if (variable == null)
				return null;
			ReportSnapshotParameter parameter;
			if (this.parameters.TryGetValue(variable.ContextObject.ID, out parameter) == true)
				return parameter;

			parameter = new ReportSnapshotParameter(this.parent);
			if (variable is ReportDefinitionVariable)
				parameter.Variable = variable.ContextObject;
			else
			{
				// Other variables are mapped by ID to the report definition's variable; if none is
				// found, Variable stays unset but the parameter is still added under the original
				// context ID.
				IReportVariable v = variable.Parent.Parent.ReportDefinitionContext.ReportVariables[variable.ID];
				if (v != null)
					parameter.Variable = v.ContextObject;
			}
			parameter.Value = variable.Value;
			this.parameters.Add(variable.ContextObject.ID, parameter);
			return parameter;
		}

		public void Clear()
		{
			this.parameters.Clear();
		}

		private bool LoadXml(string xml, ContextObjectIDManager updater)
		{
			this.parameters.Clear();
			// Null or empty XML counts as success with an empty collection. XML lacking a
			// SnapshotParameters element returns false, also leaving the collection empty because
			// it was cleared first.
			if ((xml == null) || (xml.Length == 0))
				return true;
			ReportSnapshotParameter parameter = null;
			XmlLoader xmlLoader = new XmlLoader(xml, true);
			if (xmlLoader.SelectElement("SnapshotParameters") == false)
				return false;
			return xmlLoader.ForEachChildElement(delegate
												{
													parameter = new ReportSnapshotParameter(this.parent);
													// One child that fails to load discards everything
													// loaded so far and makes the callback return false.
													if (parameter.LoadXml(xmlLoader, updater) == false)
													{
														this.parameters.Clear();
														return false;
													}
													if (parameter.Variable != null)
														this.parameters.Add(parameter.Variable.ID, parameter);
													return true;
												});
		}

		private string SaveXml()
		{
			XmlBuilder xmlBuilder = new XmlBuilder("ReportSnapshotDefinition", 1);
			xmlBuilder.BeginElement("SnapshotParameters");
			foreach (ReportSnapshotParameter parameter in this.parameters.Values)
				parameter.SaveXml(xmlBuilder);
			xmlBuilder.EndElement();
			return xmlBuilder.Result;
		}
	}
}
