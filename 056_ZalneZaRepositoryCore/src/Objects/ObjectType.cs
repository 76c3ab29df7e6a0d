using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Core.Objects
{
    /// <summary>
    /// One object type of the repository: its descriptor, the procedure short name it is stored under and the
    /// properties of its rows. A stored row holds the object's own columns by their data index: the id, the
    /// non-lazy properties, the system columns (<see cref="RepositoryDefinition.SystemColumns"/>), then the lazy
    /// properties; a row to write holds them by their ordinal index, without the system columns.
    /// </summary>
    internal sealed class ObjectType
    {
        private readonly Dictionary<string, ObjectProperty> _properties = new Dictionary<string, ObjectProperty>(StringComparer.OrdinalIgnoreCase);
        private readonly List<PropertyDescriptor> _ordinalProperties;

        public ObjectType(ObjectDescriptor descriptor, string shortName)
        {
            Descriptor = descriptor;
            ShortName = shortName;

            var nonLazy = descriptor.Properties.Where(p => p.Index == p.OrdinalIndex).ToList();
            FirstSystemIndex = nonLazy.Max(p => p.Index) + 1;
            foreach (var property in descriptor.Properties)
            {
                var type = property.Index == property.OrdinalIndex ? ObjectPropertyType.NonLazy : ObjectPropertyType.Lazy;
                var objectProperty = new ObjectProperty(property.Name, property.Index, type, GetConvertType(property.Name));
                if (property.MaximumLength > 0)
                    objectProperty.AddLengthConstraint(property.MaximumLength, property.IsNullable);
                _properties[property.Name] = objectProperty;
            }
            for (int i = 0; i < RepositoryDefinition.NumberOfSystemColumns; i++)
            {
                var name = RepositoryDefinition.SystemColumns[i];
                if (!_properties.ContainsKey(name))
                    _properties[name] = new ObjectProperty(name, FirstSystemIndex + i, ObjectPropertyType.System, GetConvertType(name));
            }
            _ordinalProperties = descriptor.Properties.OrderBy(p => p.OrdinalIndex).ToList();
        }

        public ObjectDescriptor Descriptor { get; private set; }

        /// <summary>
        /// The name the type's stored procedures carry between their code and the database version.
        /// </summary>
        public string ShortName { get; private set; }

        /// <summary>
        /// The data index of the first system column.
        /// </summary>
        public int FirstSystemIndex { get; private set; }

        /// <summary>
        /// The property of that name, or null.
        /// </summary>
        public ObjectProperty this[string name]
        {
            get
            {
                ObjectProperty property;
                return _properties.TryGetValue(name, out property) ? property : null;
            }
        }

        /// <summary>
        /// Every property of the type's stored rows, by data index.
        /// </summary>
        public IEnumerable<ObjectProperty> AllProperties
        {
            get { return _properties.Values.OrderBy(p => p.Index); }
        }

        public ObjectProperty NameProperty { get { return this["Name"]; } }

        public ObjectProperty DescriptionProperty { get { return this["Description"]; } }

        public ObjectProperty LocalizableNameProperty
        {
            get { return _properties.Values.FirstOrDefault(p => p.IsLocalizable && (p.Name.StartsWith("IDName") || p.Name.Contains("NameSharedString") || p.Name.Contains("CaptionProjectSharedString"))); }
        }

        public ObjectProperty LocalizableDescriptionProperty
        {
            get { return _properties.Values.FirstOrDefault(p => p.IsLocalizable && (p.Name.StartsWith("IDDesc") || p.Name.Contains("DescSharedString"))); }
        }

        public ObjectProperty StampTimeProperty { get { return this["StampTime"]; } }

        public ObjectProperty StampStatusProperty { get { return this["StampStatus"]; } }

        public ObjectProperty IsStaticProperty { get { return this["IsStatic"]; } }

        /// <summary>
        /// An empty row to write an object of the type: one slot a property, by ordinal index.
        /// </summary>
        public static ArrayList GetInitialRecord(ObjectDescriptor descriptor)
        {
            return ArrayList.Repeat(null, descriptor.Properties.Max(p => p.OrdinalIndex) + 1);
        }

        /// <summary>
        /// Converts a row a procedure returned, column by column, each value to its property's type.
        /// </summary>
        public ArrayList Convert(DataRow row)
        {
            var result = new ArrayList(row.Table.Columns.Count);
            foreach (DataColumn column in row.Table.Columns)
            {
                var property = this[column.ColumnName];
                var value = row[column];
                result.Add(property != null ? property.Convert(value) : (value is DBNull ? null : value));
            }
            return result;
        }

        /// <summary>
        /// Converts a row of the type's status procedure (its history stamps).
        /// </summary>
        public ArrayList ConvertHistoryStamp(DataRow row)
        {
            return Convert(row);
        }

        public object GetPropertyValue(string name, ArrayList row)
        {
            var property = this[name];
            if (property == null)
                throw new ArgumentOutOfRangeException("name", name, Descriptor.MetadataType);
            return row[property.Index];
        }

        public T GetPropertyValue<T>(string name, ArrayList row)
        {
            return (T)GetPropertyValue(name, row);
        }

        /// <summary>
        /// The row without its system columns, as it is written back.
        /// </summary>
        public ArrayList RemoveSystemValues(ArrayList row)
        {
            var result = new ArrayList(row);
            if (result.Count >= FirstSystemIndex + RepositoryDefinition.NumberOfSystemColumns)
                result.RemoveRange(FirstSystemIndex, RepositoryDefinition.NumberOfSystemColumns);
            return result;
        }

        /// <summary>
        /// The row without its lazy properties.
        /// </summary>
        public ArrayList RemoveLazyProperties(ArrayList row)
        {
            var end = FirstSystemIndex + RepositoryDefinition.NumberOfSystemColumns;
            var result = new ArrayList(row);
            if (result.Count > end)
                result.RemoveRange(end, result.Count - end);
            return result;
        }

        /// <summary>
        /// The stamp time of a stored row, or DateTime.MinValue when the row holds none.
        /// </summary>
        public DateTime GetCurrentStampTime(ArrayList row)
        {
            var index = StampTimeProperty.Index;
            return row != null && row.Count > index && row[index] is DateTime ? (DateTime)row[index] : DateTime.MinValue;
        }

        /// <summary>
        /// A one-row table of the values of a row to write, a column a property, named and typed after it.
        /// </summary>
        public DataTable CreateTable(ArrayList properties)
        {
            // A property without a value gets no column (a DataTable column cannot be typed DBNull): it is not sent.
            var table = new DataTable(Descriptor.MetadataType);
            var count = Math.Min(properties.Count, _ordinalProperties.Count);
            var values = new List<object>();
            for (int i = 0; i < count; i++)
            {
                var value = properties[_ordinalProperties[i].OrdinalIndex];
                if (value == null || value is DBNull)
                    continue;
                table.Columns.Add(_ordinalProperties[i].Name, value.GetType());
                values.Add(value);
            }
            table.Rows.Add(values.ToArray());
            return table;
        }

        private static ObjectPropertyConvertType GetConvertType(string name)
        {
            if (string.Equals(name, "Id", StringComparison.OrdinalIgnoreCase) || string.Equals(name, "UcParentId", StringComparison.OrdinalIgnoreCase)
                || (name.StartsWith("ID", StringComparison.Ordinal) && name.Length > 2 && char.IsUpper(name[2])))
                return ObjectPropertyConvertType.ObjectId;
            switch (name)
            {
                case "StampTime": return ObjectPropertyConvertType.DateTime;
                case "StampStatus":
                case "StampVersion": return ObjectPropertyConvertType.Int;
                case "IsStatic":
                case "IsInitial": return ObjectPropertyConvertType.Bool;
                default: return ObjectPropertyConvertType.String;
            }
        }
    }
}
