/*
 * Keeps a list of ExceptionRange objects (ourExceptions) whose positions match the rows of the
 * embedded ExceptionReporting editor, so the editor's selected index addresses the list directly.
 * Edits made in the editor are copied into the selected range by readActual, and the create,
 * delete and move operations change both the list and the editor before raising OnExceptionEdited.
 * acceptExceptions loads the list from a View's definition, and commitChanges writes it back by
 * replacing the view's whole ExceptionRanges collection. ValidateRanges and ValidateColors check
 * bounds and colors and show ShowError markers, which are tracked in errorProviderHash and placed
 * over the tree cells after each validation and on resize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using EltaNor.Common;
using EltaNor.OlapObjectModel;
using EltaNor.ViewExecutor.ViewObjectModel;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.ObjectProperties.Resources;
using EltaNor.Controls;
using Color = System.Drawing.Color;


namespace EltaNor.ObjectProperties
{
	public class ExceptionReportingPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Its state enables or disables the editor and is stored as ExceptionRanges.Enable by
		/// commitChanges.
		/// </summary>
		public System.Windows.Forms.CheckBox activateCheckBox;

		/// <summary>
		/// An array of colors that are chosen to be available for users to color
		/// their exceptions in the panel.
		/// </summary>
		private Color[]			colors;
		private System.Windows.Forms.ColorDialog colorDialog;
		private EltaNor.ViewExecutor.ViewObjectModel.View currentView;
		/// <summary>
		/// Holds the ranges in the same order as the editor rows and the tree's root nodes, which
		/// ValidateRanges indexes by the same counter.
		/// </summary>
		private ArrayList ourExceptions;
		
		//measure stuff
		private Torvodex.Olap.ObjectModel.IDimensions measures;

		
		//the control for editing the exceptions
		private ExceptionReporting exceptionReporting;


		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Maps each ExceptionRangeError key to the ShowError marker drawn for it; AddError ignores
		/// a key that is already present.
		/// </summary>
		private Hashtable errorProviderHash;

		#region Events
		public event EltaNor.ObjectProperties.ExceptionEdited OnExceptionEdited;
		public event EltaNor.ObjectProperties.ExceptionSelected OnExceptionSelected;
		#endregion

		//class constructor
		public ExceptionReportingPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		
			ourExceptions = new ArrayList();

			//hook exception reporting events
			exceptionReporting.OnExceptionEdited += new ExceptionEdited(exceptionReporting_ExceptionEdited);
			exceptionReporting.OnExceptionSelected += new ExceptionSelected(exceptionReporting_OnExceptionSelected);


			// measures is still null here because nothing has assigned it yet; the Measures setter
			// forwards later values.
			exceptionReporting.CubeMeasures = measures;

			errorProviderHash = new Hashtable();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionReportingPanel));
			this.activateCheckBox = new System.Windows.Forms.CheckBox();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.exceptionReporting = new EltaNor.ObjectProperties.ExceptionReporting();
			this.SuspendLayout();
			//				
			// activateCheckBox
			//				
			resources.ApplyResources(this.activateCheckBox, "activateCheckBox");
			this.activateCheckBox.Checked = true;
			this.activateCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.activateCheckBox.Name = "activateCheckBox";
			this.activateCheckBox.CheckedChanged += new System.EventHandler(this.activateCheckBox_CheckedChanged);
			//				
			// exceptionReporting
			//				
			resources.ApplyResources(this.exceptionReporting, "exceptionReporting");
			this.exceptionReporting.CubeMeasures = null;
			this.exceptionReporting.Name = "exceptionReporting";
			this.exceptionReporting.KeyDown += new System.Windows.Forms.KeyEventHandler(this.exceptionReporting_KeyDown);
			//				
			// ExceptionReportingPanel
			//				
			this.Controls.Add(this.exceptionReporting);
			this.Controls.Add(this.activateCheckBox);
			this.Name = "ExceptionReportingPanel";
			resources.ApplyResources(this, "$this");
			this.Resize += new System.EventHandler(this.ExceptionReportingPanel_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Properties

		public Torvodex.Olap.ObjectModel.IDimensions Measures
		{
			get
			{
				return measures;
			}
			set
			{
				measures = value;
				// Forwarding keeps the editor's measure choices in step with the panel.
				exceptionReporting.CubeMeasures = measures;
			}
		}

		/// <summary>
		/// The same array is the palette that ValidateColor searches, so it must be set before any
		/// validation; a foreach over a null array throws.
		/// </summary>
		public Color[] Colors
		{
			set 
			{
				colors = value;
				exceptionReporting.colors = colors;
			}
		}

		/// <summary>
		/// Only change reads it, and it creates an empty View if none was assigned.
		/// </summary>
		public EltaNor.ViewExecutor.ViewObjectModel.View CurrentView
		{
			get 
			{
				return currentView;
			}
			set
			{
				currentView = value;
			}
		}

		#endregion


		/// <summary>
		/// Builds the condition, value type and bounds from the editor's text fields in a scratch
		/// ExceptionRange, copies them with the editor's colors onto element, and returns the
		/// editor's selected index. If the condition text matches none of the constants, Condition
		/// stays None. ColorType, and UBound for conditions other than the two ranges, come from
		/// the fresh ExceptionRange's defaults.
		/// </summary>
		private int readActual(ExceptionRange element)
		{
			ExceptionRange exp = new ExceptionRange();
			exp.Measure = exceptionReporting.Measure;
			double bound;

			exp.Condition = QuaneRa.Executor.ListObjectModel.ComparisonOperator.None;
			// The upper bound is read only for the two range conditions. Text that is not numeric
			// keeps the previous bound.
			if(exceptionReporting.Condition == Strings.CONDITION_BETWEEN)
			{
				exp.Condition = QuaneRa.Executor.ListObjectModel.ComparisonOperator.Between;
				exp.UBound = double.TryParse(exceptionReporting.UpperBound, out bound) ? bound : element.UBound;
			}
			if(exceptionReporting.Condition == Strings.CONDITION_NOT_BETWEEN)
			{
				exp.Condition = QuaneRa.Executor.ListObjectModel.ComparisonOperator.NotBetween;
				exp.UBound = double.TryParse(exceptionReporting.UpperBound, out bound) ? bound : element.UBound;
			}
			if(exceptionReporting.Condition == Strings.CONDITION_EQUAL)
				exp.Condition = QuaneRa.Executor.ListObjectModel.ComparisonOperator.Equals;
			if(exceptionReporting.Condition == Strings.CONDITION_NOT_EQUAL)
				exp.Condition = QuaneRa.Executor.ListObjectModel.ComparisonOperator.NotEquals;
			if(exceptionReporting.Condition == Strings.CONDITION_GREATER)
				exp.Condition = QuaneRa.Executor.ListObjectModel.ComparisonOperator.GreaterThan;
			if(exceptionReporting.Condition == Strings.CONDITION_LESS)
				exp.Condition = QuaneRa.Executor.ListObjectModel.ComparisonOperator.LessThan;
			if(exceptionReporting.Condition == Strings.CONDITION_GREATER_EQUAL)
				exp.Condition = QuaneRa.Executor.ListObjectModel.ComparisonOperator.GreaterOrEqual;
			if(exceptionReporting.Condition == Strings.CONDITION_LESS_EQUAL)
				exp.Condition = QuaneRa.Executor.ListObjectModel.ComparisonOperator.LessOrEqual;

			// If neither value type text matches, ValueType keeps the fresh ExceptionRange's
			// default.
			if(exceptionReporting.ValueType == Strings.VALUE_TYPE_ABSOLUTE)
				exp.ValueType = EltaNor.ViewExecutor.ViewObjectModel.BoundaryType.Absolute;
			if(exceptionReporting.ValueType == Strings.VALUE_TYPE_PERCENT)
				exp.ValueType = EltaNor.ViewExecutor.ViewObjectModel.BoundaryType.Percent;
			
			// For example, a lower bound of "5" gives LBound 5, while "abc" keeps element's
			// previous LBound.
			exp.LBound = double.TryParse(exceptionReporting.LowerBound, out bound) ? bound : element.LBound;
			
			element.Measure    = exp.Measure;
			element.BColorBegin   = exceptionReporting.BegBgrClr;
			element.BColorEnd     =	exceptionReporting.EndBgrClr;
			element.FColorBegin   = exceptionReporting.BegForClr;
			element.FColorEnd     =	exceptionReporting.EndForClr;
			element.Condition  = exp.Condition;
			element.ValueType  =	exp.ValueType;
			element.LBound     =	exp.LBound;
			element.UBound     =	exp.UBound;
			element.ColorType  =	exp.ColorType;
			
			// exceptionReporting_ExceptionEdited treats -1 as no row to update.
			return exceptionReporting.Index;
		}

		/// <summary>
		/// The editor row is added first; if that fails nothing is appended to ourExceptions, so
		/// the list and rows stay the same length.
		/// </summary>
		public void createBtn()
		{
			if(!exceptionReporting.AddException() )
			{
				MessageBox.Show(this, "Cannot add exception!");
				return;
			}

			ExceptionRange exp = new ExceptionRange();

			// A new range starts with white to black background and black to white foreground
			// colors.
			exp.BColorBegin.SystemColor = Color.White;
			exp.BColorEnd.SystemColor   = Color.Black;
			exp.FColorBegin.SystemColor = Color.Black;
			exp.FColorEnd.SystemColor   = Color.White;

			ourExceptions.Add(exp);

			exceptionReporting.Invalidate(true);

			OnExceptionEditedInternal();
		}

		/// <summary>
		/// The list entry is removed before the editor row, so if RemoveAt throws the editor row
		/// stays; the exception is swallowed and the edited event is raised either way.
		/// </summary>
		public void deleteBtn()
		{
			int index = exceptionReporting.Index;
			if(index>= 0)
			{
				try 
				{
					ourExceptions.RemoveAt(index);
					exceptionReporting.RemoveException();
				}
				catch (Exception) {}
			}
			exceptionReporting.Invalidate(true);

			OnExceptionEditedInternal();
		}

		/// <summary>
		/// Swaps entries i and j, returning without change if either index is out of range. For
		/// [A,B,C] with i=1, j=0: inserting B at 0 and removing at 1 gives [B,B,C], then inserting
		/// A at 1 and removing at 2 gives [B,A,C].
		/// </summary>
		private void change(int i, int j)
		{
			if(i > ourExceptions.Count - 1 ||
			   j > ourExceptions.Count - 1 ||
			   i < 0 ||
			   j < 0)
				return;

			object I = ourExceptions[i];
			object J = ourExceptions[j];
			
			ourExceptions.Insert(j, I);
			ourExceptions.RemoveAt(j + 1);

			ourExceptions.Insert(i, J);
			ourExceptions.RemoveAt(i + 1);
			
			if (currentView == null)
				currentView = new EltaNor.ViewExecutor.ViewObjectModel.View();
			// The round trip through the view rebuilds the editor rows in the new order; it also
			// rewrites currentView's ranges and applies commitChanges' changes to each range.
			commitChanges(currentView);
			acceptExceptions(currentView);
			
			exceptionReporting.Invalidate(true);

			OnExceptionEditedInternal();

		}

		/// <summary>
		/// The first selection value is the row moved; the second is passed back to SetSelection
		/// unchanged.
		/// </summary>
		public void moveUp()
		{
			int i = -1;
			int j = -1;

			exceptionReporting.GetSelection(out i, out j);
			if(exceptionReporting.Count > 1 && i > 0)
			{
				change(i, i - 1);
				exceptionReporting.SetSelection(i - 1, j);
			}
		}

		public void moveDown()
		{
			int i = -1;
			int j = -1;
			exceptionReporting.GetSelection(out i, out j);
			// The last row cannot move further down.
			if(exceptionReporting.Count > 1 && i < exceptionReporting.Count - 1)
			{
				change(i, i + 1);
				exceptionReporting.SetSelection(i + 1, j);
			}
		}

		/// <summary>
		/// Only enables the editor; the checkbox value reaches the view through commitChanges.
		/// </summary>
		private void activateCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			exceptionReporting.Enabled = activateCheckBox.Checked;
		}

		private void exceptionReporting_ExceptionEdited()
		{
			int index = exceptionReporting.Index;

			// The ranged enumerator yields the single element at the editor's index.
			IEnumerator ourEnum = ourExceptions.GetEnumerator(exceptionReporting.Index, 1);
			ourEnum.MoveNext();
			ExceptionRange exp = ourEnum.Current as ExceptionRange;

			int removeIndex = readActual(exp);
			if(-1 == removeIndex)
				return;

			// readActual changes exp in place, so this puts the same object back at the same
			// position.
			ourExceptions.RemoveAt(removeIndex);
			ourExceptions.Insert(removeIndex, exp);

			OnExceptionEditedInternal();
		}

		private void exceptionReporting_OnExceptionSelected(ExceptionSelectedEventArgs args)
		{
			//raise an event our client is interested in
			if(this.OnExceptionSelected != null)
				this.OnExceptionSelected(args);
		}

		private void ExceptionReportingPanel_Resize(object sender, System.EventArgs e)
		{
			UpdateErrorProvidersPosition();
		}

		private void exceptionReporting_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			int index=exceptionReporting.Index;
		}

		/// <summary>
		/// Rebuilds the editor rows from ourExceptions in list order.
		/// </summary>
		private void fillFromExceptions()
		{
			exceptionReporting.clearList();
			IEnumerator ourEnum = ourExceptions.GetEnumerator();
			while(ourEnum.MoveNext())
			{
				ExceptionRange exp = ourEnum.Current as ExceptionRange;
				exceptionReporting.AddException(exp);
			}
		}

		public void commitChanges(EltaNor.ViewExecutor.ViewObjectModel.View view)
		{
			// Replacing the collection discards any ranges the view held; the panel's list becomes
			// the whole set.
			view.ViewDefinition.ExceptionRanges = new ExceptionRanges();
			view.ViewDefinition.ExceptionRanges.Enable = activateCheckBox.Checked;
			view.ViewDefinition.ExceptionRanges.ExceptionRange.Clear();

			IEnumerator ourEnum = ourExceptions.GetEnumerator();
			while(ourEnum.MoveNext())
			{
				ExceptionRange exp = ourEnum.Current as ExceptionRange;
				// The range objects themselves are changed: a None condition becomes Equals.
				if(exp.Condition == QuaneRa.Executor.ListObjectModel.ComparisonOperator.None)
					exp.Condition = QuaneRa.Executor.ListObjectModel.ComparisonOperator.Equals;


				// The CURRENT_MEASURE_STRING text is replaced by the fixed "<current measure>"
				// token before storing.
				if(exp.Measure == Strings.CURRENT_MEASURE_STRING)
				{
					exp.Measure = "<current measure>";
				}

				view.ViewDefinition.ExceptionRanges.ExceptionRange.Add(exp);
			}
			
			exceptionReporting.Invalidate(true);
		}
		

		/// <summary>
		/// Requires view.ViewDefinition.ExceptionRanges to be non-null; the checkbox follows the
		/// view but is forced on when there are no ranges.
		/// </summary>
		public void acceptExceptions(EltaNor.ViewExecutor.ViewObjectModel.View view)
		{
			this.activateCheckBox.Checked = view.ViewDefinition.ExceptionRanges.Enable;
			ExceptionRangeArray exceptionRangeArray = view.ViewDefinition.ExceptionRanges.ExceptionRange;

			exceptionReporting.clearList();

			this.ourExceptions.Clear();
			IEnumerator ourEnum = exceptionRangeArray.GetEnumerator();
			while(ourEnum.MoveNext())
			{
				this.ourExceptions.Add(ourEnum.Current as ExceptionRange);
			}
			fillFromExceptions();	

			if(this.ourExceptions.Count == 0)
				this.activateCheckBox.Checked = true;
		}

		/// <summary>
		/// Clears old markers, then checks each range: percent bounds must lie in 0 to 100, and for
		/// Between or NotBetween UBound must not be below LBound. For example, Absolute Between
		/// with LBound 10 and UBound 5 adds both lBoundHigher and uBoundLower errors on that row.
		/// The order check is skipped when a percent bound was already flagged.
		/// </summary>
		public bool ValidateRanges()
		{
			ClearErrors();

			bool ret = true;
			int i= 0;
			foreach(ExceptionRange exp in this.ourExceptions)
			{
				bool upError = false;
				if(exp.ValueType == EltaNor.ViewExecutor.ViewObjectModel.BoundaryType.Percent)
				{
					if(exp.LBound < 0 || exp.LBound > 100)
					{
						upError = true;
						ret = false;
						ExceptionRangeError er = new ExceptionRangeError(this.exceptionReporting.listDocTree.RootNode[i], ExceptionRangeErrorType.lBoundPercent);
						AddError(er, er.Reason);
					}
					// UBound is checked even for conditions that do not use it.
					if(exp.UBound < 0 || exp.UBound > 100)
					{
						upError = true;
						ret = false;
						ExceptionRangeError er = new ExceptionRangeError(this.exceptionReporting.listDocTree.RootNode[i], ExceptionRangeErrorType.uBoundPercent);
						AddError(er, er.Reason);
					}
				}
				if(exp.Condition == QuaneRa.Executor.ListObjectModel.ComparisonOperator.NotBetween ||
					exp.Condition == QuaneRa.Executor.ListObjectModel.ComparisonOperator.Between)
				{
					if(!upError)
					{
						if(exp.UBound < exp.LBound )
						{
							ret = false;
							ExceptionRangeError er = new ExceptionRangeError(this.exceptionReporting.listDocTree.RootNode[i], ExceptionRangeErrorType.lBoundHigher);
							AddError(er, er.Reason);

							er = new ExceptionRangeError(this.exceptionReporting.listDocTree.RootNode[i], ExceptionRangeErrorType.uBoundLower);
							AddError(er, er.Reason);

						}
					}
				}

				// Color errors are added after the bound errors for the same row.
				ValidateColor(exp, i);
				i++;
			}

			UpdateErrorProvidersPosition();
			return ret;
		}

		public void ValidateColors()
		{
			ClearErrors();

			int i= 0;
			foreach(ExceptionRange exp in this.ourExceptions)
			{
				ValidateColor(exp, i);
				i++;
			}
			UpdateErrorProvidersPosition();
		}

		/// <summary>
		/// The begin colors must be in the palette for every condition, and the end colors only for
		/// Between and NotBetween. Any miss adds one colorType error for row i.
		/// </summary>
		public void ValidateColor(ExceptionRange r, int i)
		{
			bool found_fore = false;
			bool found_bk = false;
			bool found_beg_fore = false;
			bool found_beg_bk = false;

			foreach(System.Drawing.Color c in this.colors)
			{
				if(r.Condition == QuaneRa.Executor.ListObjectModel.ComparisonOperator.Between ||
					r.Condition == QuaneRa.Executor.ListObjectModel.ComparisonOperator.NotBetween)
				{
					if(!found_bk && r.BColorEnd == c)
						found_bk = true;
					if(!found_fore && r.FColorEnd == c)
						found_fore = true;
				}
				if(!found_beg_bk && r.BColorBegin == c)
					found_beg_bk = true;
				if(!found_beg_fore && r.FColorBegin == c)
					found_beg_fore = true;
			}

			if(!found_beg_bk || 
				!found_beg_fore || 
				( (r.Condition == QuaneRa.Executor.ListObjectModel.ComparisonOperator.Between ||
					r.Condition == QuaneRa.Executor.ListObjectModel.ComparisonOperator.NotBetween) && 
					!(found_fore && found_bk)))
			{
				ExceptionRangeError er = new ExceptionRangeError(this.exceptionReporting.listDocTree.RootNode[i], ExceptionRangeErrorType.colorType);
				AddError(er, er.Reason);
			}
		}

		private void OnExceptionEditedInternal()
		{
			if(this.OnExceptionEdited != null)
				this.OnExceptionEdited();
		}

		public void RefreshExceptions()
		{
			this.exceptionReporting.SelectionChangedInternal();
		}

		/// <summary>
		/// Keys are copied first because removing entries while enumerating the Hashtable's keys
		/// throws.
		/// </summary>
		private void ClearErrors()
		{
			ArrayList keys = new ArrayList();
			foreach(object o in errorProviderHash.Keys)
			{
				keys.Add(o);
			}
			foreach(object o in keys)
			{
				RemoveError(o);
			}		
		}

		private void AddError(object source, string reason)
		{
			if(!errorProviderHash.Contains(source))
			{
				// The marker starts at an empty Point; UpdateErrorProvidersPosition moves it to
				// the cell.
				ShowError sh = new ShowError(this.exceptionReporting.ListViewTree, new Point());
				sh.SetError(reason);
				errorProviderHash.Add(source, sh);
			}
		}

		private void RemoveError(object source)
		{	
			object o = errorProviderHash[source];
			if(o != null)
			{
				((ShowError)o).Remove();
				errorProviderHash.Remove(source);
			}
		}

		/// <summary>
		/// Centers each marker on its node's cell: a rectangle at Left 100, Width 20, Top 40,
		/// Height 16 gives (109, 47). An empty rectangle hides the marker instead.
		/// </summary>
		private void UpdateErrorProvidersPosition()
		{
			this.exceptionReporting.ListViewTree.Update();
			foreach(ExceptionRangeError er in errorProviderHash.Keys)
			{
				QuaneRaControls.ITreeNodeExt2 node = er.m_node as QuaneRaControls.ITreeNodeExt2;
				if(node != null)
				{
					Rectangle r = this.exceptionReporting.ListViewTree.GetNodeBoundingRectangle(node.ID, er.m_column);
					if(!r.IsEmpty)
					{
						((ShowError)this.errorProviderHash[er]).SetLocation(new Point(r.Left + r.Width/2 - 1, r.Top + r.Height/2 - 1));
						((ShowError)this.errorProviderHash[er]).Visible = true;
					}
					else
					{
						((ShowError)this.errorProviderHash[er]).Visible = false;
					}
				}
			}
		}
	}
}
