/*
 * Resolves repository object types by database type id, descriptor or metadata type name from a
 * dictionary built on first use, and composes stored procedure names from a code, the type's short
 * name and the database version. Per-type work such as removing lazy properties or system values,
 * reading stamp times and building tables is handed to the resolved ObjectType. The class also
 * checks the first row of a DataTable for overlong texts and malformed XML, and turns rows
 * returned by write and refresh procedures into ArrayLists. _ssoTypes is filled in the same step
 * as _types, so it is valid only once Types has been read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts;

namespace ZalneZa.Repository.Core.Objects
{
    internal sealed partial class ObjectTypes : IObjectTypeAccessor
    {
        #region Private fields

        /// <summary>
        /// These two counts only size the initial capacity of the ArrayLists built from procedure
        /// rows.
        /// </summary>
        private const int NumberOfColumnsInWriteSpCallResult = 3;
        private const int NumberOfColumnsInRefreshSpCallResult = 4;
        /// <summary>
        /// This stays null until Types is first read, and is then kept for the instance's lifetime
        /// with no reload.
        /// </summary>
        private Dictionary<ObjectId, ObjectType> _types;
        /// <summary>
        /// This is read directly by IsSsoObject, which touches Types first so that this set exists.
        /// </summary>
        private HashSet<ObjectId> _ssoTypes;

        private readonly RepositoryBase _repository;

        #endregion

        public ObjectTypes(RepositoryBase repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// The types, built on first use from the object descriptors and the short names the repository's
        /// sObjType table gives their procedures; the sso types are those of the sign-on store.
        /// </summary>
        private Dictionary<ObjectId, ObjectType> Types
        {
            get
            {
                if (_types == null)
                {
                    var shortNames = new Dictionary<ObjectId, string>();
                    // If a type id appears in more than one row, the later row's short name wins.
                    using (var table = _repository.Connector.RunSql("select IDObjType, ShortName from sObjType"))
                    {
                        foreach (DataRow row in table.Rows)
                            shortNames[DataConversion.ToObjectId(row[0])] = DataConversion.ToString(row[1]);
                    }

                    // Descriptors that specialise one stored type (AleaRole, ProjectRole, ... of ProjectOrModelRole)
                    // share its database id; the type is the one named as it is stored.
                    var types = new Dictionary<ObjectId, ObjectType>();
                    foreach (var descriptor in ObjectDescriptors.GetAll())
                    {
                        // A descriptor whose ClassType equals its MetadataType always takes the
                        // id, replacing any earlier entry. A specialisation takes the id only when
                        // it comes first, and it is replaced if the stored type follows it.
                        if (types.ContainsKey(descriptor.DatabaseId) && descriptor.ClassType != descriptor.MetadataType)
                            continue;
                        string shortName;
                        // With no sObjType row the short name stays null. Nothing fails here;
                        // GetShortName throws only when a procedure name is requested.
                        shortNames.TryGetValue(descriptor.DatabaseId, out shortName);
                        types[descriptor.DatabaseId] = new ObjectType(descriptor, shortName);
                    }
                    // The prefix test is ordinal and case-sensitive, so a metadata type starting
                    // "sso" is not counted.
                    _ssoTypes = new HashSet<ObjectId>(types.Values.Where(t => t.Descriptor.MetadataType.StartsWith("Sso", StringComparison.Ordinal)).Select(t => t.Descriptor.DatabaseId));
                    // This is assigned last, so an exception earlier in the load leaves _types
                    // null and the next access retries.
                    _types = types;
                }
                return _types;
            }
        }

        public ObjectType this[ObjectDescriptor objectType]
        {
            get { return this[objectType.DatabaseId]; }
        }

        public ObjectType this[ObjectId typeId]
        {
            get
            {
                ObjectType type;
                if (!Types.TryGetValue(typeId, out type))
                    throw new RepositoryException(GetType(), Strings_Exceptions.Exp_Library_InvalidObjectType, typeId);
                return type;
            }
        }

        public ObjectType this[string metadataType]
        {
            get
            {
                // This is a linear scan over all types. If two share a metadata name, the first in
                // dictionary order is returned.
                var type = Types.Values.FirstOrDefault(t => t.Descriptor.MetadataType == metadataType);
                if (type == null)
                    throw new RepositoryException(GetType(), Strings_Exceptions.Exp_Library_InvalidObjectType, metadataType);
                return type;
            }
        }

        public bool Contains(ObjectId typeId)
        {
            return Types.ContainsKey(typeId);
        }

        public bool IsSsoObject(ObjectDescriptor objectType)
        {
            // Reading Types forces the lazy load, which populates _ssoTypes before it is queried.
            return Types != null && _ssoTypes.Contains(objectType.DatabaseId);
        }

        /// <summary>
        /// The name of a select procedure of a type: its code, the type's short name and the database version.
        /// </summary>
        public string GenerateSpName(SelectSpCode code, ObjectDescriptor objectType, string dbVersion = null)
        {
            // The parts are joined with no separator. Only a null dbVersion falls back to the
            // repository's version; an empty string is used as given.
            return code.SpCode() + GetShortName(objectType) + (dbVersion ?? _repository.DbVersion);
        }

        public string GenerateSpName(ActionSpCode code, ObjectDescriptor objectType, string dbVersion = null)
        {
            return code.SpCode() + GetShortName(objectType) + (dbVersion ?? _repository.DbVersion);
        }

        private string GetShortName(ObjectDescriptor objectType)
        {
            // An unknown type id throws in the indexer before the short name is examined.
            var shortName = this[objectType].ShortName;
            if (string.IsNullOrEmpty(shortName))
                throw new RepositoryException(GetType(), Strings_Exceptions.Exp_Library_InvalidObjectType, objectType.MetadataType);
            return shortName;
        }

        public ArrayList RemoveLazyProperties(ObjectDescriptor objectType, ArrayList data)
        {
            return this[objectType].RemoveLazyProperties(data);
        }

        public ArrayList RemoveSystemValues(ObjectDescriptor objectType, ArrayList values)
        {
            return this[objectType].RemoveSystemValues(values);
        }

        public DateTime GetCurrentStampTime(ObjectDescriptor objectType, ArrayList data)
        {
            return this[objectType].GetCurrentStampTime(data);
        }

        public DataTable CreateTable(ObjectDescriptor objectType, ArrayList properties)
        {
            return this[objectType].CreateTable(properties);
        }

        /// <summary>
        /// Refuses a text longer than its property allows.
        /// </summary>
        public void CheckTextProperties(ObjectId objectId, ObjectDescriptor objectType, DataTable data)
        {
            var type = this[objectType];
            // Only row 0 is checked. Columns with no matching property are skipped.
            foreach (DataColumn column in data.Columns)
            {
                var property = type[column.ColumnName];
                var text = data.Rows[0][column] as string;
                // The limit applies only when the Length flag is set. With Length 50, a
                // 50-character text passes and a 51-character text throws.
                if (text != null && property != null && (property.ConstraintType & ObjectPropertyConstraintType.Length) != 0 && text.Length > property.Length)
                    throw new PropertyLengthIsTooLongException(GetType(), column.ColumnName, property.Length);
            }
        }

        /// <summary>
        /// Refuses a text of an XML property that is no XML.
        /// </summary>
        public void CheckPropertiesXml(ObjectDescriptor objectType, DataTable data)
        {
            foreach (DataColumn column in data.Columns)
            {
                var text = data.Rows[0][column] as string;
                // DBNull and non-string values give null through the as-cast and are skipped. The
                // prefix test ignores case, so "XmlData" is checked.
                if (string.IsNullOrEmpty(text) || !column.ColumnName.StartsWith("XML", StringComparison.OrdinalIgnoreCase))
                    continue;
                try
                {
                    new XmlDocument().LoadXml(text);
                }
                catch (XmlException)
                {
                    // The exception raised here carries the column name and metadata type, but not
                    // the parser's message.
                    throw new XmlPropertyWrongSchemaException(GetType(), column.ColumnName, objectType.MetadataType);
                }
            }
        }

        /// <summary>
        /// A row of a write procedure: the object id, its new stamp time and its type id.
        /// </summary>
        public ArrayList ConvertWriteSpCallResult(DataRow row)
        {
            var result = new ArrayList(NumberOfColumnsInWriteSpCallResult);
            result.Add(DataConversion.ToObjectId(row[0]));
            result.Add(Convert.ToDateTime(row[1]));
            // The third column holds the database type id, which is turned into the descriptor's
            // Id as a string. An unknown id throws through the indexer.
            result.Add(this[DataConversion.ToObjectId(row[2])].Descriptor.Id.ToString());
            return result;
        }

        /// <summary>
        /// A row of a refresh procedure: the object id, its stamp time, its stamp status and its type id.
        /// </summary>
        public ArrayList ConvertRefreshSpCallResult(ObjectId typeId, DataRow row)
        {
            var result = new ArrayList(NumberOfColumnsInRefreshSpCallResult);
            result.Add(DataConversion.ToObjectId(row[0]));
            result.Add(Convert.ToDateTime(row[1]));
            // The third column is the stamp status. The type is taken from the typeId argument,
            // not from the row.
            result.Add(Convert.ToInt32(row[2]));
            result.Add(this[typeId].Descriptor.Id.ToString());
            return result;
        }

    }
}
