/*
 * Carries an SSO provider's name and Guid and reads and writes them as a single element named
 * after the runtime type, with both values as attributes. SsoProviders holds a list of these and
 * reads every child element through SsoProvider.Load.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvroLix.WSDataProvider.Schedules
{
    [DataContract]
    public class SsoProvider
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Guid Identifier { get; set; }

        public static SsoProvider Load(QuateTo.Tools.Xml.XmlLoader loader)
        {
            SsoProvider provider = new SsoProvider();
            // bOuterNode is true when the loader is not already on an element named SsoProvider,
            // compared ignoring case. For example, on a node named ssoprovider it is false and the
            // attributes are read in place. On any other node it tries to select an SsoProvider
            // child and unselects it afterwards.
            bool bOuterNode = string.Compare(
                    loader.NodeName, provider.GetType().Name, true) != 0;
            if (!bOuterNode || loader.SelectElement(provider.GetType().Name))
            {
                loader.ReadAttribute<String>("Name",
                    value => { provider.Name = value; });

                loader.ReadAttribute<Guid>("Identifier",
                    value => { provider.Identifier = value; });

                if (bOuterNode)
                {
                    loader.UnselectElement();
                }
            }
            else
            {
                // A node that neither is nor contains an SsoProvider element yields null, and
                // SsoProviders.Load still adds that null to Providers.
                provider = null;
            }

            return provider;
        }

        public void Save(QuateTo.Tools.Xml.XmlBuilder builder)
        {
            builder.BeginElement(this.GetType().Name);
            builder.AddAttribute<String>("Name", this.Name);
            builder.AddAttribute<Guid>("Identifier", this.Identifier);
            builder.EndElement();
        }
    }

    public class SsoProviders : XmlObject
    {
        public SsoProviders()
        {
            Providers = new List<SsoProvider>();
        }

        public Int32 Count
        {
            get
            {
                return Providers.Count;
            }
        }

        public List<SsoProvider> Providers
        {
            get;
            private set;
        }

        protected override void Load(QuateTo.Tools.Xml.XmlLoader loader)
        {
            loader.ForEachChildElement(
                delegate
                {
                    Providers.Add(SsoProvider.Load(loader));
                });
        }

        protected override void Save(QuateTo.Tools.Xml.XmlBuilder builder)
        {
            foreach (SsoProvider provider in Providers)
            {
                provider.Save(builder);
            }
        }
    }
}
