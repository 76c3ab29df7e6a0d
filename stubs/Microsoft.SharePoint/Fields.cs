// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll): fields, field types and
// content types, kept in memory. Internal names are made from display names as SharePoint makes them
// (each character that is not a letter or digit becomes _xHHHH_, cut at 32 characters).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.SharePoint.WebControls;

namespace Microsoft.SharePoint
{
    /// <summary>
    /// Fields, content types and their collections are plain in-memory lists with no persistence.
    /// SPFieldCollection.Add names a field from its title when it has no internal name, adding a
    /// counter (0, 1, ...) on a clash. CreateNewField picks the subclass from the type name and
    /// falls back to text. ToStoredValue turns text into bool, int or double according to the field
    /// type. A list content type copies the site content type's fields onto the list with AddCopy
    /// and references those copies.
    /// </summary>
    public enum SPFieldType
    {
        Invalid = 0,
        Integer = 1,
        Text = 2,
        Note = 3,
        DateTime = 4,
        Counter = 5,
        Choice = 6,
        Lookup = 7,
        Boolean = 8,
        Number = 9,
        Currency = 10,
        URL = 11,
        Computed = 12,
        Guid = 14,
        MultiChoice = 15,
        Calculated = 17,
        File = 18,
        User = 20,
        ContentTypeId = 25
    }

    public enum SPChoiceFormatType
    {
        Dropdown,
        RadioButtons
    }

    public class SPField
    {
        public SPField(SPFieldCollection fields, string fieldName) : this(fields, SPFieldType.Text.ToString(), fieldName)
        {
        }

        public SPField(SPFieldCollection fields, string typeName, string displayName)
        {
            ParentCollection = fields;
            TypeAsString = typeName;
            SPFieldType type;
            Type = Enum.TryParse(typeName, out type) ? type : SPFieldType.Text;
            Title = displayName;
            Id = Guid.NewGuid();
        }

        internal SPFieldCollection ParentCollection { get; set; }
        public Guid Id { get; internal set; }
        public string Title { get; set; }
        public string InternalName { get; internal set; }
        public string StaticName => InternalName;
        public SPFieldType Type { get; set; }
        public string TypeAsString { get; private set; }
        public string Description { get; set; }
        public string DefaultValue { get; set; }
        public string Group { get; set; }
        public bool Hidden { get; set; }
        public bool Required { get; set; }
        public bool ReadOnlyField { get; set; }
        public SPUserResource TitleResource { get; } = new SPUserResource();
        public SPUserResource DescriptionResource { get; } = new SPUserResource();

        /// <summary>
        /// This stub always gives null, whereas SharePoint returns a rendering control suited to
        /// the field type.
        /// </summary>
        public virtual BaseFieldControl FieldRenderingControl => null;

        /// <summary>The value as the item keeps it: yes/no fields hold bool, number fields int or double.</summary>
        internal object ToStoredValue(object value)
        {
            string text = value as string;
            if (text == null)
            {
                return value;
            }
            switch (Type)
            {
                case SPFieldType.Boolean:
                    return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase) || text.Equals("yes", StringComparison.OrdinalIgnoreCase);
                case SPFieldType.Integer:
                case SPFieldType.Counter:
                    return text.Length == 0 ? null : (object)int.Parse(text, CultureInfo.InvariantCulture);
                case SPFieldType.Number:
                case SPFieldType.Currency:
                    return text.Length == 0 ? null : (object)double.Parse(text, CultureInfo.InvariantCulture);
                default:
                    return value;
            }
        }

        /// <summary>
        /// The body is empty here: property changes take effect at once in memory, whereas
        /// SharePoint saves a field's changes only when Update is called.
        /// </summary>
        public virtual void Update()
        {
        }

        public void Delete()
        {
            ParentCollection.Delete(InternalName);
        }
    }

    public class SPFieldText : SPField
    {
        public SPFieldText(SPFieldCollection fields, string fieldName) : base(fields, "Text", fieldName)
        {
        }

        public SPFieldText(SPFieldCollection fields, string typeName, string displayName) : base(fields, typeName, displayName)
        {
        }
    }

    public class SPFieldMultiLineText : SPField
    {
        public SPFieldMultiLineText(SPFieldCollection fields, string fieldName) : base(fields, "Note", fieldName)
        {
        }

        public SPFieldMultiLineText(SPFieldCollection fields, string typeName, string displayName) : base(fields, typeName, displayName)
        {
            Type = SPFieldType.Note;
        }

        public int NumberOfLines { get; set; }
    }

    public class SPFieldChoice : SPField
    {
        public SPFieldChoice(SPFieldCollection fields, string fieldName) : base(fields, "Choice", fieldName)
        {
        }

        public SPFieldChoice(SPFieldCollection fields, string typeName, string displayName) : base(fields, typeName, displayName)
        {
        }

        public StringCollection Choices { get; } = new StringCollection();
        public SPChoiceFormatType EditFormat { get; set; }
    }

    public partial class SPFieldLookup : SPField
    {
        public SPFieldLookup(SPFieldCollection fields, string fieldName) : base(fields, "Lookup", fieldName)
        {
        }

        public SPFieldLookup(SPFieldCollection fields, string typeName, string displayName) : base(fields, typeName, displayName)
        {
        }

        public string LookupList { get; set; }
        public string LookupField { get; set; } = "Title";
    }

    /// <summary>A lookup value in its stored form "id;#text".</summary>
    public class SPFieldLookupValue
    {
        public SPFieldLookupValue()
        {
        }

        public SPFieldLookupValue(int lookupId, string lookupValue)
        {
            LookupId = lookupId;
            LookupValue = lookupValue;
        }

        public SPFieldLookupValue(string fieldValue)
        {
            if (string.IsNullOrEmpty(fieldValue))
            {
                return;
            }
            int separator = fieldValue.IndexOf(";#", StringComparison.Ordinal);
            if (separator < 0)
            {
                throw new ArgumentException("Invalid lookup value: " + fieldValue);
            }
            LookupId = int.Parse(fieldValue.Substring(0, separator), CultureInfo.InvariantCulture);
            LookupValue = fieldValue.Substring(separator + 2);
        }

        public int LookupId { get; set; }
        public string LookupValue { get; set; }

        public override string ToString()
        {
            return LookupId.ToString(CultureInfo.InvariantCulture) + ";#" + LookupValue;
        }
    }

    /// <summary>Text of a field title or description for each UI culture.</summary>
    public class SPUserResource
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public string Value => GetValueForUICulture(CultureInfo.CurrentUICulture);

        public void SetValueForUICulture(CultureInfo cultureInfo, string value)
        {
            values[cultureInfo.Name] = value;
        }

        public string GetValueForUICulture(CultureInfo cultureInfo)
        {
            return values.TryGetValue(cultureInfo.Name, out string value) ? value : null;
        }

        public void Update()
        {
        }
    }

    public class SPFieldCollection : IEnumerable
    {
        private readonly List<SPField> fields = new List<SPField>();

        internal SPFieldCollection()
        {
        }

        public int Count => fields.Count;
        public SPField this[int index] => fields[index];
        public SPField this[Guid id] => fields.FirstOrDefault(f => f.Id == id) ?? throw new ArgumentException(id.ToString());
        public SPField this[string displayName] => fields.FirstOrDefault(f => f.Title == displayName) ?? throw new ArgumentException("Value does not fall within the expected range.");

        /// <summary>By display name, then by internal name.</summary>
        public SPField GetField(string strName)
        {
            return TryGet(strName) ?? throw new ArgumentException("Value does not fall within the expected range.");
        }

        public SPField GetFieldByInternalName(string strName)
        {
            return fields.FirstOrDefault(f => f.InternalName == strName) ?? throw new ArgumentException(strName);
        }

        public SPField TryGetFieldByStaticName(string staticName)
        {
            return fields.FirstOrDefault(f => f.StaticName == staticName);
        }

        public bool ContainsField(string fieldName)
        {
            return TryGet(fieldName) != null;
        }

        private SPField TryGet(string name)
        {
            return fields.FirstOrDefault(f => f.Title == name) ?? fields.FirstOrDefault(f => f.InternalName == name);
        }

        public SPField CreateNewField(string typeName, string displayName)
        {
            switch (typeName)
            {
                case "Note":
                    return new SPFieldMultiLineText(this, typeName, displayName);
                case "Choice":
                    return new SPFieldChoice(this, typeName, displayName);
                case "Lookup":
                    return new SPFieldLookup(this, typeName, displayName);
                default:
                    return new SPFieldText(this, typeName, displayName);
            }
        }

        public string Add(SPField field)
        {
            if (field.InternalName == null)
            {
                field.InternalName = MakeInternalName(field.Title);
            }
            field.ParentCollection = this;
            fields.Add(field);
            return field.InternalName;
        }

        public string Add(string strDisplayName, SPFieldType type, bool bRequired)
        {
            SPField field = CreateNewField(type.ToString(), strDisplayName);
            field.Type = type;
            field.Required = bRequired;
            return Add(field);
        }

        public string AddLookup(string displayName, Guid lookupListId, bool bRequired)
        {
            var field = new SPFieldLookup(this, "Lookup", displayName) { LookupList = lookupListId.ToString("B"), Required = bRequired };
            return Add(field);
        }

        /// <summary>Adds a field that belongs to another collection (a site column or a content type's field), keeping its names.</summary>
        internal SPField AddCopy(SPField source)
        {
            SPField existing = fields.FirstOrDefault(f => f.InternalName == source.InternalName);
            if (existing != null)
            {
                return existing;
            }
            SPField copy = CreateNewField(source.TypeAsString, source.Title);
            copy.Type = source.Type;
            copy.Id = source.Id;
            copy.InternalName = source.InternalName;
            copy.Hidden = source.Hidden;
            copy.Required = source.Required;
            copy.DefaultValue = source.DefaultValue;
            copy.Description = source.Description;
            copy.Group = source.Group;
            if (source is SPFieldChoice)
            {
                foreach (string choice in ((SPFieldChoice)source).Choices)
                {
                    ((SPFieldChoice)copy).Choices.Add(choice);
                }
            }
            Add(copy);
            return copy;
        }

        internal void AddReference(SPField field)
        {
            fields.Add(field);
        }

        /// <summary>Adds a field from its CAML schema: Name, DisplayName, Type, ID, Hidden, Required, Group and CHOICES.</summary>
        public string AddFieldAsXml(string schemaXml)
        {
            var schema = System.Xml.Linq.XElement.Parse(schemaXml);
            string displayName = (string)schema.Attribute("DisplayName") ?? (string)schema.Attribute("Name");
            SPField field = CreateNewField((string)schema.Attribute("Type") ?? "Text", displayName);
            field.InternalName = (string)schema.Attribute("Name");
            field.Id = schema.Attribute("ID") == null ? Guid.NewGuid() : new Guid((string)schema.Attribute("ID"));
            field.Hidden = string.Equals((string)schema.Attribute("Hidden"), "TRUE", StringComparison.OrdinalIgnoreCase);
            field.Required = string.Equals((string)schema.Attribute("Required"), "TRUE", StringComparison.OrdinalIgnoreCase);
            field.Group = (string)schema.Attribute("Group");
            field.DefaultValue = (string)schema.Elements().FirstOrDefault(e => e.Name.LocalName == "Default");
            foreach (var choice in schema.Descendants().Where(e => e.Name.LocalName == "CHOICE"))
            {
                ((SPFieldChoice)field).Choices.Add(choice.Value);
            }
            return Add(field);
        }

        internal void AddBuiltIn(string internalName, SPFieldType type)
        {
            SPField field = CreateNewField(type.ToString(), internalName);
            field.Type = type;
            field.InternalName = internalName;
            field.Hidden = internalName != "Title" && internalName != "URL" && internalName != "Comments";
            field.ReadOnlyField = field.Hidden;
            Add(field);
        }

        public void Delete(string strName)
        {
            fields.Remove(GetField(strName));
        }

        private string MakeInternalName(string displayName)
        {
            var name = new StringBuilder();
            foreach (char c in displayName)
            {
                if (char.IsLetterOrDigit(c) && c < 128 || c == '_')
                {
                    name.Append(c);
                }
                else
                {
                    name.Append("_x").Append(((int)c).ToString("x4")).Append('_');
                }
            }
            string internalName = name.Length > 32 ? name.ToString(0, 32) : name.ToString();
            string unique = internalName;
            for (int n = 0; fields.Any(f => f.InternalName == unique); n++)
            {
                unique = internalName + n;
            }
            return unique;
        }

        public IEnumerator GetEnumerator()
        {
            return fields.ToList().GetEnumerator();
        }
    }

    public class SPContentTypeId
    {
        private readonly string id;

        public SPContentTypeId(string id)
        {
            this.id = id;
        }

        public override bool Equals(object obj)
        {
            return obj is SPContentTypeId && string.Equals(id, ((SPContentTypeId)obj).id, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>True for the id itself and for every id derived from it.</summary>
        public bool IsChildOf(SPContentTypeId id)
        {
            return this.id.StartsWith(id.id, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return id.ToUpperInvariant().GetHashCode();
        }

        public override string ToString()
        {
            return id;
        }
    }

    public class SPContentType
    {
        /// <summary>
        /// The new content type starts with an empty field collection here, whereas SharePoint
        /// gives it the fields of the parent its id derives from.
        /// </summary>
        public SPContentType(SPContentTypeId contentTypeId, SPContentTypeCollection contentTypes, string name)
        {
            Id = contentTypeId;
            Name = name;
            Fields = new SPFieldCollection();
        }

        public SPContentTypeId Id { get; internal set; }
        public string Name { get; set; }
        public string Group { get; set; }
        public SPFieldCollection Fields { get; private set; }
        public SPFieldLinkCollection FieldLinks => new SPFieldLinkCollection(this);

        /// <summary>
        /// Empty in this stub, so changes are live at once, whereas SharePoint saves a content
        /// type's changes only on Update.
        /// </summary>
        public void Update()
        {
        }
    }

    public class SPFieldLink
    {
        public SPFieldLink(SPField field)
        {
            Field = field;
        }

        internal SPField Field { get; private set; }
    }

    public class SPFieldLinkCollection
    {
        private readonly SPContentType contentType;

        internal SPFieldLinkCollection(SPContentType contentType)
        {
            this.contentType = contentType;
        }

        public void Add(SPFieldLink fieldLink)
        {
            contentType.Fields.AddReference(fieldLink.Field);
        }
    }

    public class SPContentTypeCollection : IEnumerable
    {
        private readonly List<SPContentType> contentTypes = new List<SPContentType>();
        private readonly SPList list;

        internal SPContentTypeCollection(SPWeb web)
        {
            Web = web;
        }

        internal SPContentTypeCollection(SPList list)
        {
            this.list = list;
            Web = list.ParentWeb;
        }

        internal SPWeb Web { get; private set; }
        public int Count => contentTypes.Count;
        public SPContentType this[int index] => contentTypes[index];
        /// <summary>
        /// On a web, this stub falls back to the parent web's content types. SharePoint's
        /// SPWeb.ContentTypes holds only the web's own content types and gives null for inherited
        /// ones, which it lists under AvailableContentTypes instead.
        /// </summary>
        public SPContentType this[SPContentTypeId id] => contentTypes.FirstOrDefault(c => c.Id.Equals(id)) ?? (list == null && Web.ParentWeb != null ? Web.ParentWeb.ContentTypes[id] : null);
        public SPContentType this[string name] => contentTypes.FirstOrDefault(c => c.Name == name) ?? (list == null && Web.ParentWeb != null ? Web.ParentWeb.ContentTypes[name] : null);

        /// <summary>On a list, adds a child of the given content type and puts its fields on the list.</summary>
        public SPContentType Add(SPContentType contentType)
        {
            if (list == null)
            {
                contentTypes.Add(contentType);
                return contentType;
            }
            var listContentType = new SPContentType(new SPContentTypeId(contentType.Id + "00" + Guid.NewGuid().ToString("N")), this, contentType.Name);
            foreach (SPField field in contentType.Fields)
            {
                listContentType.Fields.AddReference(list.Fields.AddCopy(field));
            }
            return AddOwn(listContentType);
        }

        internal SPContentType AddOwn(SPContentType contentType)
        {
            contentTypes.Add(contentType);
            return contentType;
        }

        /// <summary>A list keeps at least one content type.</summary>
        public void Delete(SPContentTypeId id)
        {
            if (list != null && contentTypes.Count == 1)
            {
                throw new SPException("The content type cannot be removed: a list must keep at least one content type.");
            }
            contentTypes.Remove(this[id]);
        }

        public IEnumerator GetEnumerator()
        {
            return contentTypes.ToList().GetEnumerator();
        }
    }
}
