/*
 * Maps an attribute unique name to a display caption for one list, choosing the lookup by the
 * list's type flags. OLAP lists first ask the shared MemberPropertiesTranslator for an intrinsic
 * caption. If that finds nothing, they fall back to a lazily built map of user-defined member
 * properties taken from the list's calculated hierarchy. BIS lists read the display name of the
 * matching export-service column, while relational, string and data-link lists always give null.
 */
using System;
using System.Collections.Generic;
using Torvodex.Olap.ObjectModel;
using EltaNor.DatabaseObjectModel.Olap;

namespace EltaNor.OlapObjectModel
{
    public class ListAttributesTranslator
    {
        private readonly IList _list;
        private readonly MemberPropertiesTranslator _olapIntrinsicAttributesTranslator;
        /// <summary>
        /// Built on the first OLAP lookup that the intrinsic translator cannot answer; it stays
        /// null while the calculated hierarchy is null, so the build is tried again on each such
        /// lookup.
        /// </summary>
        private Dictionary<string, string> _olapUserDefinedAttributesMap;

        public ListAttributesTranslator(IList list)
        {
            if (list == null)
                throw new ArgumentNullException("list");

            _list = list;
            _olapIntrinsicAttributesTranslator = MemberPropertiesTranslator.Instance;
        }

        public string this[string uniqueName]
        {
            get
            {
                // The OLAP bit is tested first, so a type that carries both the OLAP bit and other
                // bits takes this branch.
                if ((_list.Type & ListType.Olap) == ListType.Olap)
                {
                    string intrinsicAttribute;
                    if (_olapIntrinsicAttributesTranslator.GetCaption(uniqueName, out intrinsicAttribute))
                        return intrinsicAttribute;

                    InitializeOlapUserDefinedAttributesMap();

                    if (_olapUserDefinedAttributesMap == null)
                        return null;

                    if (_olapUserDefinedAttributesMap.ContainsKey(uniqueName))
                        return _olapUserDefinedAttributesMap[uniqueName];
                }
                else if ((_list.Type & ListType.Relational) != ListType.Relational &&
                         (_list.Type & ListType.String) != ListType.String &&
                         (_list.Type & ListType.DataLink) != ListType.DataLink)
                {
                    // Any type that is not OLAP, relational, string or data-link must carry the
                    // BIS bit, otherwise the indexer throws NotImplementedException.
                    if ((_list.Type & ListType.BIS) == ListType.BIS)
                    {
                        var bisList = _list as IBISList;
                        if (bisList == null)
                            throw new InvalidOperationException();

                        if (bisList.ExportService != null && bisList.ExportService.Columns != null)
                        {
                            var column = bisList.ExportService.Columns[uniqueName];
                            if (column != null)
                                return column.DisplayName;
                        }
                    }
                    else
                        throw new NotImplementedException();
                }

                return null;
            }
        }

        private void InitializeOlapUserDefinedAttributesMap()
        {
            if (_olapUserDefinedAttributesMap != null)
                return;

            var olapList = _list as IOlapList;
            if (olapList == null)
                throw new InvalidOperationException();

            var hier = olapList.GetCalcedHierarchy();
            if (hier == null)
                return;

            // When two levels define a property with the same unique name, the first one met keeps
            // its display name; the ContainsKey check stops Dictionary.Add from throwing on the
            // duplicate.
            _olapUserDefinedAttributesMap = new Dictionary<string, string>();
            foreach (var level in hier.Levels)
            {
                if (level == null)
                    continue;

                foreach (var memberProperty in level.MemberProperties)
                {
                    if (memberProperty == null)
                        continue;

                    //Add property to map
                    if (memberProperty.PropertyType == MemberPropertyType.UserDefined && !_olapUserDefinedAttributesMap.ContainsKey(memberProperty.UniqueName))
                        _olapUserDefinedAttributesMap.Add(memberProperty.UniqueName, memberProperty.DisplayName);
                }
            }
        }
    }
}
