using System;
using System.Collections.Generic;
using System.Drawing; // Graphics
using System.Diagnostics;

using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor.Engine;
using EvroLix.Application;
using EvroLix.Forms.Colors;
using QuateTo.Controls;
using EltaNor.ObjectModel;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ChartDrawingObjects;

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics
{
	public class UIBridgeDataHolder : IDisposable
	{
		#region private const fields
		/// <summary>
		/// Equals 180 / π and converts the radians from Math.Atan into degrees.
		/// </summary>
		private const double RadToDeg = 57.29577951308232;
        #endregion

		#region Constructor / Destructor
		public UIBridgeDataHolder(OVSession session, long engineID, long pageID)
		{
			_session = session;
			_appConnection = _session.Connection.Connection;
			_engineContext = new EngineContextID(new EngineID((uint)engineID), new PageID((uint)pageID));
			_colorTable = _session.Application.Callbacks.GetSpreadsheetCallback(_engineContext.Engine).GetColorTable(_engineContext);

			_graphicsInfo = null;
			_useAdditionalGraphics = false;
			_displayDataList = new List<DisplayData>();
			_visualization = new ChartGraphicsVisualization(session, _engineContext);
			_arrow = null;
		}

		/// <summary>
		/// Finalizer path: Dispose(false) leaves _visualization alone.
		/// </summary>
		~UIBridgeDataHolder()
		{
			Dispose(false);
		}
		#endregion

		#region public Properties

		#region AdditionalGraphicsInfo Properties

		public LabelType ArrowLabelType
		{
			// Requires loaded settings. Unlike ShowArrow, there is no null check here.
			get { return _graphicsInfo.Trend.Label.LabelType; }
		}

		public double ArrowLabelValue
		{
			get { return _arrowLabelValue; }
			set { _arrowLabelValue = value; }
		}

		#endregion

		#region Apply Event

		public event ApplyEventHandler Apply;

		#endregion

		#region Dialog Properties

		public double AngularCoefficient
		{
			get { return _angularCoefficient; }
			set { 
				_angularCoefficient = value;
				if (_arrow != null)
					_arrow.Angel = Math.Atan(_angularCoefficient) * RadToDeg;
			}
		}

		public bool UseAdditionalGraphics
		{
			get
			{
				return _useAdditionalGraphics;
			}
		}

		/// <summary>
		/// Gets a value that indicates whether the arrow should be visible
		/// </summary>
		public bool ShowArrow
		{
			get
			{
				// Without settings, no arrow is shown.
				if (_graphicsInfo == null) return false;
				return _graphicsInfo.Trend.Enabled;
			}
		}

		/// <summary>
		/// Gets a value that indicates whether the arrow should be drawn behind the chart plot or not
		/// </summary>
		public bool ShowArrowBehind
		{
			get
			{
				// Without settings, the arrow defaults to being drawn behind the plot.
				if (_graphicsInfo == null) return true;
				return _graphicsInfo.Trend.Arrow.DrawBehind;
			}
		}

		/// <summary>
		/// Gets or sets a value that includes the average Growth.
		/// When the arrow labeling is "Exact Value" and "Show Average" is checked, it provides the average growth.
		/// </summary>
		public double AverageGrowth
		{
			get
			{
				return _averageGrowth;
			}
			set
			{
				_averageGrowth = value;
			}
		}


		/// <summary>
		/// Gets or sets a value that represents a vertical or horizontal arrow.
		/// The value of this property only affects the drawing of the arrow
		/// in the dialogs.
		/// </summary>
		public EChartOrientation ChartOrientation
		{
			get
			{
				return _chartOrientation;
			}
			set
			{
				_chartOrientation = value;
			}
		} 

		#endregion

		#endregion

		#region public Methods

		#region IDisposable Members

		/// <summary>
		/// Free up any resources used by this object. Typically this will involve freeing a reference to an
		/// external object. Since we can't guarantee deterministic finalization, it's important to call
		/// this method when you've done with the object.
		/// It's safe to call this method more than once. Note that after the object has been disposed it can
		/// not be used.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		/// <summary>
		/// Displays the dialog for the Chart Additional Graphics
		/// </summary>
		public void ShowChartGraphicsDialog()
		{
			using (ChartGraphicsDialog chartDlg = new ChartGraphicsDialog(_session, _engineContext))
			{
				AdditionalGraphicsInfo graphicsInfo = new AdditionalGraphicsInfo(_colorTable);

				graphicsInfo.SetConnectionAndEngineContext(_appConnection, _engineContext);
				chartDlg.Apply += new ApplyEventHandler(chartDlg_Apply);

				#region Implementation Details
				//***************************************************************************************
				// Due to some user scenarios found, we should maintain the _graphicsInfo.UseAdditionalGraphics
				// filed status if the user has pressed the cancel doalog button.
				//***************************************************************************************
				#endregion

				if (_graphicsInfo != null) 
				{
					// The dialog edits a copy, so Cancel leaves the held settings (including
					// UseAdditionalGraphics) untouched.
					graphicsInfo.Copy(_graphicsInfo);
				}

				chartDlg.AdditionalGraphicsInfo = graphicsInfo;
				if (chartDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					if (_graphicsInfo != null) 
					{
						// Values are copied into the existing instance rather than replacing it,
						// and the working copy's events are unbound before Changed is subscribed
						// on the held instance.
						_graphicsInfo.Copy(graphicsInfo);
						graphicsInfo.UnbindEvents();

						_graphicsInfo.Changed += new ChangedHandler(_graphicsInfo_Changed);
					} 
					else 
					{
						_graphicsInfo = graphicsInfo;
					}
					graphicsInfo = null;
					// The arrow is rebuilt after every OK, but its Rect and angle are set only by
					// later SetClientArea and AngularCoefficient calls.
					_arrow = new EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ChartDrawingObjects.Arrow(_graphicsInfo.Trend.Arrow, _colorTable);
					_useAdditionalGraphics = true;
				}
			}
		}

		private void _graphicsInfo_Changed(object sender)
		{
			OnApply();
		}

		private void chartDlg_Apply(object sender, ApplyEventArgs e)
		{
			ChartGraphicsDialog dlg = sender as ChartGraphicsDialog;

			// Apply events from anything other than ChartGraphicsDialog are ignored.
			if (dlg == null) return;

			if (_graphicsInfo != null) 
			{
				_graphicsInfo.Copy(dlg.AdditionalGraphicsInfo);
			} 
			else 
			{
				_graphicsInfo = dlg.AdditionalGraphicsInfo;
			}

			// The dialog's event is marked handled before this object raises its own Apply.
			e.Handled = true;
			OnApply();
		}

		private void OnApply()
		{
			if (this.Apply != null)
				Apply(this, null);
		}

		/// <summary>
		/// load data from XML serialized string
		/// </summary>
		/// <param name="xmlDefinition"></param>
		/// <returns>true if loaded succssfully otherwise false</returns>
		public bool Load(string xmlDefinition)
		{
			// Only the empty string takes this path. It means "no graphics", succeeds, and leaves
			// any earlier settings in place.
			if(xmlDefinition == string.Empty) 
			{
				_useAdditionalGraphics = false;
				return true;
			}

			try
			{
				// Any failure in the following steps shows an error and returns false. Fields
				// assigned before the failing step keep their new values.
				_graphicsInfo = EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model.AdditionalGraphicsInfo.DeserializeFromString(xmlDefinition);
				_graphicsInfo.SetConnectionAndEngineContext(_appConnection, _engineContext);
				_arrow = new EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ChartDrawingObjects.Arrow(_graphicsInfo.Trend.Arrow, _colorTable);
				_useAdditionalGraphics = true;
				_graphicsInfo.Changed += new ChangedHandler(_graphicsInfo_Changed);
			}
			catch (Exception ex)
			{
				_appConnection.Parent.Messages.Error(Resources.Strings.LCHG_DeserializationError, ex, CommonBoxButtons.OK, CommonBoxDefaultButton.Button1, null);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Serialize the class to string
		/// </summary>
		/// <returns>serialized string</returns>
		public string Save()
		{
			// Returns the empty string when nothing is loaded, and Load reads that back as "no
			// graphics".
			if (_graphicsInfo == null) return string.Empty;
			return _graphicsInfo.SerializeToString();
		}


		/// <summary>
		/// Gets the number of items AdditionalGraphicsInfo::LineItems::Count in the structure
		/// </summary>
		/// <returns>integer</returns>
		public int GetLineItemsCount()
		{
            if (_graphicsInfo == null)
                return 0;

            return _graphicsInfo.LineItems.Count;
		}

		/// <summary>
		/// Copy the Display Dana from the UI bridge to the main list
		/// </summary>
		/// <returns></returns>
		public List<DisplayData> GetDisplayData()
		{
			// The same list instance is returned on every call and cleared here, so a list a
			// caller kept from an earlier call changes too.
			_displayDataList.Clear();

		    if (_graphicsInfo != null)
		    {
		        for (int i = 0; i < _graphicsInfo.LineItems.Count; i++)
		        {
		            // Variable lines are re-read on every call. An unresolved variable falls back
		            // to the last cached value. Any read or parse failure (double.Parse uses the
		            // current culture) yields 0. The result overwrites CustomValue, so Save stores
		            // it.
		            if (_graphicsInfo.LineItems[i].Condition == ConditionType.variable)
		            {
		                double displayValue = 0;
		                try
		                {
		                    QuateTo.ObjectModel.IVariableBase variable = _graphicsInfo.LineItems[i].GetVariable(_appConnection, _engineContext);
		                    if (variable != null)
		                    {
		                        displayValue = double.Parse(variable.Value);
		                        _graphicsInfo.LineItems[i].LastVaraiableValue = displayValue;
		                    }
		                    else
		                        displayValue = _graphicsInfo.LineItems[i].LastVaraiableValue;
		                }
		                catch (Exception)
		                {
		                    displayValue = 0;
		                }
		                _graphicsInfo.LineItems[i].CustomValue = displayValue;
		                _displayDataList.Add(new DisplayData(_graphicsInfo.LineItems[i].Id, _graphicsInfo.LineItems[i].Condition, _graphicsInfo.LineItems[i].CustomValue));
		            }
		            else
		            {
		                _displayDataList.Add(new DisplayData(_graphicsInfo.LineItems[i].Id, _graphicsInfo.LineItems[i].Condition, _graphicsInfo.LineItems[i].CustomValue));
		            }
		        }
		    }
			return _displayDataList;
		}

		/// <summary>
		/// Copy the data from the main list to the UI bridge
		/// </summary>
		/// <param name="data"></param>
		public void SetDisplayData(List<DisplayData> data)
		{
		    // Ignored while no settings are loaded. Otherwise the caller's list is kept by
		    // reference, not copied.
		    if (_graphicsInfo != null)
				_displayDataList = data;
		}

		public void SetAllBars(List<Rectangle> allCartBars)
		{
			_visualization.SetAllBars(allCartBars);
		}

		public void SetClientArea(int x, int y, int width, int height)
		{
			_visualization.ClientArea = new Rectangle(x, y, width, height);
			// The arrow shares the chart's client rectangle. An arrow created later gets it only
			// on the next call.
			if (_arrow != null)
				_arrow.Rect = _visualization.ClientArea;
		}

		/// <summary>
		/// Draws lines on the chart's
		/// </summary>
		/// <param name="graphics">a Graphics instance (declared in the base class as _graphics)</param>
		public void DrawLines(Graphics graphics)
		{
			_visualization.DrawLines(graphics, _graphicsInfo, _displayDataList);
		}

		/// <summary>
		/// Draw the arrow on the chart
		/// </summary>
		/// <param name="graphics"> a Graphics instance (declared in the base class as _graphics)</param>
		public void DrawArrow(Graphics graphics)
		{
			_visualization.DrawArrow(graphics, _graphicsInfo, _arrow, _arrowLabelValue);
		}

        /// <summary>
        /// Validate the chart display data
        /// </summary>
        /// <param name="displayDataList"></param>
		[Conditional("DEBUG")]
		private void ValidateDisplayData(List<DisplayData> displayDataList)
		{
			if (displayDataList.Count != _graphicsInfo.LineItems.Count)
				return;

			for (int i = 0; i < _graphicsInfo.LineItems.Count; i++)
			{
				DisplayData dd = displayDataList[i];
				if (dd == null)
					return;
			}
		}

		public List<ContextObjLabelInfoPair> GetVariableIDsForUpdate()
		{
		    if (_graphicsInfo != null)
		        return _graphicsInfo.GetVariableIDsForUpdate(_appConnection, _engineContext);
		    
            // Returns an empty list rather than null when no settings are loaded.
            return new List<ContextObjLabelInfoPair>(0);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Free up any resources used by this object. Typically this will involve freeing a reference to an
		/// external object. Since we can't guarantee deterministic finalization, it's important to call
		/// Dispose method when you've done with the object.
		/// It's safe to call this method more than once. Note that after the object has been disposed it can
		/// not be used.
		/// </summary>
		/// <param name="disposing">false to call from the finalizer</param>
		private void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					if (_visualization!=null)
					{
						_visualization.Dispose();
						_visualization=null;
					}
				}
			}
			_disposed = true;
		}

		#endregion

		#region Private members

		OVSession		_session;
		private bool	_disposed;
		private List<DisplayData>	_displayDataList;
		private ChartDrawingObjects.Arrow	_arrow;
		private	AdditionalGraphicsInfo	_graphicsInfo;
		private	ChartGraphicsVisualization	_visualization;
		private double	_arrowLabelValue;
		private IApplicationConnection _appConnection;
		
		private EngineContextID _engineContext;
		private IColorTable _colorTable;

		#endregion

		#region UIBridgeDataHolder Members

		private double _angularCoefficient;
		private bool _useAdditionalGraphics;
		private double _averageGrowth;
		private EChartOrientation _chartOrientation;

		#endregion

	}
}
