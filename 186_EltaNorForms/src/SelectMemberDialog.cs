using System;
using System.Collections.Generic;
using System.Windows.Forms;

using QuaneRa.Executor.ListObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Forms.Resources;

namespace EltaNor.Forms
{
	/// <summary>
	/// Provides a dialog for displaying a list of elements.
	/// </summary>
	public class SelectMemberDialog : IDisposable
	{
		#region Construction, destructor and Dispose

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectMemberDialog" /> class.
		/// </summary>
		/// <param name="appConnection">The <see cref="IApplicationConnection" />.</param>
		public SelectMemberDialog(IApplicationConnection appConnection)
		{
			// A null connection makes every ShowDialog return false.
			_appConnection = appConnection;

			if (_appConnection != null)
			{
				_appContext = _appConnection.Parent;
			}

			_selectMemberForm = null;
		}

		/// <summary>
		/// Disposes this instance.
		/// </summary>
		public void Dispose()
		{
			// Calling Dispose(true) and GC.SuppressFinalize( this ) assures that no finalizer will be called afterwards;
			// we've already deleted our resources and nothing more needs to be done.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes the specified disposing.
		/// </summary>
		/// <param name="disposing">if set to <c>true</c> [disposing].</param>
		private void Dispose(bool disposing)
		{
			// Repeated calls do nothing. The flag is set only on the disposing path.
			if (disposed) return;
			if (disposing)
			{
				// Clean up any managed objects.
				if (_selectMemberForm != null)
				{
					_selectMemberForm.Dispose();
					_selectMemberForm = null;
				}

				disposed = true;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the list of selected elemnts.
		/// </summary>
		public IList<TypedString> SelectedElements
		{
			// Valid only after ShowDialog has created the form. Until then _selectMemberForm is
			// null.
			get { return _selectMemberForm.ElementPreview.SelectedElements; }
		}

		#endregion

		#region Visualization dialog

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		/// <param name="idGlobalList">The global id of list.</param>
		/// <param name="selectedElements">The previously selected elements.</param>
		/// <param name="columnCaptionName">The element format.</param>
		/// <returns>
		/// <c>true</c> if user pressed OK; otherwise <c>false</c>.
		/// </returns>
		public bool ShowDialog(Guid idGlobalList,
							   string[] selectedElements,
							   string columnCaptionName)
		{
			// Returns false without any message when there is no connection or context.
			if (_appConnection == null || _appContext == null)
			{
				return false;
			}

			if (_appConnection.OlapSubSystem != null)
			{
				// The list is looked up by its global id. If it is missing, a message is shown and
				// false is returned.
				IList list = _appConnection.OlapSubSystem.Lists[idGlobalList];
				if (list != null)
				{
					return ShowDialog(list, selectedElements, columnCaptionName);
				}

				_appContext.MessageStack.Add(Strings.SelMemDlg_ListWasntFound);
				_appConnection.Parent.Messages.ShowStack();
			}
			return false;
		}

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		/// <param name="sXMLListDefinition">The XML definition of list (if there is no accessible list,
		/// which Guid is defined by XML).</param>
		/// <param name="selectedElements">The previously selected elements.</param>
		/// <param name="columnCaptionName">The element format.</param>
		/// <returns>
		/// <c>true</c> if user pressed OK; otherwise <c>false</c>.
		/// </returns>
		public bool ShowDialog(string sXMLListDefinition,
							   string[] selectedElements,
							   string columnCaptionName)
		{
			if (_appConnection == null || _appContext == null)
			{
				return false;
			}
			return false;
		}

		private bool ShowDialog(IList list,
								string[] selectedElements,
								string columnCaptionName)
		{
			if (_appConnection == null || _appContext == null)
			{
				return false;
			}

			if (list != null)
			{
				// The form is owned here and released in Dispose.
				_selectMemberForm = new ElementPreviewForm(_appContext, list);
				_selectMemberForm.ElementPreview.ApplicationConnection = _appConnection;
				// The preview is configured for picking exactly one element.
				_selectMemberForm.ElementPreview.MultipleSelection = false;
				_selectMemberForm.ElementPreview.SelectionMode = SelectionMode.One;
				_selectMemberForm.ElementPreview.PickElementsSelectionMode = SelectionMode.None;
				_selectMemberForm.CloseOnElementDoubleClick = true;

				var enableRemoveEmptyElements = true;
				// Suppression stays enabled for non-OLAP lists and for OLAP lists without an
				// alias. Only the alias capability can turn it off.
				if (list is IOlapList)
				{
					// Falls back to the calculated alias when Alias is null or not an OLAP alias.
					var alias = (((IOlapList)list).Alias as IOlapDatabaseAlias) ??
								(((IOlapList)list).GetCalcedAlias() as IOlapDatabaseAlias); //set calculated alias then Alias is null
					if (alias != null)
					{
						enableRemoveEmptyElements = alias.Capabilities.CanSupressEmptyElements;
					}
				}
				_selectMemberForm.ElementPreview.AllowEmptyElementsSupressing = enableRemoveEmptyElements;

				var elemDisplayFormat = new ElementsDisplayFormatHelper(list, _appConnection);
				elemDisplayFormat.ParseFormat(columnCaptionName);
				string attrUN;
				// Caption, unique-name and unknown formats map to fixed member properties.
				// Attribute formats use the parsed attribute name.
				switch (elemDisplayFormat.Type)
				{
					case FormatType.caption:
						attrUN = "MEMBER_CAPTION";
						break;
					case FormatType.uniqueName:
						attrUN = "MEMBER_UNIQUE_NAME";
						break;
					case FormatType.attribute1:
					case FormatType.attribute2:
					case FormatType.attribute3:
					case FormatType.userDefined:
					case FormatType.customAttribute:
					case FormatType.customFormulaAttribute:
						attrUN = elemDisplayFormat.AttributeUniqueName;
						break;
					default:
						attrUN = "MEMBER_CAPTION";
						break;
				}
				// An attribute format with no attribute name falls back to the caption.
				if (attrUN == "")
				{
					attrUN = "MEMBER_CAPTION";
				}
				_selectMemberForm.ElementPreview.SetSelectElementMode(attrUN);
				_selectMemberForm.ElementPreview.SelectElements(selectedElements);
				if (_selectMemberForm.ShowDialog(_appContext.MainWindow) == DialogResult.OK)
				{
					// OK counts as success only when exactly one element is selected.
					if (_selectMemberForm.ElementPreview.SelectedElements.Count == 1)
					{
						return true;
					}
				}
			}
			return false;
		}
		#endregion

		#region Fields

		/// <summary>
		/// Gets (and sets) the form used for element selection.
		/// </summary>
		private ElementPreviewForm _selectMemberForm;

		/// <summary>
		/// Gets (and sets) the application context - a root of the object model.
		/// </summary>
		IApplicationContext _appContext;

		/// <summary>
		/// Gets (and sets) the application connection - a root of the object sources.
		/// </summary>
		IApplicationConnection _appConnection;

		/// <summary>
		/// Has this instance already been disposed?
		/// </summary>
		private bool disposed;
		#endregion
	}
}
