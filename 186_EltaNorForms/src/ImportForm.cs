using System;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.Forms.Resources;
using QuateTo.Controls;


namespace EltaNor.Forms
{
	public partial class ImportForm : Form
	{
		private IApplicationContext _context;
		private ImportedObjectInformation _objectInformation;

		public ImportForm(IApplicationContext context, bool pasteBehavior)
		{
			if (context == null)
				throw new ArgumentNullException("Application context must be valid.");
			
			_context = context;

			InitializeComponent();
			// The handler is attached after the designer checks rename, so it never ran for that
			// initial state; this mirrors what it would set.
			cbPerformAlways.Enabled = !rbRenameObject.Checked;

			Text = pasteBehavior ? Strings.Title_PasteForm : Strings.Title_ImportForm;
			rbRenameObject.Text = pasteBehavior ? Strings.ImportForm_PasteNew : Strings.ImportForm_ImportNew;
			rbSkipPasting.Text = pasteBehavior ? Strings.ImportForm_NoPaste : Strings.ImportForm_NoImport;
		}

		public ImportAction SelectedAction
		{
			get
			{
				// Closing the dialog any way other than OK counts as skipping the object.
				if (DialogResult == DialogResult.OK)
				{
					if (rbOverwriteObject.Checked)
						return ImportAction.Overwrite;
					else if (rbRenameObject.Checked)
						return ImportAction.Rename;
					else if (rbSkipPasting.Checked)
						return ImportAction.SkipObject;
				}

				return ImportAction.SkipObject;
			}
		}

		#region Private members

		public DialogResult ShowDialog(ImportedObjectInformation objectInformation)
		{
			_objectInformation = objectInformation;

			// The "apply to all" choice is honoured only when this same form instance is shown
			// again, and only for overwrite or skip, because the box is disabled while renaming.
			// An overwrite the object does not allow clears the choice and shows the dialog
			// instead.
			if (cbPerformAlways.Checked && cbPerformAlways.Enabled)
			{
				if (rbOverwriteObject.Checked && !_objectInformation.CanBeReplaced)
				{
					_context.Messages.Error(
						string.Format(EltaNor.Forms.Resources.Strings.Paste_CannotOverwriteObject, _objectInformation.ObjectName));
					cbPerformAlways.Checked = false;
				}
				else
				{
					return DialogResult.OK;
				}
			}

			label.Text = String.Format(GetInfoText(), _objectInformation.ObjectName);

			rbOverwriteObject.Enabled = _objectInformation.CanBeReplaced;
			GenerateNewName();
			
			// Force framework to display watch cursor during dialog's display.
			UIHelper.WithWaitCursor(() =>
			{
				base.ShowDialog(_context.MainWindow);
			});

			return this.DialogResult;
		}

		private void ImportForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (SelectedAction == ImportAction.Rename)
			{
				_objectInformation.NewObjectName = tbNewName.Text;
			}
		}

		private void tbNewName_TextChanged(object sender, EventArgs e)
		{
			buttonOK.Enabled = IsNewNameValid();
		}

		private void OnImportActionChanged(object sender, EventArgs e)
		{
			tbNewName.Enabled = rbRenameObject.Checked;
			// Renaming needs a fresh name for each clash, so it cannot be repeated silently.
			cbPerformAlways.Enabled = !rbRenameObject.Checked;
			if (rbRenameObject.Checked)
			{
				buttonOK.Enabled = IsNewNameValid();
			}
			else
			{
				buttonOK.Enabled = true;
			}
		}

		private bool IsNewNameValid()
		{
			string newName = tbNewName.Text.Trim();

            // Check if there is some name and possibly can be renamed.
            bool result = (!string.IsNullOrEmpty(newName)) && FireCanBeRenamed(newName);

            // Validate name characters (there are some restrictions made in code).
            result = result && (char.IsLetter(newName[0]) || newName[0] == '_');

            return result;
        }

		private bool FireCanBeRenamed(string newName)
		{
			// With no callback, every name is accepted.
			return _objectInformation.CanBeRenamed == null || 
				_objectInformation.CanBeRenamed(newName);
		}

		private void GenerateNewName()
		{
			string newName;
			// Appends 1, 2, ... until the callback accepts the name, e.g. "Report" gives
			// "Report1", then "Report2". With no callback the first candidate is taken.
			int count = 1;

			do
			{
				newName = String.Format("{0}{1}", _objectInformation.ObjectName, count++);
			}
			while (!FireCanBeRenamed(newName));

			tbNewName.Text = newName;
		}

		private string GetInfoText()
		{
			// Any string type other than None picks its text here; None falls through to the
			// object type.
			switch (_objectInformation.StringObjectType)
			{
				case StringIDType.CustomHiererchy:
					{
						return Strings.Info_PasteCustomHiearchy;
					}
				case StringIDType.DatabaseAlias:
					{
						return Strings.Info_PasteDatabaseAlias;
					}
				case StringIDType.DatabaseType:
					{
						return Strings.Info_PasteDatabaseType;
					}
				case StringIDType.None:
					{
						break;
					}
				default:
					{
						return Strings.Info_PasteGeneric;
					}
			}

			switch (_objectInformation.ObjectType)
			{
				case ContextObjectType.Calculator:
					{
						return Strings.Info_PasteVariable;
					}
				case ContextObjectType.EqualityList:
					{
						return Strings.Info_PasteList;
					}
				case ContextObjectType.Filter:
					{
						return Strings.Info_PasteVariable;
					}
				case ContextObjectType.Layout:
					{
						if (_objectInformation.HasDifferentParent)
							return Strings.Info_PasteReportDifferentParent;
						else
							return Strings.Info_PasteReport;
                    }
                case ContextObjectType.Folder:
                    {
                        return Strings.Info_PasteFolder;
                    }
                case ContextObjectType.String:
					{
						return Strings.Info_PasteString;
					}
                case ContextObjectType.Book:
                    {
                        if (_objectInformation.HasDifferentParent)
                            return Strings.Info_PasteBookDifferentParent;
                        else
                            return Strings.Info_PasteBook;
                    }
                case ContextObjectType.BookFolder:
                    {
                        return Strings.Info_PasteBookFolder;
                    }
            }

            return Strings.Info_PasteGeneric;
		}

		#endregion
	}
}
