/*
 * Holds one named log filter: its enabled flag, the log level and log type it applies to, and its
 * set of IDs. A filter is built either through the public constructor or, during loading and
 * copying, through the internal one, which starts with only an empty IDs set. Save and Load move
 * all fields through the XML helpers in one fixed order, with the IDs written or read last. Load
 * also turns a stored level of None into a disabled FullTrace filter.
 */
using System;
using AlnoLix.LogAPI;
using ZalneZa.Common.Xml;
using ZalneZa.Common.Extenders;


namespace AlnoLix.Tools.Configuration {
    public class Filter {
        private string _name;

        /// <summary>
        /// Leaves Name unset, so only callers that fill every field afterwards should use it:
        /// DeepCopy and Filters.Load.
        /// </summary>
        internal Filter() {
            this.IDs = new IDs();
        }

        /// <summary>
        /// New filters always start disabled, whatever the caller wants; Enabled has to be set
        /// separately.
        /// </summary>
        public Filter(string name, string description, LogLevelType level, LogType type) {
            this.IDs = new IDs();
            this.Name = name;
            this.Description = description;
            this.Enabled = false;
            this.LogLevel = level;
            this.LogType = type;
        }

        public string Name {
            get {
                return _name;
            }
            set {
                // Rejects names that are blank after trimming.
                if (value.IsNullOrEmptyAfterTrim()) {
                    throw new DWCoreToolsConfigurationInvalidNameException();
                }
                _name = value;
            }
        }

        public string Description { get; set; }

        public bool Enabled { get; set; }

        public LogLevelType LogLevel { get; set; }

        public LogType LogType { get; set; }

        public IDs IDs { get; private set; }

        internal Filter DeepCopy() {
            // The initializer assigns Name through the setter, so the copied name is checked
            // again.
            Filter Retval = new Filter {
                Name = _name,
                Description = this.Description,
                Enabled = this.Enabled,
                LogLevel = this.LogLevel,
                LogType = this.LogType
            };

            // Replaces the empty IDs set that the internal constructor created with a copy of this
            // filter's own IDs.
            Retval.IDs = this.IDs.DeepCopy();

            return Retval;
        }

        internal void Save(XmlBuilder builder) {
            builder.BeginElement("Filter");
            builder.AddElement<string>("Name", _name);
            builder.AddElement<string>("Description", this.Description);
            // bool.ToString gives "True" or "False", so it is lowered to "true" or "false" before
            // writing.
            builder.AddElement<string>("Enabled", this.Enabled.ToString().ToLower());
            builder.AddElement<LogLevelType>("LogLevel", this.LogLevel);
            builder.AddElement<LogType>("LogType", this.LogType);
            this.IDs.Save(builder);
            builder.EndElement();
        }

        internal void Load(XmlLoader loader) {
            // Reads straight into the field, which skips the Name setter's blank check.
            loader.ReadElement<string>("Name", out _name);
            loader.ReadElement<string>("Description", value => Description = value);
            loader.ReadElement<bool>("Enabled", value => Enabled = value);
            loader.ReadElement<LogLevelType>("LogLevel", value => LogLevel= value);
            loader.ReadElement<LogType>("LogType", value => LogType= value);
            this.IDs.Load(loader);
            // A stored level of None is turned into FullTrace, and the filter is forced to
            // disabled.
            if (this.LogLevel == LogLevelType.None) {
                this.LogLevel = LogLevelType.FullTrace;
                this.Enabled = false;
            }
        }
    }
}
