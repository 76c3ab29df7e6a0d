/*
 * Exposes the dataspace being edited and its context; Cube, Dimension and Hierarchy all read
 * through the context. SetContext must run before Dataspace is assigned, since the setter's Reload
 * reads the context and cube.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AlnoLix.Tools;
using QuaneRaControls;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.Common;
using EltaNor.Controls.Resources;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Controls.DesignerCommon
{
	public partial class DataspaceControl
	{
		private ICube Cube
		{
			get { return _dataspaceContext.Cube; }
		}

		private IDimension Dimension
		{
			get { return _dataspaceContext.Dimension; }
		}

		private IHierarchy Hierarchy
		{
			get { return _dataspaceContext.OlapHierarchy; }
		}

		/// <summary>
		/// Zero when either the dataspace or its dimension list is missing.
		/// </summary>
		private int DataspaceEntriesCount
		{
			get
			{
				if (_dataspace == null || _dataspace.Dimensions == null)
				{
					return 0;
				}
				return _dataspace.Dimensions.Count;
			}
		}

		[Browsable(false)]
		[DesignOnly(true)]
		public QuaneRa.Executor.ListObjectModel.Dataspace Dataspace
		{
			get { return _dataspace; }
			set
			{
				_dataspace = value;
				Reload();
			}
		}

		/// <summary>
		/// Entries bound to a concrete hierarchy (Element type with a Value-typed hierarchy name)
		/// pass without members. Every other entry needs at least one member, each non-null with a
		/// non-empty value. A null dataspace counts as valid.
		/// </summary>
		public static bool IsDataspaceValid(QuaneRa.Executor.ListObjectModel.Dataspace dataspace)
		{
			if (dataspace != null && dataspace.Dimensions != null)
			{
				foreach (QuaneRa.Executor.ListObjectModel.Dimension dimension in dataspace.Dimensions)
				{
					if (!(dimension.EntryType == DimensionEntryType.Element) || !(dimension.HierarchyUName != null) || !(dimension.HierarchyUName.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value))
					{
						if (dimension.Members == null || dimension.Members.Count == 0)
						{
							return false;
						}
						foreach (QuaneRa.Executor.ListObjectModel.TypedString member in dimension.Members)
						{
							if (member == null || string.IsNullOrEmpty(member.Value))
							{
								return false;
							}
						}
					}
				}
			}
			return true;
		}

		public void SetContext(IDataspaceContext dataspaceContext)
		{
			if (dataspaceContext != null)
			{
				_dataspaceContext = dataspaceContext;
				// Extra browser items (tuple, set, element) are shown only for the Editor
				// application type.
				_docOlapBrowser.ShowExtraItems = _dataspaceContext.ApplicationConnection.CommonSubSystem.ApplicationInfo.Type == ApplicationType.Editor;
			}
		}

	}
}
