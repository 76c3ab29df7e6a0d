/*
 * Base for objects that round-trip through XML. Each object is rooted in an element named after
 * its type unless Root is overridden. Save() and Load<T> handle a whole document, while
 * LoadInternal and SaveInternal let a parent load and write its children inside its own element.
 */
using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public abstract class XmlObject
    {
        public string Save()
        {
            return SaveInternal(null).Result;
        }

        protected abstract void Load(XmlLoader loader);

        protected abstract void Save(XmlBuilder builder);

        internal bool LoadInternal(XmlLoader loader)
        {
            // The name check ignores case, so an element named folder still loads a Folder. On a
            // mismatch it returns false without calling Load, and Load<T> then returns null.
            if (String.Compare(loader.NodeName, this.Root, true) != 0)
                return false;

            this.Load(loader);
            return true;
        }

        internal XmlBuilder SaveInternal(XmlBuilder builder)
        {
            // Without a parent builder, a new builder is created with the root element. With a
            // parent, the root is opened as a child element and closed after Save.
            bool isParent = builder != null;

            if (builder == null)
                builder = new XmlBuilder(this.Root);
            else
                builder.BeginElement(this.Root);

            this.Save(builder);
            if (isParent)
                builder.EndElement();
            return builder;
        }

        public static T Load<T>(string xml)
            where T : XmlObject, new()
        {
            XmlLoader loader = new XmlLoader(xml, false);
            T result = new T();

            if (result.LoadInternal(loader) == true)
                return result;
            return null;
        }

        [IgnoreDataMember]
        protected virtual String Root
        {
            get { return this.GetType().Name; }
        }
    }
}
