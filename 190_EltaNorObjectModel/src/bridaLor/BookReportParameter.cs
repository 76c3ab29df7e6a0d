/*
 * Represents one parameter of a book report, identified by ContextID and carrying display flags, a
 * selection mode and an optional structure selection. The selection object is kept in step with
 * the mode: it exists only in Selection mode and is dropped when the mode changes to anything
 * else. Validity, ReportObject and PointOfView resolve ContextID against the report reached
 * through the owning collection's parent. Load and Save use the same element names, and the
 * selection is written as an embedded XML fragment only in Selection mode.
 */
using System;

using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Common.Exceptions;
using EltaNor.ObjectModel.Internal;

using QuateTo.Tools.Xml;

namespace EltaNor.ObjectModel.bridaLor
{
	internal class BookReportParameter: IBookReportParameter
	{

		#region Members
		/// <summary>
		/// Owning collection, used by Delete and as the route to the report through
		/// parent.Parent.Report.
		/// </summary>
		BookReportParameters parent;
		/// <summary>
		/// Kept in step with selectionMode by the SelectionMode setter and the Selections getter.
		/// </summary>
		QuaneRa.Executor.ListObjectModel.StructureSelection selections;
		ParameterSelectionMode selectionMode;
		#endregion

		#region Constructors
		public BookReportParameter(BookReportParameters parentParams)
		{
			parent = parentParams;
			selections = null;
			selectionMode = ParameterSelectionMode.None;
		}
		#endregion

		#region Properties
		/// <summary>
		/// ContextOblectID is unique for every parameter.
		/// </summary>
		public ContextObjectID ContextID 
		{
			get;
			internal set;
		}

		public int Position
		{
			get;
			set;
		}

		/// <summary>
		/// Property determines whether user can have mean in the viewing 
		/// of the value to be calculated using the method. To view, the 
		/// method must be editable
		/// </summary>
		public bool IsVisible
		{
			get;
			set;
		}

		/// <summary>
		/// Property determines whether user can set the property value from
		/// the UI
		/// </summary>
		public bool IsEditable
		{
			get;
			set;
		}

		/// <summary>
		/// Property determines whether values of this method should be used
		///	for bursting report if necessary
		/// </summary>
		public bool DrivesBursting
		{
			get;
			set;
		}

		/// <summary>
		/// Property determines whether values of this method should be used
		/// for splitting a book result if necessary
		/// </summary>
		public bool SplitsResult
		{
			get;
			set;
		}

		public ParameterSelectionMode SelectionMode
		{
			get
			{
				return selectionMode;
			}
			set
			{
				selectionMode = value;
				// Switching to Selection keeps any existing selection. Switching to another mode
				// discards it, so switching back later starts with an empty selection.
				if (selectionMode == ParameterSelectionMode.Selection)
				{
					if (selections == null)
						selections = new QuaneRa.Executor.ListObjectModel.StructureSelection();
				}
				else
				{
					selections = null;
				}
			}
		}

		public QuaneRa.Executor.ListObjectModel.StructureSelection Selections
		{
			get
			{
				// The selection is created lazily on first read in Selection mode. In every other
				// mode this returns null.
				if (selectionMode == ParameterSelectionMode.Selection)
				{
					if (selections == null)
						selections = new QuaneRa.Executor.ListObjectModel.StructureSelection();
					return selections;
				}
				else
					return null;
			}
			set
			{
				// A non-null value also forces the mode to Selection. Null is ignored and changes
				// neither the mode nor the selection, so clear a selection through SelectionMode.
				if (value != null)
				{
					selectionMode = ParameterSelectionMode.Selection;
					selections = value;
				}
			}
		}

		public bool IsValid
		{
			get
			{
				IReportBase report = parent.Parent.Report;
				// A ReportList ID is valid when the report definition holds an object for it. A
				// PointOfView ID is valid only on a Standard report that has that point of view,
				// and any other ID type is invalid.
				if (ContextID.Type == ContextObjectType.ReportList)
					return report.ReportDefinitionContext.ReportObjects[ContextID] != null;
				return ((ContextID.Type == ContextObjectType.PointOfView) &&
					(report.Type == ReportType.Standard) && 
					((report as IReport).PointOfViews[ContextID.ID] != null)
					);
			}
		}
		
		public IReportObject ReportObject
		{
			get
			{
				IReportObject methodObject = parent.Parent.Report.ReportDefinitionContext.ReportObjects[ContextID];
				return methodObject;
			}
		}

		public IPointOfView PointOfView
		{
			get
			{
				IPointOfView context = null;

				// Only Standard reports are cast to IReport for points of view; for other report
				// types this returns null.
				if (parent.Parent.Report.Type == ReportType.Standard)
				{
					context = (parent.Parent.Report as IReport).PointOfViews[ContextID.ID];
				}

				return context;
			}
		}

		#endregion

		#region Methods

		public void Delete()
		{
			parent.Remove(this);
		}

		public override string ToString()
		{
			return ContextID.ToString();
		}

		public override bool Equals(object obj)
		{
			// Equality uses ContextID alone, matching GetHashCode, so parameters with the same ID
			// compare equal even if their flags differ.
			return DWCoreObjectUpdater.Equals<BookReportParameter>(this, obj, (a, b) => (a.ContextID == b.ContextID));
		}

		public override int GetHashCode()
		{
			return ContextID.GetHashCode();
		}
		#endregion

		#region Serialization

		internal bool Load(QuateTo.Tools.Xml.XmlLoader loader)
		{
			loader.ReadElement<ContextObjectID>("ID", value => ContextID = value);
			loader.ReadElement<int>("Position", value => Position = value);
			loader.ReadElement<bool>("Visible", value => IsVisible = value);
			loader.ReadElement<bool>("Editable", value => IsEditable = value);
			loader.ReadElement<bool>("DrivesBursting", value => DrivesBursting = value);
			loader.ReadElement<bool>("SplitsResult", value => SplitsResult = value);
			// The mode is read straight into the field, bypassing the setter, so no selection is
			// created or cleared here.
			loader.ReadElement<ParameterSelectionMode>("SelectionMode", out selectionMode);

			if (selectionMode == ParameterSelectionMode.Selection)
			{
				string xml;
				loader.GetXmlFragment("Selections", out xml);
				// A missing or empty Selections fragment fails the load, and the fields already
				// read stay assigned.
				if (string.IsNullOrEmpty(xml))
					return false;
				// If the deserialized object is not a StructureSelection, the cast yields null and
				// the Selections getter will later hand out a new empty selection.
				selections = QuaneRa.Executor.ListObjectModel.ListModel.Deserialize(xml) as QuaneRa.Executor.ListObjectModel.StructureSelection;
			}

			return true;
		}

		internal void Save(QuateTo.Tools.Xml.XmlBuilder builder)
		{
			builder.BeginElement("Parameter");
			builder.AddElement<ContextObjectID>("ID", ContextID);
			builder.AddElement<int>("Position", Position);
			builder.AddElement<bool>("Visible", IsVisible);
			builder.AddElement<bool>("Editable", IsEditable);
			builder.AddElement<bool>("DrivesBursting", DrivesBursting);
			builder.AddElement<bool>("SplitsResult", SplitsResult);
			builder.AddElement<ParameterSelectionMode>("SelectionMode", selectionMode);
			// The field is read directly, so a selection must exist in Selection mode. Its
			// serialized string is parsed only so that its root element can be embedded as a
			// fragment.
			if (selectionMode == ParameterSelectionMode.Selection)
			{
				System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
				xmlDoc.LoadXml(this.selections.Serialize());
				builder.AddXmlFragment("Selections", xmlDoc.DocumentElement);
			}
			builder.EndElement();
		}
		#endregion
	}

}
