// Stand-in for LINQ to SharePoint (Microsoft.SharePoint.Linq.dll): a data context over the web at a URL
// whose lists are read as entity classes, each column mapped by [Column(Name, Storage)] to the field that
// stores it, and the attributes and interfaces of the entity classes SPMetal writes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Microsoft.SharePoint.Linq
{
    public class DataContext : IDisposable
    {
        private readonly SPSite site;

        public DataContext(string requestUrl)
        {
            site = new SPSite(requestUrl);
            Web = site.OpenWeb(new Uri(requestUrl).AbsolutePath);
        }

        internal SPWeb Web { get; private set; }

        public EntityList<T> GetList<T>(string listName)
        {
            return new EntityList<T>(Web.Lists[listName]);
        }

        /// <summary>
        /// Dispose does nothing in this stub, so the SPSite and SPWeb opened by the constructor are
        /// never released; the real DataContext disposes what it opened.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>The items of a list, read as entities when the list is enumerated.</summary>
    public class EntityList<T> : IEnumerable<T>
    {
        private readonly SPList list;

        internal EntityList(SPList list)
        {
            this.list = list;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return list.Items.Cast<SPListItem>().Select(ToEntity).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private static T ToEntity(SPListItem item)
        {
            var entity = Activator.CreateInstance<T>();
            for (Type type = typeof(T); type != null; type = type.BaseType)
            {
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var column = (ColumnAttribute)Attribute.GetCustomAttribute(property, typeof(ColumnAttribute));
                    FieldInfo storage = column == null ? null : type.GetField(column.Storage, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                    // Lookup id and lookup value columns are skipped here, so those entity fields
                    // keep their defaults, while real LINQ to SharePoint fills them from the
                    // lookup.
                    if (storage == null || column.IsLookupId || column.IsLookupValue || !item.Fields.ContainsField(column.Name))
                    {
                        continue;
                    }
                    object value = item[column.Name];
                    Type target = Nullable.GetUnderlyingType(storage.FieldType) ?? storage.FieldType;
                    storage.SetValue(entity, value == null ? null : Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            return entity;
        }
    }

    public enum EntityState
    {
        Unchanged,
        ToBeInserted,
        ToBeUpdated,
        ToBeDeleted,
        Deleted,
        ToBeRecycled,
        Recycled
    }

    public interface ITrackEntityState
    {
        EntityState EntityState { get; set; }
    }

    public interface ITrackOriginalValues
    {
        IDictionary<string, object> OriginalValues { get; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ColumnAttribute : Attribute
    {
        public string Name { get; set; }
        public string Storage { get; set; }
        public string FieldType { get; set; }
        public bool ReadOnly { get; set; }
        public bool Required { get; set; }
        public bool IsLookupId { get; set; }
        public bool IsLookupValue { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class ContentTypeAttribute : Attribute
    {
        public string Name { get; set; }
        public string Id { get; set; }
        public string List { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public sealed class DerivedEntityClassAttribute : Attribute
    {
        public Type Type { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ListAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
