// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll): lists, items, views,
// folders and files kept in memory. Item events registered on a list run when an item is saved or
// deleted, as SharePoint runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.SharePoint.WebPartPages;

namespace Microsoft.SharePoint
{
    public enum SPListTemplateType
    {
        InvalidType = -1,
        GenericList = 100,
        DocumentLibrary = 101,
        Survey = 102,
        Links = 103,
        Announcements = 104,
        Contacts = 105,
        Events = 106,
        Tasks = 107,
        PictureLibrary = 109,
        UserInformation = 112,
        WebPartCatalog = 113,
        CustomGrid = 120
    }

    public enum SPBaseType
    {
        UnspecifiedBaseType = -1,
        GenericList = 0,
        DocumentLibrary = 1,
        Survey = 4
    }

    public enum SPFileSystemObjectType
    {
        Invalid = -1,
        File = 0,
        Folder = 1,
        Web = 2
    }

    public class SPListCollection : IEnumerable
    {
        private readonly List<SPList> lists = new List<SPList>();

        internal SPListCollection(SPWeb web)
        {
            Web = web;
        }

        internal SPListCollection(SPWeb web, IEnumerable<SPList> lists) : this(web)
        {
            this.lists.AddRange(lists);
        }

        public SPWeb Web { get; private set; }
        public int Count => lists.Count;
        public SPList this[int index] => lists[index];
        public SPList this[Guid id] => lists.FirstOrDefault(l => l.ID == id) ?? throw new SPException("List does not exist.");
        public SPList this[string title] => TryGetList(title) ?? throw new ArgumentException("List '" + title + "' does not exist at site with URL '" + Web.Url + "'.");

        public SPList TryGetList(string listTitle)
        {
            return lists.FirstOrDefault(l => string.Equals(l.Title, listTitle, StringComparison.OrdinalIgnoreCase));
        }

        public SPList GetList(Guid uniqueID, bool fetchMetadata)
        {
            return this[uniqueID];
        }

        public Guid Add(string title, string description, SPListTemplateType templateType)
        {
            if (TryGetList(title) != null)
            {
                throw new SPException("A list, survey, discussion board, or document library with the specified title already exists in this Web site.");
            }
            var list = templateType == SPListTemplateType.DocumentLibrary ? new SPDocumentLibrary(Web, title, description, templateType) : new SPList(Web, title, description, templateType);
            lists.Add(list);
            return list.ID;
        }

        public void Delete(Guid uniqueID)
        {
            lists.Remove(this[uniqueID]);
        }

        public IEnumerator GetEnumerator()
        {
            return lists.ToList().GetEnumerator();
        }
    }

    public partial class SPList
    {
        internal readonly List<SPListItem> items = new List<SPListItem>();
        private int lastId;

        internal SPList(SPWeb web, string title, string description, SPListTemplateType templateType)
        {
            ParentWeb = web;
            ID = Guid.NewGuid();
            Title = title;
            Description = description;
            BaseTemplate = templateType;
            BaseType = templateType == SPListTemplateType.DocumentLibrary || templateType == SPListTemplateType.PictureLibrary || templateType == SPListTemplateType.WebPartCatalog
                ? SPBaseType.DocumentLibrary : SPBaseType.GenericList;
            Fields = new SPFieldCollection();
            Fields.AddBuiltIn("ID", SPFieldType.Counter);
            Fields.AddBuiltIn("UniqueId", SPFieldType.Guid);
            Fields.AddBuiltIn("GUID", SPFieldType.Guid);
            Fields.AddBuiltIn("ContentType", SPFieldType.Computed);
            Fields.AddBuiltIn("ContentTypeId", SPFieldType.ContentTypeId);
            Fields.AddBuiltIn("Created", SPFieldType.DateTime);
            Fields.AddBuiltIn("Modified", SPFieldType.DateTime);
            Fields.AddBuiltIn("Author", SPFieldType.User);
            Fields.AddBuiltIn("Editor", SPFieldType.User);
            if (BaseType == SPBaseType.DocumentLibrary)
            {
                Fields.AddBuiltIn("FileLeafRef", SPFieldType.File);
                Fields.AddBuiltIn("FileRef", SPFieldType.Lookup);
            }
            if (templateType == SPListTemplateType.Links)
            {
                Fields.AddBuiltIn("URL", SPFieldType.URL);
                Fields.AddBuiltIn("Comments", SPFieldType.Note);
                Fields.GetField("Comments").Title = "Notes";
            }
            else
            {
                Fields.AddBuiltIn("Title", SPFieldType.Text);
            }
            ContentTypes = new SPContentTypeCollection(this);
            ContentTypes.AddOwn(new SPContentType(new SPContentTypeId(BaseType == SPBaseType.DocumentLibrary ? "0x0101" : "0x01"), null,
                                                  BaseType == SPBaseType.DocumentLibrary ? "Document" : "Item"));
            Views = new SPViewCollection(this);
            var viewFields = new StringCollection();
            viewFields.Add(templateType == SPListTemplateType.Links ? "URL" : "Title");
            Views.Add(BaseType == SPBaseType.DocumentLibrary ? "All Documents" : "All Items", viewFields, "<OrderBy><FieldRef Name=\"ID\" /></OrderBy>", 30, true, true);
            string folderName = BaseType == SPBaseType.DocumentLibrary ? title.Replace(" ", "") : "Lists/" + title.Replace(" ", "");
            RootFolder = new SPFolder(web, this, null, folderName);
        }

        public Guid ID { get; private set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public SPWeb ParentWeb { get; private set; }
        public SPListTemplateType BaseTemplate { get; private set; }
        public SPBaseType BaseType { get; private set; }
        public SPFieldCollection Fields { get; private set; }
        public SPContentTypeCollection ContentTypes { get; private set; }
        public bool ContentTypesEnabled { get; set; }
        public SPViewCollection Views { get; private set; }
        public SPView DefaultView => Views.Cast<SPView>().FirstOrDefault(v => v.DefaultView);
        public string DefaultViewUrl => DefaultView == null ? RootFolder.ServerRelativeUrl : DefaultView.ServerRelativeUrl;
        public SPFolder RootFolder { get; private set; }
        public SPListItemCollection Items => new SPListItemCollection(this, items);
        public int ItemCount => items.Count;
        public SPEventReceiverDefinitionCollection EventReceivers { get; } = new SPEventReceiverDefinitionCollection();
        public bool Hidden { get; set; }
        public bool NoCrawl { get; set; }
        public bool IsApplicationList { get; set; }
        public int ReadSecurity { get; set; } = 1;
        public int WriteSecurity { get; set; } = 1;
        public bool AllowEveryoneViewItems { get; set; }
        public SPBasePermissions AnonymousPermMask64 { get; set; }
        public bool HasUniqueRoleAssignments { get; private set; }
        public SPRoleAssignmentCollection RoleAssignments { get; } = new SPRoleAssignmentCollection();

        public SPListItemCollection GetItems(SPQuery query)
        {
            return new SPListItemCollection(this, query.Apply(items));
        }

        /// <summary>
        /// The field names are ignored here and every item comes back with all its values, while
        /// the real SPList loads only the named fields.
        /// </summary>
        public SPListItemCollection GetItems(params string[] fields)
        {
            return new SPListItemCollection(this, items);
        }

        public SPListItem GetItemById(int id)
        {
            return items.FirstOrDefault(i => i.ID == id) ?? throw new ArgumentException("Item does not exist. It may have been deleted by another user.");
        }

        /// <summary>
        /// The argument is ignored and only the flag is set, so RoleAssignments stays as it was,
        /// while the real SPList copies or clears the inherited assignments as asked.
        /// </summary>
        public void BreakRoleInheritance(bool copyRoleAssignments)
        {
            HasUniqueRoleAssignments = true;
        }

        public bool DoesUserHavePermissions(SPBasePermissions permissionMask)
        {
            return ParentWeb.DoesUserHavePermissions(permissionMask);
        }

        /// <summary>
        /// Update does nothing in this stub because property changes take effect at once; on the
        /// real SPList they are stored only when Update is called.
        /// </summary>
        public void Update()
        {
        }

        public void Delete()
        {
            ParentWeb.Lists.Delete(ID);
        }

        /// <summary>Saves an item: runs the list's ItemAdding or ItemUpdating receivers, which may refuse it.</summary>
        internal void Save(SPListItem item)
        {
            bool adding = !items.Contains(item);
            SPEventReceiverType type = adding ? SPEventReceiverType.ItemAdding : SPEventReceiverType.ItemUpdating;
            var properties = new SPItemEventProperties(this, adding ? null : item, type);
            var sent = new Dictionary<string, string>();
            foreach (SPField field in Fields.Cast<SPField>().Where(f => !f.ReadOnlyField && item.values.ContainsKey(f.InternalName)))
            {
                object value = item.values[field.InternalName];
                sent[field.InternalName] = value is bool ? ((bool)value ? "1" : "0") : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                properties.AfterProperties[field.InternalName] = sent[field.InternalName];
            }
            RunReceivers(properties);
            foreach (SPField field in Fields.Cast<SPField>().Where(f => !f.ReadOnlyField))
            {
                object after = properties.AfterProperties[field.InternalName];
                if (after != null && (!sent.ContainsKey(field.InternalName) || !after.Equals(sent[field.InternalName])))
                {
                    item.values[field.InternalName] = field.ToStoredValue(after);
                }
            }
            if (adding)
            {
                if (!item.values.ContainsKey("Author") && ParentWeb.CurrentUser != null)
                {
                    item.values["Author"] = ParentWeb.CurrentUser.ID;
                }
                item.ID = item.ID == 0 ? ++lastId : item.ID;
                lastId = Math.Max(lastId, item.ID);
                item.values["Created"] = DateTime.Now;
                items.Add(item);
            }
            item.values["Modified"] = DateTime.Now;
        }

        private void RunReceivers(SPItemEventProperties properties)
        {
            EventReceivers.Run(properties);
            SPEventReceiverDefinitionCollection templateReceivers;
            if (ParentWeb.TemplateReceivers.TryGetValue(BaseTemplate, out templateReceivers))
            {
                templateReceivers.Run(properties);
            }
        }

        internal void Remove(SPListItem item)
        {
            RunReceivers(new SPItemEventProperties(this, item, SPEventReceiverType.ItemDeleting));
            items.Remove(item);
        }

        public override string ToString()
        {
            return Title;
        }
    }

    public abstract class SPItem
    {
        public abstract object this[string fieldName] { get; set; }
        public abstract void Update();
    }

    public partial class SPListItem : SPItem
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.Ordinal);

        internal SPListItem(SPList list)
        {
            ParentList = list;
            values["UniqueId"] = Guid.NewGuid();
            values["GUID"] = Guid.NewGuid();
        }

        public SPList ParentList { get; private set; }
        public SPWeb Web => ParentList.ParentWeb;
        public int ID { get; internal set; }
        public Guid UniqueId => (Guid)values["UniqueId"];
        public string Name => Title;
        public string DisplayName => File != null ? File.Name : Title;
        public string Title => Convert.ToString(values.TryGetValue("Title", out object title) ? title : null);
        public SPFile File { get; internal set; }
        public SPFolder Folder { get; internal set; }
        /// <summary>
        /// Always the list's first content type, whatever the item's ContentTypeId, unlike the real
        /// SPListItem, which reports the content type the item was saved with.
        /// </summary>
        public SPContentType ContentType => ParentList.ContentTypes.Count > 0 ? ParentList.ContentTypes[0] : null;
        public SPFieldCollection Fields => ParentList.Fields;
        public string Url => ParentList.RootFolder.Url + "/" + (File != null ? File.Name : ID + "_.000");
        public Hashtable Properties => File != null ? File.Properties : properties;
        private readonly Hashtable properties = new Hashtable();

        /// <summary>The field's value as text: lookups show their text, yes/no fields Yes or No.</summary>
        public string GetFormattedValue(string fieldName)
        {
            object value = this[fieldName];
            if (value is bool)
            {
                return (bool)value ? "Yes" : "No";
            }
            if (value is string && ParentList.Fields.GetField(fieldName) is SPFieldLookup)
            {
                return new SPFieldLookupValue((string)value).LookupValue;
            }
            return Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
        }

        public override object this[string fieldName]
        {
            get
            {
                if (fieldName == "ID")
                {
                    return ID;
                }
                SPField field = ParentList.Fields.GetField(fieldName);
                return values.TryGetValue(field.InternalName, out object value) ? value : null;
            }
            set
            {
                SPField field = ParentList.Fields.GetField(fieldName);
                values[field.InternalName] = field.ToStoredValue(value);
            }
        }

        public object this[Guid fieldId]
        {
            get { return this[ParentList.Fields[fieldId].InternalName]; }
            set { this[ParentList.Fields[fieldId].InternalName] = value; }
        }

        public override void Update()
        {
            if (!deleted)
            {
                ParentList.Save(this);
            }
        }

        private bool deleted;

        /// <summary>Removes the item from its list, a document's item with its file; a deleted item stays deleted.</summary>
        public void Delete()
        {
            ParentList.Remove(this);
            File?.ParentFolder.Files.Remove(File);
            deleted = true;
        }

        /// <summary>
        /// An empty body here, so the item keeps inheriting its permissions, unlike the real
        /// SPListItem, which gets its own role assignments.
        /// </summary>
        public void BreakRoleInheritance(bool copyRoleAssignments)
        {
        }
    }

    public class SPListItemCollection : IEnumerable
    {
        private readonly List<SPListItem> items;

        internal SPListItemCollection(SPList list, IEnumerable<SPListItem> items)
        {
            List = list;
            this.items = items.ToList();
        }

        public SPList List { get; private set; }
        public int Count => items.Count;
        public SPListItem this[int index] => items[index];

        /// <summary>A new item of the list; it is stored when its Update is called.</summary>
        public SPListItem Add()
        {
            return new SPListItem(List);
        }

        /// <summary>
        /// Both arguments are ignored in this stub, so the new item is neither placed in the folder
        /// nor created as a folder, as it would be in SharePoint.
        /// </summary>
        public SPListItem Add(string folderUrl, SPFileSystemObjectType underlyingObjectType)
        {
            return new SPListItem(List);
        }

        /// <summary>The items as a table: one column per field, named by the field's internal name.</summary>
        public DataTable GetDataTable()
        {
            if (items.Count == 0)
            {
                return null;
            }
            var table = new DataTable();
            foreach (SPField field in List.Fields)
            {
                table.Columns.Add(field.InternalName, typeof(object));
            }
            foreach (SPListItem item in items)
            {
                DataRow row = table.NewRow();
                foreach (SPField field in List.Fields)
                {
                    row[field.InternalName] = item[field.InternalName] ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class SPView
    {
        internal SPView(SPList list, string title, StringCollection viewFields, string query, uint rowLimit, bool paged, bool defaultView)
        {
            ParentList = list;
            ID = Guid.NewGuid();
            Title = title;
            Query = query;
            RowLimit = rowLimit;
            Paged = paged;
            DefaultView = defaultView;
            ViewFields = new SPViewFieldCollection(list);
            foreach (string field in viewFields)
            {
                ViewFields.Add(field);
            }
        }

        public Guid ID { get; private set; }
        public SPList ParentList { get; private set; }
        public string Title { get; set; }
        public string Query { get; set; }
        public uint RowLimit { get; set; }
        public bool Paged { get; set; }
        public bool DefaultView { get; set; }
        public bool Hidden { get; set; }
        public SPViewFieldCollection ViewFields { get; private set; }
        public string Url => ParentList.RootFolder.Url + "/" + Title.Replace(" ", "") + ".aspx";
        public string ServerRelativeUrl => ParentList.ParentWeb.ServerRelativeUrl.TrimEnd('/') + "/" + Url;

        public void Update()
        {
            if (DefaultView)
            {
                foreach (SPView view in ParentList.Views)
                {
                    view.DefaultView = view == this;
                }
            }
        }
    }

    public class SPViewCollection : IEnumerable
    {
        private readonly List<SPView> views = new List<SPView>();
        private readonly SPList list;

        internal SPViewCollection(SPList list)
        {
            this.list = list;
        }

        public int Count => views.Count;
        public SPView this[int index] => views[index];
        public SPView this[Guid id] => views.FirstOrDefault(v => v.ID == id) ?? throw new ArgumentException(id.ToString());

        public SPView Add(string strViewName, StringCollection strCollViewFields, string strQuery, uint iRowLimit, bool bPaged, bool bMakeViewDefault)
        {
            var view = new SPView(list, strViewName, strCollViewFields, strQuery, iRowLimit, bPaged, bMakeViewDefault || views.Count == 0);
            views.Add(view);
            view.Update();
            return view;
        }

        public void Delete(Guid viewId)
        {
            views.Remove(this[viewId]);
        }

        public IEnumerator GetEnumerator()
        {
            return views.ToList().GetEnumerator();
        }
    }

    public partial class SPViewFieldCollection : IEnumerable
    {
        private readonly StringCollection names = new StringCollection();
        private readonly SPList list;

        internal SPViewFieldCollection(SPList list)
        {
            this.list = list;
        }

        public int Count => names.Count;

        public void Add(string strField)
        {
            Add(list.Fields.GetField(strField));
        }

        public void Add(SPField field)
        {
            if (!names.Contains(field.InternalName))
            {
                names.Add(field.InternalName);
            }
        }

        public bool Exists(string strField)
        {
            return names.Contains(strField);
        }

        public void DeleteAll()
        {
            names.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable)names).GetEnumerator();
        }
    }

    public class SPFolder
    {
        private readonly List<SPFolder> subFolders = new List<SPFolder>();

        internal SPFolder(SPWeb web, SPList list, SPFolder parent, string url)
        {
            ParentWeb = web;
            ParentList = list;
            ParentFolder = parent;
            Url = url.Trim('/');
            Files = new SPFileCollection(this);
        }

        public SPWeb ParentWeb { get; private set; }
        internal SPList ParentList { get; private set; }
        public Guid ParentListId => ParentList == null ? Guid.Empty : ParentList.ID;
        public SPFolder ParentFolder { get; private set; }
        public string Url { get; private set; }
        public string Name => Url.Substring(Url.LastIndexOf('/') + 1);
        public string ServerRelativeUrl => ParentWeb.ServerRelativeUrl.TrimEnd('/') + "/" + Url;
        public bool Exists => ParentList != null || ParentFolder != null;
        public SPFileCollection Files { get; private set; }
        public SPFolderCollection SubFolders => new SPFolderCollection(this, subFolders);
        public SPListItem Item { get; internal set; }
        public string WelcomePage { get; set; }

        internal SPFolder Find(string url)
        {
            if (Url.Equals(url, StringComparison.OrdinalIgnoreCase))
            {
                return this;
            }
            return subFolders.Select(f => f.Find(url)).FirstOrDefault(f => f != null);
        }

        internal SPFolder AddSubFolder(string name)
        {
            SPFolder folder = subFolders.FirstOrDefault(f => f.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (folder == null)
            {
                folder = new SPFolder(ParentWeb, ParentList, this, Url + "/" + name);
                subFolders.Add(folder);
                if (ParentList != null)
                {
                    folder.Item = new SPListItem(ParentList) { Folder = folder };
                    ParentList.Save(folder.Item);
                }
            }
            return folder;
        }

        public void Update()
        {
        }

        /// <summary>
        /// Only unlinks the folder from its parent here; its files, subfolders and list item stay
        /// in the list, while the real SPFolder.Delete removes them with it.
        /// </summary>
        public void Delete()
        {
            ParentFolder?.subFolders.Remove(this);
        }
    }

    public class SPFolderCollection : IEnumerable
    {
        private readonly SPFolder folder;
        private readonly List<SPFolder> folders;

        internal SPFolderCollection(SPFolder folder, List<SPFolder> folders)
        {
            this.folder = folder;
            this.folders = folders;
        }

        public int Count => folders.Count;
        public SPFolder this[string name] => folders.FirstOrDefault(f => f.Name.Equals(name, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException(name);

        /// <summary>
        /// Only the last segment of the URL is used and the folder is always created directly under
        /// this one, returning an existing one of that name; the real collection creates the folder
        /// at the URL given.
        /// </summary>
        public SPFolder Add(string strUrl)
        {
            return folder.AddSubFolder(strUrl.Trim('/').Split('/').Last());
        }

        public IEnumerator GetEnumerator()
        {
            return folders.ToList().GetEnumerator();
        }
    }

    public partial class SPFile
    {
        private byte[] content;
        internal SPLimitedWebPartManager webPartManager;

        internal SPFile(SPFolder folder, string name, byte[] content)
        {
            ParentFolder = folder;
            Name = name;
            this.content = content;
        }

        public SPFolder ParentFolder { get; private set; }
        public string Name { get; private set; }
        public string Url => ParentFolder.Url.Length == 0 ? Name : ParentFolder.Url + "/" + Name;
        public string ServerRelativeUrl => ParentFolder.ServerRelativeUrl.TrimEnd('/') + "/" + Name;
        public bool Exists => content != null;
        public SPListItem Item { get; internal set; }
        public Hashtable Properties { get; } = new Hashtable();

        public byte[] OpenBinary()
        {
            if (content == null)
            {
                throw new FileNotFoundException(ServerRelativeUrl);
            }
            return (byte[])content.Clone();
        }

        public Stream OpenBinaryStream()
        {
            return new MemoryStream(OpenBinary());
        }

        public void SaveBinary(byte[] file)
        {
            KeepVersion(content);
            content = (byte[])file.Clone();
        }

        public void Update()
        {
        }

        /// <summary>
        /// The file's item is taken out of its list directly, so ItemDeleting receivers do not run,
        /// unlike the real SPFile.Delete.
        /// </summary>
        public void Delete()
        {
            ParentFolder.Files.Remove(this);
        }

        public SPLimitedWebPartManager GetLimitedWebPartManager(System.Web.UI.WebControls.WebParts.PersonalizationScope scope)
        {
            return webPartManager = webPartManager ?? new SPLimitedWebPartManager(this);
        }
    }

    public class SPFileCollection : IEnumerable
    {
        private readonly List<SPFile> files = new List<SPFile>();
        private readonly SPFolder folder;

        internal SPFileCollection(SPFolder folder)
        {
            this.folder = folder;
        }

        public int Count => files.Count;
        public SPFile this[string urlOfFile] => files.FirstOrDefault(f => f.Name.Equals(urlOfFile.Trim('/').Split('/').Last(), StringComparison.OrdinalIgnoreCase));

        public SPFile Add(string urlOfFile, byte[] file, bool overwrite)
        {
            // Any folder part of the URL is dropped and the file always lands in this collection's
            // folder, while the real SPFileCollection places it at the URL given.
            string name = urlOfFile.Replace('\\', '/').Split('/').Last();
            SPFile existing = this[name];
            if (existing != null)
            {
                if (!overwrite)
                {
                    throw new SPException("A file with the name " + existing.Url + " already exists.");
                }
                existing.SaveBinary(file);
                return existing;
            }
            var added = new SPFile(folder, name, (byte[])file.Clone());
            files.Add(added);
            if (folder.ParentList != null)
            {
                added.Item = new SPListItem(folder.ParentList) { File = added };
                added.Item.values["FileLeafRef"] = name;
                folder.ParentList.Save(added.Item);
            }
            return added;
        }

        public SPFile Add(string urlOfFile, byte[] file, Hashtable properties, bool overwrite)
        {
            SPFile added = Add(urlOfFile, file, overwrite);
            foreach (DictionaryEntry property in properties ?? new Hashtable())
            {
                added.Properties[property.Key] = property.Value;
                if (added.Item != null && added.Item.ParentList.Fields.ContainsField((string)property.Key))
                {
                    added.Item[(string)property.Key] = property.Value;
                }
            }
            added.Item?.Update();
            return added;
        }

        public SPFile Add(string urlOfFile, Stream file, bool overwrite)
        {
            var buffer = new MemoryStream();
            file.CopyTo(buffer);
            return Add(urlOfFile, buffer.ToArray(), overwrite);
        }

        internal void Remove(SPFile file)
        {
            files.Remove(file);
            if (file.Item != null)
            {
                file.Item.ParentList.items.Remove(file.Item);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return files.ToList().GetEnumerator();
        }
    }
}
