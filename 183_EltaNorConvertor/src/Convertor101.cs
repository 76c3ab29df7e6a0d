/*
 * Converts a project whose upgrade version is 11 to 13 in two phases. First it rewrites each
 * global list's XML and rebuilds the list's model from it. Then it moves data sources from one
 * provider to another and re-serializes their settings. Convert runs both phases inside a try
 * block, reports any exception as an error and returns false. Only when both phases return true
 * does it call project.Upgrade. Each phase drives the shared progress window and brackets its work
 * with StartPhase and EndPhase messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using QuateTo.Controls;
using QuateTo.Tools.Xml;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using AlnoLix.Tools;
using QuaneRa.Executor.ListObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Forms;

namespace EltaNor.Convertor
{
	public abstract class Convertor101 : Convertor
	{
		public Convertor101(ConversionContext _context, ProgressWindow _progress) : base(_context, _progress) { }

		/// <summary>
		/// Matches the two NextPhase calls: lists first, then database aliases.
		/// </summary>
		public override int ConvertProjectPhases { get { return 2; } }

		#region Abstract members implementation
		protected override string ConvertorMajorVersion { get { return "10.1"; } }
		/// <summary>
		/// Example: upgrade version 10 gives Old, 14 gives New, and 11, 12 or 13 give Convertable.
		/// </summary>
		protected override ConvertorVersion CanConvert(IProject project)
		{
			int projectUpgradeVersion = (project as AlnoLix.Tree.Project).UpgradeVersion;
			if (projectUpgradeVersion < 11)
				return ConvertorVersion.Old;
			if (projectUpgradeVersion > 13)
				return ConvertorVersion.New;

			return ConvertorVersion.Convertable;
		}

		protected override bool Convert(IProject project)
		{
			try
			{
				#region Project subsystems
				// Здесь происходит конвертирование подсистем
				IOlapSubSystem oss = project.SubSystems[SubSystemType.Olap] as IOlapSubSystem;

				// обновляем списки
				if (!UpdateProjectLists(oss)) return false;

				// обновляем алиасы СУБД
				if (!UpdateProjectAliases(project.Service<AlnoLix.Tree.Project>())) return false;

				#endregion Project subsystems
			}
			catch (Exception excp)
			{
				EmitMessage(ConvertorMessageLevel.Error, "Exception occured during conversion:\n{0}", excp);
				return false;
			}
			finally
			{
				// Runs after success, failure or an exception alike.
				GC.Collect();
			}

			// Апгрейд проекта
			// После конвертации конкретной версии, необходимо апгрейдить проект (выставить признак последней версии проекта).
			return project.Upgrade();
		}

		#endregion Abstract members implementation

		#region XML list processing
		public void UpdateListXml(ref string xml, bool updateVersion)
		{
			// Null or empty XML is returned unchanged instead of being handed to the loader.
			if (string.IsNullOrEmpty(xml)) return;
			UpdateList(ref xml, updateVersion);
		}

		private bool UpdateProjectLists(IOlapSubSystem oss)
		{
			progress.NextPhase(Resources.Strings.Msg_UpdatingLists, Resources.Strings.Msg_CurrentProgress, oss.Lists.Count);
			EmitMessage(ConvertorMessageLevel.StartPhase, Resources.Strings.Msg_UpdatingLists);

			foreach (IGlobalList list in oss.Lists)
			{
				var l = list as ProjectList;
				// A list that is not a ProjectList throws, which Convert catches and turns into
				// false.
				if (l == null)
					throw new System.InvalidOperationException();

				// Обновление списков на точках-срезах
				string listXml = l.XML;
				UpdateList(ref listXml, true);
				list.Model = ListModel.Deserialize(listXml);
				// The model is rebuilt from the rewritten XML. A failed Update ends the phase at
				// once, without the EndPhase message or further lists.
				if (!list.Update()) return false;
				progress.NextStep(Resources.Strings.Msg_CurrentProgress);
			}

			EmitMessage(ConvertorMessageLevel.EndPhase, Resources.Strings.Msg_UpdatingLists);
			return true;
		}

		/// <summary>
		/// Dispatches on the root element name. Any root other than ServerList or BISList leaves
		/// the XML as it was.
		/// </summary>
		private static void UpdateList(ref string xml, bool updateVersion)
		{
			var loader = new QuateTo.Tools.Xml.XmlLoader(xml, false);

			// Обновляем список с сервера
			if (string.Compare("ServerList", loader.NodeName) == 0)
				ListDefinitionUpdater.UpdateServerList(ref xml, updateVersion, ListDefinitionUpdater.SourceConvertor.V101);
			else
				// Обновляем список с другого списка
				if (string.Compare("BISList", loader.NodeName) == 0)
					ListDefinitionUpdater.UpdateBisList(ref xml, updateVersion);

		}
		#endregion

		#region Database aliases
		private bool UpdateProjectAliases(Project proj)
		{
			Guid oldOracleProviderId = new Guid("49424F6F-367E-4D30-BD00-220D0FC9ED46");
			Guid adomdDBProviderId = new Guid("DED54FC6-F93E-4B9E-A54C-514EDFBD3347");

			progress.NextPhase(Resources.Strings.Msg_UpdatingDBAliases, Resources.Strings.Msg_CurrentProgress, proj.ProjectDataSources.Count);
			EmitMessage(ConvertorMessageLevel.StartPhase, Resources.Strings.Msg_UpdatingDBAliases);

			foreach (ProjectDataSource pds in proj.ProjectDataSources)
			{
				// Only sources on adomdDBProviderId change. Each is checked out, switched to
				// oldOracleProviderId and checked back in. Its XML is replaced only when
				// Deserialize succeeds.
				if (pds.DatabaseProviderID == adomdDBProviderId)
				{
					pds.Checkout();
					pds.DatabaseProvider = pds.Root().DatabaseProviders[oldOracleProviderId];
					var properties = new ProjectDataSourceDriverASSpecificProperties();
					if (properties.Deserialize(pds.XML))
						pds.XML = properties.Serialize();

					pds.Checkin();
				}

				// One progress step per data source, whether or not it was changed.
				progress.NextStep(Resources.Strings.Msg_CurrentProgress);
			}

			EmitMessage(ConvertorMessageLevel.EndPhase, Resources.Strings.Msg_UpdatingDBAliases);
			// This phase never reports failure by return value; errors reach Convert only as
			// exceptions.
			return true;
		}
		#endregion
	}
}
