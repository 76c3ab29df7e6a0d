/*
 * Builds an editable property tree for a database alias's settings inside a ListDocTree and writes
 * each accepted edit straight back to the alias settings. The constructor clears the tree and adds
 * a general group and a specific group. It fills the general group with timeout and
 * custom-properties rows, lets subclasses fill the specific group, and then attaches a
 * PropertiesEvents handler. That handler sends each proposed cell value to OnValidateNodeChange
 * and, after an edit, calls OnPropertyValueChanged. Each row carries its AdvancedSettingsType as
 * node data, which is how an edit is matched to a setting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using QuateTo.Controls;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.DatabaseInterfaces;

namespace EltaNor.Forms.EditDatabaseAlias
{
	#region Internal classes

	internal class AdvancedSettings
	{
		/// <summary>
		/// Passes the tree's edit events to the owning AdvancedSettings, reading the setting type
		/// from the edited node's data.
		/// </summary>
		private class PropertiesEvents : ListDocumentEvents<AdvancedSettings>
		{
			public PropertiesEvents(AdvancedSettings parent)
				: base(parent) { }

			/// <summary>
			/// Any exception during validation or assignment is shown as an incorrect property
			/// value, and the change is rejected by returning false.
			/// </summary>
			public override bool ValidateNodeChange(ITreeNodeExt2 node, int columnID, ref object newValue)
			{
				try
				{
					return Parent.OnValidateNodeChange(node, node.Data<AdvancedSettingsType>(), newValue);
				}
				catch (Exception ex)
				{
					Parent._appConnection.Parent.Messages.Error(Resources.Strings.EDA_Error_IncorrectPropertyValue, ex);
				}
				return false;
			}

			/// <summary>
			/// Exceptions from the change hook are swallowed, so a failing subclass handler does
			/// not interrupt the edit.
			/// </summary>
			public override void NodeEdited(ITreeNodeExt2 node, int columnID)
			{
				try
				{
					Parent.OnPropertyValueChanged(node, node.Data<AdvancedSettingsType>());
				}
				catch
				{
				}
			}
		}

		#region Private members

		protected EltaNor.Common.IApplicationConnection _appConnection = null;
		protected Torvodex.Olap.ObjectModel.IDatabaseAlias _innerDatabaseAlias;
		protected QuaneRaControls.ListDocTree _ldAdvanced = null;

		#endregion

		#region Protected properties

		/// <summary>
		/// Null when no alias was given; the constructor returns before using it in that case.
		/// </summary>
		protected Torvodex.Olap.ObjectModel.IDatabaseAliasSettings Settings
		{
			get { return _innerDatabaseAlias == null ? null : _innerDatabaseAlias.Settings; }
		}

		#endregion

		#region Constructor

		public AdvancedSettings(IApplicationConnection appConnection, Torvodex.Olap.ObjectModel.IDatabaseAlias alias, ListDocTree document)
		{
			_appConnection = appConnection;
			_innerDatabaseAlias = alias;
			_ldAdvanced = document;

			// Clearing runs even for a null alias, so the tree is then left empty and no event
			// handler is attached.
			_ldAdvanced.RemoveAll();
			if (_innerDatabaseAlias == null) return;

			// Redrawing is off while rows are added and is turned back on in finally, even if
			// building throws.
			_ldAdvanced.Update = false;
			try
			{
				ITreeNodeExt2 cgroup1 = ((ITreeNodeExt2)_ldAdvanced.RootNode).AddChild(Resources.Strings.EDA_Settings_General, true) as ITreeNodeExt2;
				cgroup1.BackgroundStyle = SystemBrushes.Control;
				cgroup1.ItemFontStyle = FontStyle.Bold;
				ITreeNodeExt2 cgroup2 = ((ITreeNodeExt2)_ldAdvanced.RootNode).AddChild(Resources.Strings.EDA_Settings_Specific, true) as ITreeNodeExt2;
				cgroup2.BackgroundStyle = SystemBrushes.Control;
				cgroup2.ItemFontStyle = FontStyle.Bold;
				AddProperty(cgroup1, AdvancedSettingsType.ConnectionTimeout, Resources.Strings.EDA_Settings_ConnectionTimeout, Settings.ConnectionTimeOut);
				AddProperty(cgroup1, AdvancedSettingsType.CustomProperties, Resources.Strings.EDA_Settings_CustomProperties, Settings.CustomProperties);
				cgroup1.Opened = true;
				AddSpecificProperties(cgroup2);
				cgroup2.Opened = true;
			}
			finally
			{
				_ldAdvanced.Update = true;
			}
			// Set only after every row is built, so the handlers work on a complete tree.
			_ldAdvanced.Events = new PropertiesEvents(this);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Validation also assigns the value to Settings, and returning true accepts it. The
		/// timeout text "30" becomes 30, while "abc" makes int.Parse throw, which PropertiesEvents
		/// reports as an error. For KeepAlive, the combo index picks the matching bool from column
		/// 1's items.
		/// </summary>
		private bool OnValidateNodeChange(ITreeNodeExt2 node, AdvancedSettingsType type, object newValue)
		{
			switch (type)
			{
				case AdvancedSettingsType.ConnectionTimeout:
					Settings.ConnectionTimeOut = int.Parse((string)newValue);
					return true;

				case AdvancedSettingsType.CustomProperties:
					Settings.CustomProperties = (string)newValue;
					return true;

				case AdvancedSettingsType.KeepAlive:
					Settings.KeepConnectionAlive = node.ComboItem<bool>(1, (int)newValue);
					return true;
			}
			// Types not handled above go to the subclass hook, which rejects them by default.
			return ValidatePropertyValue(node, type, newValue);
		}

		#endregion

		#region Protected methods

		protected virtual void AddSpecificProperties(ITreeNodeExt2 parent) { }
		protected virtual bool ValidatePropertyValue(ITreeNodeExt2 node, AdvancedSettingsType type, object newValue) { return false; }
		protected virtual void OnPropertyValueChanged(ITreeNodeExt2 node, AdvancedSettingsType type) { }

		/// <summary>
		/// Column 1 is a free-text editor, and a null value shows as empty text.
		/// </summary>
		protected ITreeNodeExt2 AddProperty(ITreeNodeExt2 parent, AdvancedSettingsType type, string name, object value)
		{
			ITreeNodeExt2 res = parent.AddChild(name, false, 1, type) as ITreeNodeExt2;
			res.SetColumnType(1, ColumnType.ctEdit);
			res.SetColumnText(1, value != null ? value.ToString() : "");
			return res;
		}

		protected ITreeNodeExt2 AddBoolProperty(ITreeNodeExt2 parent, AdvancedSettingsType type, string name, bool value)
		{
			ITreeNodeExt2 res = parent.AddChild(name, false, 1, type) as ITreeNodeExt2;
			res.SetColumnType(1, ColumnType.ctComboBox);
			res.SetComboItems(1, new [] { BooleanNodeItems.Yes, BooleanNodeItems.No });
			res.SetComboSelectedItem(1, value ? BooleanNodeItems.Yes : BooleanNodeItems.No);
			return res;
		}

		/// <summary>
		/// The combo lists every value of T labelled by getName, leaving out excludedValue when
		/// given. If value is excluded or undefined, nothing is selected.
		/// </summary>
		protected ITreeNodeExt2 AddEnumProperty<T>(ITreeNodeExt2 parent, AdvancedSettingsType type, string name, T value, Func<T, string> getName, T? excludedValue = null) where T : struct
		{
			IEnumerable<EnumNodeItem<T>> items;
			
			if (excludedValue.HasValue) {
				items = Enum.GetValues(typeof(T)).Cast<T>().Where(v => !v.Equals(excludedValue.Value)).Select(v => new EnumNodeItem<T>(v, getName(v)));
			}else{ 
				items = Enum.GetValues(typeof(T)).Cast<T>().Select(v => new EnumNodeItem<T>(v, getName(v)));
			}
			ITreeNodeExt2 res = parent.AddChild(name, false, 1, type) as ITreeNodeExt2;
			res.SetColumnType(1, ColumnType.ctComboBox);
			res.SetComboItems(1, items.ToList());
			res.SetComboSelectedItem(1, items.FirstOrDefault(item => item.Value.Equals(value)));
			return res;
		}

		/// <summary>
		/// Returns the index of the NodeItem whose Value equals value, or -1 when none matches; a
		/// null element also ends the search with -1.
		/// </summary>
		protected int GetArrayItemIndex<T>(Array array, T value) where T : struct
		{
			try
			{
				for (int i = 0; i < array.Length; i++)
					if (((NodeItem<T>)array.GetValue(i)).Value.Equals(value)) return i;
			}
			catch (System.NullReferenceException) { }
			return -1;
		}
		#endregion

		/// <summary>
		/// The base class never reports errors; subclasses override this to check their own rows.
		/// </summary>
		public virtual bool CheckErrors()
		{
			return true;
		}

		/// <summary>
		/// Does nothing here; subclasses can rebuild or adjust their rows when the provider driver
		/// changes.
		/// </summary>
		public virtual void OnDriverChanged(EltaNor.DatabaseInterfaces.ProviderDriver oldDriver, EltaNor.DatabaseInterfaces.ProviderDriver driver)
		{
		}
	}

	#endregion
}
