/*
 * Serializes project lists, their variable and list dependencies, and string hierarchies to XML,
 * and pastes them back, asking the user through an import dialog whenever a pasted object clashes
 * with an existing one. The copy methods nest a ProjectList element inside a Dependencies element,
 * with ProjectVariables first and Lists second; the paste methods walk that same structure. Each
 * paste records every old ID against the new object's ID in a ContextObjectIDManager, and the new
 * list's references are then rewritten through it. A second group of methods moves whole objects
 * of type T through the Windows clipboard or an IDataObject, keyed by a PanesDataFormats name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuateTo.Tools.Xml;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Forms;
using QuaneRa.Executor.ListObjectModel;

namespace EltaNor.Panes
{
	/// <summary>
	/// Entry methods store the builder, loader, subsystems and context in fields before calling the
	/// private helpers, so one instance carries state from call to call.
	/// </summary>
	internal class CopyPasteManager<T> : IImportCallback where T:class
	{
		private ICommonSubSystem _css;
		private IOlapSubSystem _oss;
		private XmlBuilder _builder;
		private XmlLoader _loader;
		/// <summary>
		/// Created on the first name conflict and reused for every later conflict handled by this
		/// instance.
		/// </summary>
		private ImportForm _pasteForm;
		private IApplicationContext _context;

		/// <summary>
		/// Writes one variable dependency; for a system variable that is not a system user variable
		/// only the ID, the flag and the name are written.
		/// </summary>
		private void CopyVariableAsDependency(IVariable variable)
		{
			_builder.BeginElement("ProjectVariable");
			_builder.AddAttribute<Guid>("ID", variable.ID);
			_builder.AddAttribute<bool>("SystemVariable", variable.IsSystemVariable);
			_builder.AddAttribute<string>("Name", variable.UniqueName);
			if (!variable.IsSystemVariable || variable.IsSystemUserVariable)
			{
				_builder.AddElement<string>("Description", variable.Description);
				_builder.AddElement<string>("Value", variable.Value);
				_builder.AddElement<string>("DefaultValue", variable.DefaultValue);
				_builder.AddElement<bool>("Persistent", variable.IsPersistent);
			}
			_builder.EndElement();
		}

		/// <summary>
		/// Writes one dependent list with the same attributes and definition fragment that CopyList
		/// writes, but without its own Dependencies.
		/// </summary>
		private void CopyListAsDependency(IList list)
		{
			_builder.BeginElement("ProjectList");
			_builder.AddAttribute("ID", list.ID);
			_builder.AddAttribute<int>("Type", (int)list.Type);
			_builder.AddAttribute("Name", list.UniqueName);
			_builder.AddElement("Description", list.Description);
			_builder.AddXmlFragment("Definition", list.Definition.DocumentElement);
			_builder.EndElement();
		}

		/// <summary>
		/// Reads one ProjectVariable element and resolves it to an existing or new variable, then
		/// maps the copied ID to that variable's context ID so later references can be rewritten;
		/// it returns true for every element it completes.
		/// </summary>
		private bool PasteVariableAsDependency(ContextObjectIDManager updater)
		{
			Guid oldID;
			string name, description, value, defaultValue;
			bool isVariablePersistent, systemVariable;
			IVariable variableContextObject;

			_loader.ReadAttribute<Guid>("ID", out oldID);
			_loader.ReadAttribute<bool>("SystemVariable", out systemVariable);
			_loader.ReadAttribute<string>("Name", out name);
			_loader.ReadElement<string>("Description", out description);
			_loader.ReadElement<string>("Value", out value);
			_loader.ReadElement<string>("DefaultValue", out defaultValue);
			_loader.ReadElement<bool>("Persistent", out isVariablePersistent);

			variableContextObject = _css.Variables[name];
			// A prompt is only needed for a non-system variable whose name is taken by a different
			// ID that this paste has not already mapped; e.g. pasting "Rate" with ID A while
			// "Rate" exists with ID B asks the user, but a second "Rate" with ID A in the same
			// paste does not.
			if (!systemVariable && variableContextObject != null && variableContextObject.ID != oldID && !updater.Contains(new ContextObjectID(ContextObjectType.VariableHistoryDeterminant, oldID)))
			{
				// The validator accepts a proposed name only when no variable carries it yet.
				ImportedObjectInformation importInfo = new ImportedObjectInformation(variableContextObject.ContextObject.Type, name, true, false, new Func<string, bool>((string newName) => { return _css.Variables[newName] == null; }));
				ImportAction action = ImportAction.AutoRename;
				action = ImportingObject(importInfo);
				// Update overwrites the existing variable, AutoRename drops it so a new one is
				// added under the chosen name, CopyAnyWay keeps the existing one unchanged, and
				// any other answer throws.
				if (action == ImportAction.Update)
				{
					variableContextObject.Description = description;
					variableContextObject.Value = value;
					variableContextObject.DefaultValue = defaultValue;
					variableContextObject.IsPersistent = isVariablePersistent;
				}
				else if (action == ImportAction.AutoRename)
				{
					name = importInfo.NewObjectName;
					variableContextObject = null;
				}
				else if (action != ImportAction.CopyAnyWay)
					throw new InvalidOperationException();
			}

			// Reached with null only when no variable had the name or the user chose AutoRename;
			// an existing variable with the same ID, or a system variable, is reused without
			// changes.
			if (variableContextObject == null)
			{
				variableContextObject = _css.Variables.Add(name, description, value);
				variableContextObject.DefaultValue = defaultValue;
				variableContextObject.IsPersistent = isVariablePersistent;
			}
			variableContextObject.Update();
			updater.Add(new ContextObjectID(ContextObjectType.VariableHistoryDeterminant, oldID), variableContextObject.ContextObject.ID);

			return true;
		}

		/// <summary>
		/// Same flow as PasteVariableAsDependency for a dependent list, except that the conflict
		/// test ignores IDs already mapped in the updater.
		/// </summary>
		private bool PasteListAsDependency(ContextObjectIDManager updater)
		{
			Guid oldID;
			string name, description, definition;
			IList existing;

			_loader.ReadAttribute<Guid>("ID", out oldID);
			_loader.ReadAttribute<string>("Name", out name);
			_loader.ReadElement<string>("Description", out description);
			_loader.GetXmlFragment("Definition", out definition);

			existing = _oss.Lists[name];
			// A list with the same name and the same ID counts as the same object and is reused.
			if (existing != null && existing.ID != oldID)
			{
				ImportedObjectInformation importInfo = new ImportedObjectInformation(existing.ContextObject.Type, name, true, false, new Func<string, bool>((string newName) => { return _oss.Lists[newName] == null; }));
				ImportAction action = ImportAction.AutoRename;
				action = ImportingObject(importInfo);
				if (action == ImportAction.Update)
				{
					existing.Description = description;
					existing.Model = ListModel.Deserialize(definition);
				}
				else if (action == ImportAction.AutoRename)
				{
					name = importInfo.NewObjectName;
					existing = null;
				}
				else if (action != ImportAction.CopyAnyWay)
					throw new InvalidOperationException();
			}

			if (existing == null)
			{
				existing = _oss.Lists.AddGlobalList(name, definition);
			}
			existing.Update();
			updater.Add(new ContextObjectID(ContextObjectType.ListHistoryDeterminant, oldID), existing.ContextObject.ID);
			return true;
		}

		/// <summary>
		/// Writes every string hierarchy accepted by canCopy, each followed by a Lists element
		/// holding CopyList output for its lists, in the layout PasteStringHierarchies reads.
		/// </summary>
		internal void CopyStringHierarchies(XmlBuilder builder, CanCopy canCopy, IOlapSubSystem oss, ICommonSubSystem css)
		{
			_builder = builder;
			_css = css;
			_oss = oss;

			using (_builder.BeginAutoElement("StringHierarchies"))
			{
				foreach (IStringHierarchy hierarchy in oss.StringHierarchies.Cast<IStringHierarchy>()
					.Where(hierarchy => canCopy(hierarchy)))
				{
					using (_builder.BeginAutoElement("StringHierarchy"))
					{
						hierarchy.Copy(_builder);
						using (_builder.BeginAutoElement("Lists"))
							foreach (IList list in hierarchy.Lists)
								CopyList(builder, list, oss, css);
					}
				}
			}
		}

		/// <summary>
		/// Pastes each StringHierarchy element and then its lists into the resulting hierarchy,
		/// returning the hierarchies that were updated or created; it reads _oss and _css as left
		/// by an earlier call on this instance.
		/// </summary>
		internal IEnumerable<IStringHierarchy> PasteStringHierarchies(ContextObjectIDManager updater, XmlLoader loader, EventHandler refreshGlobalVariables, EventHandler refreshStringHierarchies, IApplicationContext context)
		{
			_loader = loader;
			_context = context;
			List<IStringHierarchy> hierarchies = new List<IStringHierarchy>();
			using (_loader.SelectAutoElement("StringHierarchies"))
			{
				// The Cast query is deferred, so each lookup below re-enumerates the collection
				// and sees hierarchies pasted by earlier elements of this same loop.
				IEnumerable<IStringHierarchy> stringHierarchies = _oss.StringHierarchies.Cast<IStringHierarchy>();
				try
				{
					// Kept on only while pasting; the finally block turns it off even when the
					// user's choice or a missing ID throws.
					DWCoreObjectUpdater.AutoCheckIn = true;
					_loader.ForEachChildElement(new Action(() =>
					{
						IStringHierarchy hierarchy = null;
						using (_loader.SelectAutoElement("StringHierarchy"))
						{
							Guid id;
							// The ID is required, because matching against existing hierarchies
							// depends on it.
							if (!_loader.ReadElement<Guid>("ID", out id))
								throw new InvalidOperationException();
							if (stringHierarchies.Any(sh => sh.ID == id))
							{
								hierarchy = stringHierarchies.First(sh => sh.ID == id);
								// A built-in hierarchy with the same ID is kept as is, with no
								// prompt, and the pasted lists are added to it.
								if (!hierarchy.IsBuiltIn())
								{
									ImportedObjectInformation importInfo = new ImportedObjectInformation(ContextObjectType.StringHierarchy, hierarchy.UniqueName, true, false, new Func<string, bool>((string name) => { return _oss.StringHierarchies[name] == null; }));
									ImportAction action = ImportingObject(importInfo);
									switch (action)
									{
										case ImportAction.Update:
											hierarchy.Overwrite(_loader, false);
											break;
										case ImportAction.AutoRename:
											// AutoRename pastes a fresh copy and only then gives
											// it the name accepted by the dialog.
											hierarchy = _oss.StringHierarchies.Paste(_loader, true).First();
											hierarchy.UniqueName = importInfo.NewObjectName;
											break;
										case ImportAction.CopyAnyWay:
											// Returning here leaves the lambda for this element,
											// so neither the hierarchy nor its Lists element is
											// pasted.
											return;
										default:
											// Skipping keeps the existing hierarchy and pastes
											// nothing for this element.
											return;
									}
								}
							}
							// Null here means no hierarchy with this ID existed.
							if (hierarchy == null)
								hierarchy = _oss.StringHierarchies.Paste(_loader, true).First();
							hierarchy.Update();
							hierarchies.Add(hierarchy);
						}
						// Each list is pasted with the hierarchy overload of PasteList, which
						// binds it to the hierarchy chosen above.
						using (_loader.SelectAutoElement("Lists"))
						{
							_loader.ForEachChildElement(new Action(() => PasteList(_loader, hierarchy, _oss, _css, refreshGlobalVariables, refreshStringHierarchies, context)));
						}
					}));
				}
				finally
				{
					DWCoreObjectUpdater.AutoCheckIn = false;
				}
			}
			return hierarchies;
		}

		/// <summary>
		/// Pastes variables before lists, matching the order CopyList writes them in, and returns
		/// false only when the current element has no Dependencies child.
		/// </summary>
		private bool PasteListDependencies(ContextObjectIDManager updater, EventHandler refreshGlobalVariables)
		{
			if (!_loader.SelectElement("Dependencies"))
				return false;

			if (_loader.SelectElement("ProjectVariables"))
			{
				_loader.ForEachChildElement(new Func<bool>(() => PasteVariableAsDependency(updater)));
				// Listeners are told to refresh only when the ProjectVariables element had nodes
				// and a handler was given.
				if (_loader.NodesCount > 0 && refreshGlobalVariables != null)
					refreshGlobalVariables(this, new EventArgs());
				_loader.UnselectElement();
			}
			if (_loader.SelectElement("Lists"))
			{
				_loader.ForEachChildElement(new Func<bool>(() => PasteListAsDependency(updater)));
				_loader.UnselectElement();
			}

			// Leaves Dependencies so the caller's loader is back on the ProjectList element.
			_loader.UnselectElement();

			return true;
		}

		/// <summary>
		/// Sets the list's model from the serialized definition; unless pasting to variable lists,
		/// each binding named by a flag in type is read before the model is replaced and written
		/// back after.
		/// </summary>
		private static void PasteListDefinition(IList newList, ListType type, string definition, bool pasteToVariableLists)
		{
			IHierarchy hierarchyContextObject = null;
			IExportService exportService = null;
			IStringHierarchy stringHierarchyContextObject = null;
			IDataLinkDatabaseAlias dataLinkDatabaseAliasContextObject = null;
			IRelationalDatabaseAlias relationalDatabaseAliasContextObject = null;

			if (!pasteToVariableLists)
			{
				// The flags are tested independently, so a type that combines several flags keeps
				// each matching binding.
				if ((type & ListType.BISList) == ListType.BISList)
					exportService = (newList as IBISList).ExportService;
				if ((type & ListType.DataLinkList) == ListType.DataLinkList)
					dataLinkDatabaseAliasContextObject = (newList as IDataLinkList).Alias;
				if ((type & ListType.StringList) == ListType.StringList)
					stringHierarchyContextObject = (newList as IStringList).Hierarchy;
				if ((type & ListType.OlapList) == ListType.OlapList)
					hierarchyContextObject = (newList as IOlapList).Hierarchy;
				if ((type & ListType.RelationalList) == ListType.RelationalList)
					relationalDatabaseAliasContextObject = (newList as IRelationalList).Alias;
			}

			// Replacing Model is the step the captured bindings are saved across.
			ListModel model = ListModel.Deserialize(definition);
			newList.Model = model;

			if (!pasteToVariableLists)
			{
				if ((type & ListType.BISList) == ListType.BISList)
					(newList as IBISList).ExportService = exportService;
				if ((type & ListType.DataLinkList) == ListType.DataLinkList)
					(newList as IDataLinkList).Alias = dataLinkDatabaseAliasContextObject;
				if ((type & ListType.StringList) == ListType.StringList)
					(newList as IStringList).Hierarchy = stringHierarchyContextObject;
				if ((type & ListType.OlapList) == ListType.OlapList)
					(newList as IOlapList).Hierarchy = hierarchyContextObject;
				if ((type & ListType.RelationalList) == ListType.RelationalList)
					(newList as IRelationalList).Alias = relationalDatabaseAliasContextObject;
			}
		}

		/// <summary>
		/// Writes one ProjectList element and, nested inside it, every variable and list the list
		/// depends on, so a paste can recreate them before the list's references are remapped.
		/// </summary>
		internal void CopyList(XmlBuilder builder, IList list, IOlapSubSystem oss, ICommonSubSystem css)
		{
			_builder = builder;
			_css = css;
			_oss = oss;

			// Collects the IDs of the objects this list refers to; variables and lists are then
			// picked from it by type.
			ContextObjectIDManager dependencies = new ContextObjectIDManager(false);

			_builder.BeginElement("ProjectList");
			_builder.AddAttribute("ID", list.ID);
			_builder.AddAttribute<int>("Type", (int)list.Type);
			_builder.AddAttribute("Name", list.UniqueName);
			_builder.AddElement("Description", list.Description);
			_builder.AddXmlFragment("Definition", list.Definition.DocumentElement);

			_builder.BeginElement("Dependencies");
			if (list != null)
				list.CollectDependencies(dependencies, true);

			_builder.BeginElement("ProjectVariables");
			foreach (ContextObjectID contextObjectID in dependencies.CollectedIDs)
			{
				if (contextObjectID.Type == ContextObjectType.VariableHistoryDeterminant)
				{
					// IDs whose variable or list cannot be found are left out of the output.
					IVariable variableContextObject = css.Variables[contextObjectID.ID];
					if (null != variableContextObject)
						CopyVariableAsDependency(variableContextObject);
				}
			}
			builder.EndElement();

			_builder.BeginElement("Lists");
			foreach (ContextObjectID contextObjectID in dependencies.CollectedIDs)
			{
				if (contextObjectID.Type == ContextObjectType.ListHistoryDeterminant)
				{
					list = oss.Lists[contextObjectID.ID];
					if (null != list)
						CopyListAsDependency(list);
				}
			}
			_builder.EndElement();

			// The two EndElement calls close Dependencies and then ProjectList, in the reverse
			// order of opening.
			_builder.EndElement();

			_builder.EndElement();
		}

		/// <summary>
		/// Pastes a list bound to a hierarchy, returning null when the current element is not a
		/// ProjectList.
		/// </summary>
		internal IList PasteList(XmlLoader loader, IHierarchyBase hierarchy, IOlapSubSystem oss, ICommonSubSystem css, EventHandler refreshGlobalVariables, EventHandler refreshStringHierarchies, IApplicationContext context)
		{
			_loader = loader;
			_oss = oss;
			_css = css;
			_context = context;

			ContextObjectIDManager updater = new ContextObjectIDManager(true);
			Guid oldID;
			string name, description, definition;
			ListType type;
			bool clientList = false;

			if (_loader.NodeName.CompareTo("ProjectList") != 0)
				return null;

			_loader.ReadAttribute<Guid>("ID", out oldID);
			_loader.ReadAttribute<string>("Name", out name);
			_loader.ReadAttribute<ListType>("Type", out type);
			_loader.ReadElement<string>("Description", out description);
			_loader.GetXmlFragment("Definition", out definition);
			bool b;
			// The flag returned by selecting ClientList inside Definition decides whether a client
			// list is created.
			using (_loader.SelectAutoElement("Definition"))
				using (_loader.SelectAutoElement("ClientList", out b))
					clientList = b;

			IList newList = _oss.Lists.AddGlobalList(name, hierarchy, clientList);
			// Dependencies are pasted after the list exists but before UpdateDependencies, so
			// their old-to-new ID pairs are in the updater when the list's references are
			// rewritten.
			PasteListDependencies(updater, refreshGlobalVariables);
			PasteListDefinition(newList, type, definition, false);

			newList.Description = description;

			// The list's own old ID is mapped too, so a reference to itself inside the definition
			// points to the new list.
			updater.Add(new ContextObjectID(ContextObjectType.ListHistoryDeterminant, oldID), newList.ContextObject.ID);
			newList.UpdateDependencies(updater);
			newList.Update();
			return newList;
		}

		/// <summary>
		/// Same sequence as the hierarchy overload, with the new list bound to an export service;
		/// the description is not set here.
		/// </summary>
		internal IList PasteList(XmlLoader loader, IExportService exportService, IOlapSubSystem oss, ICommonSubSystem css, EventHandler refreshGlobalVariables, EventHandler refreshStringHierarchies, IApplicationContext context)
		{
			_loader = loader;
			_css = css;
			_oss = oss;
			_context = context;

			ContextObjectIDManager updater = new ContextObjectIDManager(true);
			Guid oldID;
			string name, description, definition;
			ListType type;

			if (_loader.NodeName.CompareTo("ProjectList") == 0)
			{
				_loader.ReadAttribute<Guid>("ID", out oldID);
				_loader.ReadAttribute<string>("Name", out name);
				_loader.ReadAttribute<ListType>("Type", out type);
				_loader.ReadElement<string>("Description", out description);
				_loader.GetXmlFragment("Definition", out definition);
			}
			else
				return null;

			IList newList = _oss.Lists.AddGlobalList(name, exportService);
			PasteListDependencies(updater, refreshGlobalVariables);
			PasteListDefinition(newList, type, definition, false);

			updater.Add(new ContextObjectID(ContextObjectType.ListHistoryDeterminant, oldID), newList.ContextObject.ID);
			newList.UpdateDependencies(updater);
			newList.Update();
			return newList;
		}

		/// <summary>
		/// Same sequence with the new list bound to a database alias; the description is set before
		/// the dependencies are pasted.
		/// </summary>
		internal IList PasteList(XmlLoader loader, IDatabaseAlias alias, IOlapSubSystem oss, ICommonSubSystem css, EventHandler refreshGlobalVariables, EventHandler refreshStringHierarchies, IApplicationContext context)
		{
			_loader = loader;
			_css = css;
			_oss = oss;
			_context = context;

			ContextObjectIDManager updater = new ContextObjectIDManager(true);
			Guid oldID;
			ListType type = ListType.None;
			string name, description, definition;

			if (_loader.NodeName.CompareTo("ProjectList") == 0)
			{
				_loader.ReadAttribute<Guid>("ID", out oldID);
				_loader.ReadAttribute<ListType>("Type", out type);
				_loader.ReadAttribute<string>("Name", out name);
				_loader.ReadElement<string>("Description", out description);
				_loader.GetXmlFragment("Definition", out definition);
			}
			else
				return null;

			IList newList = _oss.Lists.AddGlobalList(name, alias);
			newList.Description = description;
			PasteListDependencies(updater, refreshGlobalVariables);
			PasteListDefinition(newList, type, definition, false);

			updater.Add(new ContextObjectID(ContextObjectType.ListHistoryDeterminant, oldID), newList.ContextObject.ID);
			newList.UpdateDependencies(updater);
			newList.Update();
			return newList;
		}

		/// <summary>
		/// Creates the list from its definition alone; asVariableList is passed to
		/// PasteListDefinition and, when true, skips restoring bindings.
		/// </summary>
		internal IList PasteList(XmlLoader loader, bool asVariableList, IOlapSubSystem oss, ICommonSubSystem css, EventHandler refreshGlobalVariables, IApplicationContext context)
		{
			_loader = loader;
			_oss = oss;
			_css = css;
			_context = context;

			ContextObjectIDManager updater = new ContextObjectIDManager(true);
			Guid oldID;
			ListType type = ListType.None;
			string name, description, definition;

			if (_loader.NodeName.CompareTo("ProjectList") == 0)
			{
				_loader.ReadAttribute<Guid>("ID", out oldID);
				_loader.ReadAttribute<ListType>("Type", out type);
				_loader.ReadAttribute<string>("Name", out name);
				_loader.ReadElement<string>("Description", out description);
				_loader.GetXmlFragment("Definition", out definition);
			}
			else
				return null;

			IList newList = _oss.Lists.AddGlobalList(name, definition);
			newList.Description = description;
			PasteListDependencies(updater, refreshGlobalVariables);
			PasteListDefinition(newList, type, definition, asVariableList);

			updater.Add(new ContextObjectID(ContextObjectType.ListHistoryDeterminant, oldID), newList.ContextObject.ID);
			newList.UpdateDependencies(updater);
			newList.Update();
			return newList;
		}

		#region New methods

		/// <summary>
		/// Wraps data under the registered name of the format, places it on the clipboard and
		/// returns the same object.
		/// </summary>
		public IDataObject Copy(T data, PanesDataFormats panesDataFormat)
		{
			DataObject dataObject = new DataObject(GetDataFormat(panesDataFormat).Name, data);
			Clipboard.SetDataObject(dataObject);

			return dataObject;
		}

		/// <summary>
		/// Builds the same data object as Copy without touching the clipboard, e.g. for drag and
		/// drop.
		/// </summary>
		public IDataObject Export(T data, PanesDataFormats panesDataFormat)
		{
			DataObject dataObject = new DataObject(GetDataFormat(panesDataFormat).Name, data);
			return dataObject;
		}

		/// <summary>
		/// Returns null when the data object does not hold the requested format.
		/// </summary>
		public T Import(IDataObject dataObject, PanesDataFormats panesDataFormat)
		{
			if (dataObject.GetDataPresent(panesDataFormat.ToString()))
				return (T)dataObject.GetData(panesDataFormat.ToString());
			return null;
		}

		/// <summary>
		/// Reads the clipboard's current content and returns null when the format is absent.
		/// </summary>
		public T Paste(PanesDataFormats panesDataFormat)
		{
			IDataObject dataObject = Clipboard.GetDataObject();
			if (dataObject.GetDataPresent(panesDataFormat.ToString()))
				return (T)dataObject.GetData(panesDataFormat.ToString());
			return null;
		}

		/// <summary>
		/// True when at least one of the formats is on the clipboard; an empty list of formats
		/// gives false.
		/// </summary>
		public bool CanPaste(params PanesDataFormats[] paneObjectDataFormats)
		{
			return paneObjectDataFormats.Any(new Func<PanesDataFormats, bool>(CanPaste));
		}

		public bool CanImport(IDataObject data, params PanesDataFormats[] paneObjectDataFormats)
		{
			return paneObjectDataFormats.Any(new Func<PanesDataFormats, bool>(paneObjectDataFormat => CanImport(data, paneObjectDataFormat)));
		}

		/// <summary>
		/// A null data object counts as holding no format.
		/// </summary>
		private static bool CanImport(IDataObject data, PanesDataFormats paneObjectDataFormat)
		{
			return data != null && data.GetDataPresent(paneObjectDataFormat.ToString());
		}

		/// <summary>
		/// Tolerates an empty clipboard, for which GetDataObject can return null.
		/// </summary>
		public bool CanPaste(PanesDataFormats paneObjectDataFormat)
		{
			IDataObject dataObject = Clipboard.GetDataObject();
			return dataObject != null && dataObject.GetDataPresent(paneObjectDataFormat.ToString());
		}

		private static DataFormats.Format GetDataFormat(PanesDataFormats paneObjectDataFormat)
		{
			return DataFormats.GetFormat(paneObjectDataFormat.ToString());
		}

		#endregion New methods

		#region Implementation of IImportCallback

		/// <summary>
		/// Shows the import dialog modally for each conflict and returns the action the user
		/// selected.
		/// </summary>
		public ImportAction ImportingObject(ImportedObjectInformation pasteData)
		{
			if (_pasteForm == null)
			{
				_pasteForm = new ImportForm(_context, true);
			}
			_pasteForm.ShowDialog(pasteData);
			return _pasteForm.SelectedAction;
		}

		#endregion Implementation of IImportCallback

		/// <summary>
		/// Filter that CopyStringHierarchies applies to decide which string hierarchies are
		/// written.
		/// </summary>
		public delegate bool CanCopy(IStringHierarchy hierarchy);
	}
}
