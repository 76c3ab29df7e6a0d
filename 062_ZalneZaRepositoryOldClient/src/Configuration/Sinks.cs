using System.Linq;
using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.OldClient.Configuration
{
    /// <summary>
    /// Definition of the logging sinks 
    /// </summary>
    public class Sinks
    {
        internal Sinks()
        {
        }

        /// <summary>
        /// Gets or sets the text file sink configuration
        /// </summary>
        public TextFileSink TextFileSink { get; set; }

        /// <summary>
        /// Gets or sets the sytem log sink configuration
        /// </summary>
        public SystemLogSink SystemLogSink { get; set; }

        /// <summary>
        /// Gets or sets the LogService sink configuration
        /// </summary>
        public LogServerSink LogServiceSink { get; set; }

        /// <summary>
        /// Gets or sets the customized sink configuration
        /// </summary>
        public CustomSink CustomSink { get; set; }

        /// <summary>
        /// Returns a deep copy of the object
        /// </summary>
        /// <returns>A deep copy of the object</returns>
        public Sinks DeepCopy()
        {
            // Each sink is copied only when present, so a null sink stays null in the copy.
            return new Sinks
            {
                TextFileSink = TextFileSink != null ? TextFileSink.DeepCopy() : null,
                SystemLogSink = SystemLogSink != null ? SystemLogSink.DeepCopy() : null,
                CustomSink = CustomSink != null ? CustomSink.DeepCopy() : null,
                LogServiceSink = LogServiceSink != null ? LogServiceSink.DeepCopy() : null
            };
        }

        /// <summary>
        /// Save the configuration to the <see cref="XmlBuilder"/>
        /// </summary>
        internal void Save(XmlBuilder builder)
        {
            // Absent sinks write no element, which Load below reads back as null.
            builder.BeginElement("Sinks");
            if (TextFileSink != null)
                TextFileSink.Save(builder);
            if (SystemLogSink != null)
                SystemLogSink.Save(builder);
            if (LogServiceSink != null)
                LogServiceSink.Save(builder);
            if (CustomSink != null)
                CustomSink.Save(builder);
            builder.EndElement();
        }

        /// <summary>
        /// Load the configuration from the <see cref="XmlLoader"/>
        /// </summary>
        internal void Load(XmlLoader loader)
        {
            // Each sink's Load returns false when its element is missing, and the property is then
            // reset to null, so only configured sinks survive a load.
            if (loader.SelectElement("Sinks"))
            {
                TextFileSink = new TextFileSink();
                if (!TextFileSink.Load(loader))
                    TextFileSink = null;

                SystemLogSink = new SystemLogSink();
                if (!SystemLogSink.Load(loader))
                    SystemLogSink = null;

                LogServiceSink = new LogServerSink();
                if (!LogServiceSink.Load(loader))
                    LogServiceSink = null;

                CustomSink = new CustomSink();
                if (!CustomSink.Load(loader))
                    CustomSink = null;

                loader.UnselectElement();
            }
        }

        /// <summary>
        /// Reads the sinks again from the <see cref="XmlLoader"/>.
        /// </summary>
        internal void Refresh(XmlLoader loader)
        {
            Load(loader);
        }
    }
}
