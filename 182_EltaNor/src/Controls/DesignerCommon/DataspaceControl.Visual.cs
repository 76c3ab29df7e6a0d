/*
 * Holds two public actions: hiding the header strip and auto-filling the dataspace. For local
 * contexts, FillDataspace first asks NeedCustomData subscribers for tab-separated rows and turns
 * each row into a formula entry. It then adds an Element entry on the default hierarchy of every
 * remaining cube dimension and measure dimension. List change notifications of the context stay
 * suspended during the fill, and a single ContentChanged follows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlnoLix.Tools;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls.Resources;
using Torvodex.Olap.ObjectModel;
using QuaneRa.Executor.ListObjectModel;
using Dimension = QuaneRa.Executor.ListObjectModel.Dimension;

namespace EltaNor.Controls.DesignerCommon
{
	public partial class DataspaceControl
	{
		#region Dataspace control
		public void HideHeader()
		{
			// Once detached from the view, the header is disposed through the control's Disposed
			// event, unless it was already disposed.
			viewDimensions.AttachCustomControl(null);
			viewDimensions.Caption = false;
			Disposed += (sender, e) =>
						   {
							   if (_header != null && !_header.IsDisposed)
							   {
								   _header.Dispose();
							   }
						   };
		}

		#endregion


		#region Fill dataspace
		public void FillDataspace()
		{
			_dataspaceContext.SuspendListChanged = true;

			if (_dataspaceContext.IsLocal)
			{
				List<String> customDatas = RaiseNeedCustomData(_dataspaceContext.Alias.UniqueName, _dataspaceContext.Cube.UniqueName);
				if (customDatas != null && customDatas.Count > 0)
				{
					foreach (String data in customDatas)
					{
						// Rows without exactly three tab-separated fields are skipped, as are
						// dimensions unknown to the cube, already used, or equal to the context's
						// own dimension.
						string[] values = data.Split('\t');
						if (values.Length == 3)
						{
							// 0 = Dimension.UniqueName
							// 1 = MDX expression
							// 2 = Dimension.Caption
							IDimension dimension = OlapBrowserFilter.GetCubeDimension(Cube, values[0]);
							if (dimension != null && !IsDimensionUsed(dimension) && dimension != Dimension)
							{
								IHierarchy hierarchy = GetDefaultHierachy(dimension);
								if (hierarchy != null)
								{
									var formula = new TypedString();
									// E.g. expression E and caption C give the value =E.Text and
									// the caption =C.
									formula.Value = string.Format("={0}.Text", values[1]);
									formula.Caption = string.Format("={0}", values[2]);
									formula.Type = QuaneRa.Executor.ListObjectModel.ValueType.Formula;

									Dimension sparkLinesDimension = _dataspaceFactory.CreateNewDimension();
									sparkLinesDimension.EntryType = DimensionEntryType.Element;
									sparkLinesDimension.DimensionUName = CreateTypedString(dimension);
									sparkLinesDimension.HierarchyUName = CreateTypedString(hierarchy);
									sparkLinesDimension.Members = new GenericList<TypedString>();
									sparkLinesDimension.Members.Add(formula);
									AddDataspaceEntry(sparkLinesDimension);
									AddNode(sparkLinesDimension);
								}
							}
						}
					}
				}
			}

			// Entries added by the first pass already count as used, so their dimensions get no
			// second entry.
			foreach (IDimension dimension in OlapBrowserFilter.GetCubeDimensions(Cube))
			{
				if (!IsDimensionUsed(dimension) && dimension != Dimension)
				{
					IHierarchy hierarchy = GetDefaultHierachy(dimension);
					if (hierarchy != null)
					{
						Dimension CorrectDimension = DataspaceFactory.CreateNewDimension();
						CorrectDimension.DimensionUName = CreateTypedString(dimension);
						CorrectDimension.HierarchyUName = CreateTypedString(hierarchy);
						CorrectDimension.EntryType = DimensionEntryType.Element;
						AddDataspaceEntry(CorrectDimension);
						AddNode(CorrectDimension);
					}
				}
			}
			FixVirtualNode();
			_dataspaceContext.SuspendListChanged = false;
			_dataspaceContext.Dirty = true;
			FireContentChanged();
		}

		#endregion
	}
}
