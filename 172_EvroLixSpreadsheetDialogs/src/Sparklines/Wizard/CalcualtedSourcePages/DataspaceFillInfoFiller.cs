/*
 * Rebuilds a sparkline dataspace description against a live OLAP cube. CreateByTemplate clones the
 * input and resolves the alias and cube either from their evaluated definitions or, when blank,
 * from the first connected OLAP alias and its first cube. If either cannot be matched, it gives
 * back the untouched original. Otherwise it walks the cube's dimensions and measures, refreshing
 * captions, dropping hierarchies and members the cube lacks and supplying default hierarchies and
 * current members. Every dimension and hierarchy it meets goes into a cache that the lookup
 * methods read, and the resolved alias and cube stay in fields until Clear.
 */
using System;
using System.Collections.Generic;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard.CalcualtedSourcePages
{
	/// <summary>
	/// Renders DataspaceFillInstance component into the DataspaceFillInfo component.
	/// </summary>
	internal class DataspaceFillInfoFiller
	{
		/// <summary>
		/// Set once per CreateByTemplate before filling and read by FillDimensionsInternal and
		/// EnsureAtLeastOneHierarchy; true lets the fill add dimensions and default hierarchies
		/// that the template lacks.
		/// </summary>
		private bool _addNewItems;

		readonly IOlapSubSystem _olapSubSystem;
		readonly IElementDefinitionEvaluator _elemDefEvaluator;
		readonly OlapDimensionsHierarchiesCache _olapDimHierCache;

		internal IDatabaseAlias Alias { get { return _alias; } }
		IDatabaseAlias _alias;

		internal ICube Cube { get { return _cube; } }
		ICube _cube;

		internal OlapDimensionsHierarchiesCache OlapDimHierCache { get { return _olapDimHierCache; } }

		internal DataspaceFillInfoFiller(IOlapSubSystem olapSubSystem, IElementDefinitionEvaluator elemDefEvaluator)
		{
			_elemDefEvaluator = elemDefEvaluator;
			_olapSubSystem = olapSubSystem;
			_olapDimHierCache = new OlapDimensionsHierarchiesCache();
		}

		internal IDimension GetDimension(string dimensionUniqename)
		{
			return _olapDimHierCache.GetDimension(dimensionUniqename);
		}

		internal IHierarchy GetHierarchy(string hierarchyUniqeName)
		{
			return _olapDimHierCache.GetHierarchy(hierarchyUniqeName);
		}

		internal IHierarchy GetHierarchy(string dimensionUniqename, string hierarchyUniqeName)
		{
			return _olapDimHierCache.GetHierarchy(dimensionUniqename, hierarchyUniqeName);
		}

		internal void Clear()
		{
			_alias = null;
			_cube = null;
		}

		internal DataspaceFillInfo CreateByTemplate(DataspaceFillInfo originalDataspaceFillInfo)
		{
			// Cache entries from a previous cube would otherwise answer lookups for this one.
			_olapDimHierCache.ClearCaches();
			DataspaceFillInfo templateDataspaceInfo = originalDataspaceFillInfo.Clone();

			string definition = string.Empty;
			ElementDefinitionName aliasDef = templateDataspaceInfo.Alias as ElementDefinitionName;

			// A name-type alias with an empty definition means no alias was chosen yet, so one is
			// picked and written into the clone.
			if (aliasDef != null && string.IsNullOrEmpty(templateDataspaceInfo.Alias.Definition))
			{
				_alias = GetFirstAvailableAlias();
				if (_alias != null)
				{
					definition = _alias.UniqueName;

					templateDataspaceInfo.Alias = new ElementDefinitionName(_alias.UniqueName);
				}
			}
			else
			{
				// Any other form, such as a custom formula, is evaluated to a name first.
				definition = _elemDefEvaluator.Evaluate(templateDataspaceInfo.Alias);
				_alias = GetAlias(definition);
			}

			// Case-insensitive check that the found alias really has the evaluated name; on
			// failure the caller gets the original object, not the partly edited clone.
			if (_alias == null || string.Compare(_alias.UniqueName, definition, true) != 0)
				return originalDataspaceFillInfo;

			definition = string.Empty;
			ElementDefinitionName cubeDef = templateDataspaceInfo.Cube as ElementDefinitionName;
			// Same rule as for the alias, with the first cube of the resolved alias as the
			// default.
			if (cubeDef != null && string.IsNullOrEmpty(templateDataspaceInfo.Cube.Definition))
			{
				_cube = GetFirstAvailableCube(_alias);
				if (_cube != null)
				{
					definition = _cube.UniqueName;
					templateDataspaceInfo.Cube = new ElementDefinitionName(_cube.UniqueName);
				}
			}
			else
			{
				definition = _elemDefEvaluator.Evaluate(templateDataspaceInfo.Cube);
				_cube = GetCube(_alias, definition);
			}

			// When this returns early, _cube may hold null while _alias keeps the resolved alias.
			if (_cube == null || string.Compare(_cube.UniqueName, definition, true) != 0)
				return originalDataspaceFillInfo;

			_olapDimHierCache.Cube = _cube;
			//Add new items only if the original dataspace info does not contain dimatasion definition at all
			_addNewItems = !ContainsElementsInDefinition(originalDataspaceFillInfo);
			FillDimensions(_cube, templateDataspaceInfo);

			return templateDataspaceInfo;
		}

		private bool ContainsElementsInDefinition(DataspaceFillInfo dataspaceInfo)
		{
			// Only ImaginaryDimension entries count; a template holding just ordinary dimensions
			// still lets the fill add new items.
			foreach (Dimension dim in dataspaceInfo.Dimensions)
			{
				if (dim is ImaginaryDimension)
					return true;
			}

			return false;
		}

		internal IDatabaseAlias GetFirstAvailableAlias()
		{
			// The entry at index 0 is tried first, then every alias in order, so the first
			// connected OLAP alias wins.
			IOlapDatabaseAlias aliasOlap = EnsureOlapAlias(_olapSubSystem.DatabaseAliases[0]);
			if (aliasOlap != null)
				return aliasOlap;

			foreach (IDatabaseAlias alias in _olapSubSystem.DatabaseAliases)
			{
				aliasOlap = EnsureOlapAlias(alias);
				if (aliasOlap != null)
					return aliasOlap;
			}
			return null;
		}

		IDatabaseAlias GetAlias(string aliasName)
		{
			return EnsureOlapAlias(_olapSubSystem.DatabaseAliases[aliasName]);
		}

		IOlapDatabaseAlias EnsureOlapAlias(IDatabaseAlias alias)
		{
			// Null, non-OLAP and disconnected aliases all yield null.
			IOlapDatabaseAlias aliasOlap = alias as IOlapDatabaseAlias;

			if (aliasOlap == null)
				return null;

			if (!aliasOlap.IsOlap)
				return null;

			if (!aliasOlap.Connected)
				return null;

			return aliasOlap;

		}

		internal ICube GetFirstAvailableCube(IDatabaseAlias alias)
		{
			IOlapDatabaseAlias aliasOlap = EnsureOlapAlias(alias);

			if (aliasOlap == null)
				return null;

			return aliasOlap.Cubes[0];
		}

		private ICube GetCube(IDatabaseAlias alias, string cubeUniqeName)
		{
			IOlapDatabaseAlias aliasOlap = EnsureOlapAlias(alias);
			if (aliasOlap != null)
				return aliasOlap.Cubes[cubeUniqeName];
			return null;
		}

		void FillDimensions(ICube cube, DataspaceFillInfo dataspaceInfo)
		{
			// Every existing dimension starts as a removal candidate and is struck off when the
			// cube yields it; removal runs after both passes so measures are matched too.
			List<Dimension> dimensionsToRemove = new List<Dimension>(dataspaceInfo.Dimensions.Count);
			dimensionsToRemove.AddRange(dataspaceInfo.Dimensions);

			FillDimensionsInternal(cube.Dimensions, dataspaceInfo, dimensionsToRemove);
			FillDimensionsInternal(cube.Measures, dataspaceInfo, dimensionsToRemove);

			foreach (Dimension dim in dimensionsToRemove)
			{
				// Imaginary dimensions are kept even though no cube dimension matches them.
				if (!(dim is ImaginaryDimension))
					dataspaceInfo.RemoveDimension(dim);
			}
		}

		void FillDimensionsInternal(IDimensions dimensions, DataspaceFillInfo dataspaceInfo, List<Dimension> dimensionsToRemove)
		{
			Dimension dimInfo = null;

			foreach (IDimension dim in dimensions)
			{
				// Every cube dimension is cached, including ones the dataspace does not use.
				_olapDimHierCache.AddDimension(dim);

				dimInfo = null;
				if (dataspaceInfo.ContainsDimension(dim.UniqueName))
				{
					dimInfo = dataspaceInfo.GetDimension(dim.UniqueName);
					dimensionsToRemove.Remove(dimInfo);
				}
				else
					if (_addNewItems)
					{
						// Reached only when _addNewItems is true; otherwise a cube dimension
						// absent from the template is left out.
						dimInfo = new Dimension(dim.UniqueName);
						dataspaceInfo.AddDimension(dimInfo);
					}

				if (dimInfo != null)
				{
					dimInfo.Caption = dim.DisplayName;
					FillHierarchies(dim, dimInfo);
				}
			}
		}

		void FillHierarchies(IDimension dimension, Dimension dimensionInfo)
		{
			IHierarchy hier;

			IList<Hierarchy> hierarchiesToRemove = new List<Hierarchy>(0);

			foreach (Hierarchy hierInfo in dimensionInfo.Hierarchies)
			{
				// Hierarchy names are evaluated first, so a formula-defined name resolves to the
				// cube hierarchy it yields.
				hier = dimension.Hierarchies[_elemDefEvaluator.Evaluate(hierInfo.UniqueName)];

				if (hier != null)
				{
					_olapDimHierCache.AddHierarchy(hier);

					hierInfo.Caption = hier.DisplayName;

					FillMembers(hier, hierInfo);
				}
				else
					hierarchiesToRemove.Add(hierInfo);
			}

			// Removal waits until the enumeration of Hierarchies has finished.
			foreach (Hierarchy hierInfo in hierarchiesToRemove)
			{
				dimensionInfo.RemoveHierarchy(hierInfo);
			}

			EnsureAtLeastOneHierarchy(dimension, dimensionInfo);
		}

		private void EnsureAtLeastOneHierarchy(IDimension dimension, Dimension dimensionInfo)
		{
			// Reads as !_addNewItems || (both counts > 0): with adding on, a default hierarchy is
			// added when the dataspace dimension has none or the cube dimension reports none.
			// Example: a freshly added Dimension has no hierarchies, so it gets the cube's default
			// hierarchy and its default member.
			if (!_addNewItems ||
				dimensionInfo.Hierarchies.Count > 0 && dimension.Hierarchies.Count > 0)
				return;

			IHierarchy hier = dimension.Hierarchies[dimension.DefaultHierarchyUniqueName];
			Hierarchy hierInfo = new Hierarchy(new ElementDefinitionName(hier.UniqueName));
			hierInfo.Caption = hier.DisplayName;

			dimensionInfo.AddHierarchy(hierInfo);
			_olapDimHierCache.AddHierarchy(hier);
			EnsureCurrentElement(hier, hierInfo);
		}

		void FillMembers(IHierarchy hierarchy, Hierarchy hierarchyInfo)
		{
			IList<ElementDefinition> toRemove = new List<ElementDefinition>(0);

			ElementDefinitionMember elemDefMember;
			foreach (ElementDefinition e in hierarchyInfo.PreselectedElements)
			{
				elemDefMember = e as ElementDefinitionMember;

				// Only member definitions are checked against the cube; names and formulas are
				// kept unchanged.
				if (elemDefMember == null)
					continue;


				// A member the hierarchy no longer contains is dropped; a valid one gets its
				// caption refreshed.
				if (hierarchy.IsMemberOfHierarchy(elemDefMember.MemberUniqueName))
					elemDefMember.Caption = hierarchy.GetMemberCaption(elemDefMember.MemberUniqueName);
				else
					toRemove.Add(elemDefMember);
			}

			foreach (ElementDefinition n in toRemove)
			{
				hierarchyInfo.RemovePreselectedElement(n);
			}

			EnsureCurrentElement(hierarchy, hierarchyInfo);
		}

		private void EnsureCurrentElement(IHierarchy hierarchy, Hierarchy hierarchyInfo)
		{
			// An existing current element is never replaced, and it is not checked against this
			// hierarchy.
			if (hierarchyInfo.CurrentElement != null)
				return;
			ElementDefinitionMember memberDef = new ElementDefinitionMember(hierarchy.DefaultMemberUniqueName);
			memberDef.Caption = hierarchy.DefaultMemberName;
			hierarchyInfo.CurrentElement = memberDef;
		}

	}
}
