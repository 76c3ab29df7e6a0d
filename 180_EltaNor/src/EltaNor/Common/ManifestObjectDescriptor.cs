/*
 * Base for manifest entries that carry an ID and a unique name and round-trip them through XML.
 * Load reads the ID and UniqueName attributes, then lets the derived class read its own through
 * LoadInternal. Save opens an element named by the derived class's DescriptorName, writes the same
 * two attributes, lets SaveInternal add more, and then closes the element.
 */
using System;
using QuateTo.Tools.Xml;

namespace EltaNor.Common
{
    public abstract class ManifestObjectDescriptor
    {
        #region Properties
        /// <summary>
        /// Set only by the constructor and by Load.
        /// </summary>
        public Guid Id { get; private set; }
        public String UniqueName { get; set; }
        protected abstract String DescriptorName { get; }
        #endregion

        #region Constructors

        protected ManifestObjectDescriptor(Guid id, String uniqueName)
        {
            Id = id;
            UniqueName = uniqueName;
        }
        #endregion

        #region Internal Methods

        internal void Load(XmlLoader loader)
        {
            loader.ReadAttribute<Guid>("ID", value =>
                {
                    Id = value;
                });
            loader.ReadAttribute<String>("UniqueName", value =>
            {
                UniqueName = value;
            });
            LoadInternal(loader);
        }

        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement(DescriptorName);

            builder.AddAttribute<Guid>("ID", Id);
            builder.AddAttribute<String>("UniqueName", UniqueName);
            // Derived content must be written here, before EndElement, so that it lands inside
            // this descriptor's element.
            SaveInternal(builder);

            builder.EndElement();
        }

        #endregion

        #region Protected Methods

        protected virtual void LoadInternal(XmlLoader loader)
        {

        }

        protected virtual void SaveInternal(XmlBuilder builder)
        {

        }

        #endregion
    }
}
