/*
 * Holds a database provider and a query text as TypedString values that serialize as the XML
 * elements Provider and Query. DeepCopy returns a new ListQuery built from the current pair.
 */
#region Using directives

using System.Xml.Serialization;

#endregion

// ReSharper disable once CheckNamespace
namespace QuaneRa.Executor.ListObjectModel
{
    public sealed class ListQuery : IDeepCopyObject<ListQuery>
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances.
        /// </summary>
        public ListQuery()
        {
        }

        public ListQuery(TypedString provider, TypedString query)
        {
            this.Provider = provider;
            this.Query = query;
        }

        [XmlElement("Provider")]
        [ListProperty(ListPropertyValueType.DatabaseProviderType)]
        public TypedString Provider { get; set; }

        [XmlElement("Query")]
        [ListProperty(ListPropertyValueType.Generic)]
        public TypedString Query { get; set; }

        public ListQuery DeepCopy()
        {
            return new ListQuery(Provider, Query);
        }
    }
}    
