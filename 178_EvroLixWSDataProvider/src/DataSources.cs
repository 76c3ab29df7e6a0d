/*
 * Holds a flat list of per-user data source settings and maps it to XML. Every child element of
 * the loader's current element is read as one DataSourceUserSettings, and each setting is written
 * back in list order with no wrapper element; Count just forwards Settings.Count.
 */
using System;
using System.Collections.Generic;

namespace EvroLix.WSDataProvider
{
    public class DataSources : XmlObject
    {
        public DataSources()
        {
            Settings = new List<DataSourceUserSettings>();
        }

        public Int32 Count
        {
            get
            {
                return Settings.Count;
            }
        }

		public List<DataSourceUserSettings> Settings 
        { 
            get;
            private set;
        }

        protected override void Load(QuateTo.Tools.Xml.XmlLoader loader)
        {
            // Loading appends, so settings already in the list are kept.
            loader.ForEachChildElement(
                delegate
                {
                    DataSourceUserSettings setting = new DataSourceUserSettings();
                    setting.LoadInternal(loader);

                    Settings.Add(setting);
                });
        }

        protected override void Save(QuateTo.Tools.Xml.XmlBuilder builder)
        {
			foreach(DataSourceUserSettings setting in Settings)
            {
                setting.SaveInternal(builder);
            }
        }
    }
}
