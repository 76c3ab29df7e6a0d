using System;
using System.Collections.Generic;

namespace EltaNor.Common
{
    /// <summary>
    /// Holds either old-to-new maps (update mode) or flat collected lists (save mode), never both.
    /// Which pair is non-null decides how every member behaves.
    /// </summary>
    public class ContextObjectIDManager
    {
        List<ContextObjectID> listIDs;
        Dictionary<ContextObjectID, ContextObjectID> mapIDs;

        List<StringID> listUniqueNames;
        Dictionary<StringID, StringID> mapUniqueNames;

        // In update mode, this constructor will initialize the map
        // In other cases it will initialize the list
        public ContextObjectIDManager(bool updateMode)
        {
            // The mode is fixed here for the instance's lifetime. Calls meant for the other mode
            // hit a null collection and throw NullReferenceException.
            if (updateMode)
            {
                mapIDs = new Dictionary<ContextObjectID, ContextObjectID>();
                mapUniqueNames = new Dictionary<StringID, StringID>();
            }
            else
            {
                listIDs = new List<ContextObjectID>();
                listUniqueNames = new List<StringID>();
            }
        }

        public bool HasIDs
        {
            get
            {
                // Both lists are created together, so checking one for null is enough to know the
                // other exists.
                if (listIDs != null)
                {
                    return (listIDs.Count > 0 || listUniqueNames.Count > 0);
                }
                else if (mapIDs != null)
                {
                    return (mapIDs.Count > 0 || mapUniqueNames.Count > 0);
                }
                else
                {
                    return false;
                }
            }
        }

        // This indexer is used to find updated IDs.
        // If a map of IDs does not exist or
        // the specified key is not stored,
        // this method returns null.
        // Otherwise, it returns an updated ID.
        public ContextObjectID this[ContextObjectID id]
        {
            get
            {
                // The ContainsKey check makes a missing key return null rather than throw
                // KeyNotFoundException.
                if (mapIDs != null && mapIDs.ContainsKey(id))
                {
                    return mapIDs[id];
                }

                return null;
            }
        }

        // This indexer is used to find updated names.
        // If a map of unique names does not exist or
        // the specified key is not stored,
        // this method returns null.
        // Otherwise, it returns an updated name.
        public StringID this[StringID uniqueNameID]
        {
            get
            {
                if (mapUniqueNames != null
                    && mapUniqueNames.ContainsKey(uniqueNameID))
                {
                    return mapUniqueNames[uniqueNameID];
                }

                return null;
            }
        }

        // This method is used to check
        // if an ID exists or not in the map/list.
        public bool Contains(ContextObjectID id)
        {
            // In update mode this tests the old keys only. An ID that appears only as a new value
            // is not found.
            if (mapIDs != null)
            {
                return mapIDs.ContainsKey(id);
            }
            return listIDs.Contains(id);
        }

        // This method is used to check
        // if a unique name exists or not in the map/list.
        public bool Contains(StringID uniqueNameID)
        {
            if (mapUniqueNames != null)
            {
                return mapUniqueNames.ContainsKey(uniqueNameID);
            }
            return listUniqueNames.Contains(uniqueNameID);
        }

        // This method is used to add an ID to the list
        // in the save mode (when the instance is constructed with false
        // as its updateMode)
        public void Add(ContextObjectID id)
        {
            // The Contains check keeps the list free of duplicates. Each check is a linear scan,
            // so n adds cost O(n²).
            if (!listIDs.Contains(id))
            {
                listIDs.Add(id);
            }
        }

        // This method is used to add a unique name to the list
        // in the save mode (when the instance is constructed with false
        // as its updateMode)
        public void Add(StringID uniqueNameID)
        {
            if (!listUniqueNames.Contains(uniqueNameID))
            {
                listUniqueNames.Add(uniqueNameID);
            }
        }

        // This method is used to add an ID key.
        // The specified name will be updated and can be retrieved
        // via the indexer.
        // This method is used in the update mode (when the instance
        // is constructed with true as its updateMode)
        public void Add(StringID strOld, StringID strNew)
        {
            // The first mapping wins. A later Add with the same old name is ignored silently and
            // does not replace the earlier value.
            if (!mapUniqueNames.ContainsKey(strOld))
            {
                mapUniqueNames.Add(strOld, strNew);
            }
        }

        // This method is used to add an ID key.
        // The specified ID will be updated and can be retrieved
        // via the indexer.
        // This method is used in the update mode (when the instance
        // is constructed with true as its updateMode)
        public void Add(ContextObjectID idOld, ContextObjectID idNew)
        {
            // The first mapping wins here too. To change a target, call Remove first and then Add.
            if (!mapIDs.ContainsKey(idOld))
            {
                mapIDs.Add(idOld, idNew);
            }
        }

        // This method is used to remove an ID key.
        public void Remove(ContextObjectID idOld)
        {
            // Removing a key that is not present does nothing.
            if (mapIDs.ContainsKey(idOld))
            {
                mapIDs.Remove(idOld);
            }
        }

        // A helper method.
        // Checks whether the specified ID has an updated one,
        // i.e. whether there is a map value for the specified
        // key.
        // If there is an updated value, the id is updated and the method
        // returns true. Otherwise it returns false.
        public bool Update(ref ContextObjectID id)
        {
            if (!mapIDs.ContainsKey(id))
            {
                return false;
            }

            // There is one lookup only, with no chaining. If A maps to B and B maps to C, A
            // becomes B, not C.
            id = mapIDs[id];
            return true;
        }

        // A helper method.
        // Constructs a ContextObjectID from the specified arguments.
        // If an updated value exists for them, the id is updated and
        // the method returns true. Otherwise it returns false.
        public bool Update(ContextObjectType type, ref Guid id)
        {
            // The type is part of the key. The same Guid under a different ContextObjectType does
            // not match.
            ContextObjectID oldId = new ContextObjectID(type, id);

            if (Update(ref oldId))
            {
                // Only the Guid is copied back to the caller. The caller keeps its own type even
                // if the mapped ID has a different one.
                id = oldId.ID;
                return true;
            }

            return false;
        }

        // A helper method.
        // Checks whether the specified name has an updated one,
        // i.e. whether there is a map value for the specified name.
        // If there is an updated value, the name is updated and the method
        // returns true. Otherwise it returns false
        public bool Update(ref StringID id)
        {
            if (!mapUniqueNames.ContainsKey(id))
            {
                return false;
            }

            id = mapUniqueNames[id];
            return true;
        }

        // A helper method.
        // Constructs a StringID from the specified arguments.
        // If an updated value exists for them, the id is updated and
        // the method returns true. Otherwise it returns false.
        public bool Update(StringIDType type, ref string uniqueName)
        {
            StringID name = new StringID(type, uniqueName);

            if (Update(ref name))
            {
                // Only the name is copied back to the caller. The type of the mapped StringID is
                // dropped.
                uniqueName = name.Name;
                return true;
            }

            return false;
        }

        // These properties are used to get the various possible
        // collections of IDs
        public IEnumerable<ContextObjectID> OldIDs
        {
            get
            {
                // Returns null in save mode, not an empty sequence, so callers must check for null
                // before enumerating.
                return mapIDs != null ? mapIDs.Keys : null;
            }
        }

        public IEnumerable<ContextObjectID> UpdatedIDs
        {
            get
            {
                return mapIDs != null ? mapIDs.Values : null;
            }
        }

        public IEnumerable<StringID> OldUniqueNames
        {
            get
            {
                return mapUniqueNames != null ? mapUniqueNames.Keys : null;
            }
        }

        public IEnumerable<StringID> UpdatedUniqueNames
        {
            get
            {
                return mapUniqueNames != null ? mapUniqueNames.Values : null;
            }
        }

        public IEnumerable<ContextObjectID> CollectedIDs
        {
            get
            {
                // Returns null in update mode. The list itself is returned, so callers can change
                // it.
                return listIDs;
            }
        }

        public IEnumerable<StringID> CollectedUniqueNames
        {
            get
            {
                return listUniqueNames;
            }
        }
    }
}
