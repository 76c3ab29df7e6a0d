/*
 * Builds the database pane's tree and keeps its optional nodes in step with user settings. Reload
 * adds an opened database-aliases node and a variable-lists node under the root.
 * RefreshOptionalNodesVisibility shows or hides the calculation, level and set nodes from the
 * user's settings.
 */
using System;
using QuaneRaControls;
using EltaNor.Panes.DatabasePane;
using Torvodex.Olap.ObjectModel;
using EltaNor.Forms.Settings;

namespace EltaNor.Panes.DatabasePane.BridaLor {
	internal class OnVisionDatabasePaneDocument : DatabasePaneDocument {
		public OnVisionDatabasePaneDocument(Pane parent):base(parent)
		{
		}

		public void Reload()
		{
			ITreeNode databaseAliasesNode = RootNode.AddChild(new DatabaseAliases(this));

			// The aliases node is marked opened right after it is added, so it is the one node
			// Reload opens.
			databaseAliasesNode.Opened = true;

			RootNode.AddChild(new VariableLists(this, ApplicationConnection.OlapSubSystem.VariableLists));
		}

		public override void SetPaneOptions()
		{
			// Only an OnVisionDatabasePane parent can raise the settings-editor request; any other
			// parent makes this throw InvalidOperationException.
			if(ParentPane is OnVisionDatabasePane) {
				((OnVisionDatabasePane)ParentPane).FireSettingsEditorNeeded(typeof(DatabasePaneControl));
			} else {
				throw new InvalidOperationException();
			}
		}

		//----------------------------------------------------------------------
		/// <summary>
		/// Устанавливает видимость в панели исследования куба для опциональных
		/// нод в зависимости от установок пользователя.
		/// </summary>
		public void RefreshOptionalNodesVisibility() {
			foreach(ITreeNode node in GetNodes<ICalculations>(RootNode)) {
				node.Visible = ApplicationConnection.ReportCatalog.UserSettings.ShowCalculationsInOlapPane;
			}
			foreach(ITreeNode node in GetNodes<ILevel>(RootNode)) {
				node.Visible = ApplicationConnection.ReportCatalog.UserSettings.ShowLevelsInOlapPane;
			}
			foreach(ITreeNode node in GetNodes<ISets>(RootNode)) {
				// A sets node stays hidden when its set collection is empty, even with the setting
				// on.
				node.Visible = ApplicationConnection.ReportCatalog.UserSettings.ShowSetsInOlapPane
					&& ((IOlapObjects<ISet>)node.UserData).Count > 0;
			}
		}
	}
}
