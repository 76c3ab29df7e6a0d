/*
 * Adds relational database settings to the advanced-settings tree and writes edits back to them.
 * AddSpecificProperties builds a command-timeout row and a database-type row whose combo lists a
 * default entry followed by the provider types, sorted by UniqueName. ValidatePropertyValue reads
 * the combo's item list again to turn the chosen index back into a provider type. The list order
 * set when the combo is filled must stay the same between those two calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Forms.Resources;

namespace EltaNor.Forms.EditDatabaseAlias
{
	internal class AdvancedSettingsRelational : AdvancedSettings
	{
		#region Construction

		public AdvancedSettingsRelational(
			IApplicationConnection appConnection,
			IDatabaseAlias alias,
			ListDocTree document)
			: base(appConnection, alias, document)
		{
		}

		#endregion

		#region Implementation

		protected override void AddSpecificProperties(ITreeNodeExt2 parent)
		{
			AddProperty(
				parent,
				AdvancedSettingsType.CommandTimeout,
				Strings.EDA_Settings_CommandTimeout,
				Settings.CommandTimeOut);
			// Column 1 is the value column: it holds the combo here, and it is the column
			// ValidatePropertyValue reads back.
			var node = parent.AddChild(Strings.EDA_Settings_DbType, false, 1, AdvancedSettingsType.DbType) as ITreeNodeExt2;
			if (node != null)
			{
				node.SetColumnType(1, ColumnType.Combo);
				FillDatabaseTypeCombo(node);
			}
		}

		protected override bool ValidatePropertyValue(
			ITreeNodeExt2 node,
			AdvancedSettingsType type,
			object newValue)
		{
			switch (type)
			{
				case AdvancedSettingsType.CommandTimeout:
					// int.Parse throws if the text is not an integer, and this method does not
					// catch it.
					Settings.CommandTimeOut = int.Parse((string)newValue);
					break;
				case AdvancedSettingsType.DbType:
					IDatabaseProviderType provType = null;

					int i;
					// If parsing fails, i stays 0, so the default entry, which is placed first, is
					// looked up.
					int.TryParse(newValue.ToString(), out i);
					if (node != null)
					{
						var arr = node.GetComboItems(1);
						if (arr != null && arr.Length > 0)
						{
							// Indexing relies on the order FillDatabaseTypeCombo gave the items:
							// the default entry first, then the names sorted. If no provider's
							// UniqueName matches the item's text, provType stays null.
							var uniqueName = node.GetComboItems(1).GetValue(i).ToString();

							provType =
								_appConnection.OlapSubSystem.ProviderTypes.Where(o => o.UniqueName == uniqueName).FirstOrDefault();
						}
					}

					// A null provider type stands for the default entry.
					Settings.ProviderType = provType;
					break;

				default:
					return false;
			}
			return true;
		}

		private void FillDatabaseTypeCombo(ITreeNodeExt2 node)
		{
			var list = new List<string>();
			list.Add(Strings.EDA_Settings_DbTypeDefault);
			list.AddRange(
				_appConnection.OlapSubSystem.ProviderTypes.OrderBy(o => o.UniqueName).Select(databaseType => databaseType.UniqueName));

			node.SetComboItems(1, list);
			// The stored provider is preselected by its UniqueName; if it is not in the list,
			// FirstOrDefault passes null.
			if (Settings.ProviderType != null)
			{
				node.SetComboSelectedItem(
					1,
					list.FirstOrDefault(item => item.Equals(Settings.ProviderType.UniqueName)));
			}
			else
			{
				node.SetComboSelectedItem(
					1,
					list.FirstOrDefault(item => item.Equals(Strings.EDA_Settings_DbTypeDefault)));
			}
		}
		#endregion

		#region Props

		/// <summary>
		/// Hides the base Settings; the as cast yields null when the base settings are not
		/// relational.
		/// </summary>
		private IRelationalSettings Settings
		{
			get { return base.Settings as IRelationalSettings; }
		}

		#endregion
	}
}
