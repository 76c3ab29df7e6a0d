using System;

using ZalneZa.Common;
using ZalneZa.Common.Xml;

namespace AlnoLix.Tools.Configuration
{
    /// <summary>
    /// Represents server or client element which points to a logger machine
    /// </summary>
    public class Link
    {
        private const Int32 Version = 1;

        private LogLevel _logLevel;

        private bool _updated;

        /// <summary>
        /// Creates the link with default values
        /// </summary>
        /// <param name="parent">Parent element</param>
        public Link(Links parent)
        {
            // New links start at Information level.
            Parent = parent;
            _logLevel = new LogLevel(LogLevel.LogLevelValue.Information);
        }

        /// <summary>
        /// Machine name
        /// </summary>
        public string Machine
        {
            get;
            set;
        }

        /// <summary>
        /// Parent element
        /// </summary>
        internal Links Parent
        {
            get;
            set;
        }

        /// <summary>
        /// Deep copy of the object
        /// </summary>
        /// <returns>Copied object</returns>
        internal Link DeepCopy()
        {
            // MemberwiseClone shares Parent and Machine; only the log level is cloned so the
            // copy's level can change independently.
            Link copy = (Link)MemberwiseClone();
            copy._logLevel = _logLevel.DeepCopy();
            return copy;
        }

        /// <summary>
        /// Saves object to a ConfigureAPI tree builder
        /// </summary>
        /// <param name="builder">Builder</param>
        internal void Save(XmlBuilder builder)
        {
            builder.BeginAttrElement("Link", "machine", Machine);
            _logLevel.Save("Level", builder);
            builder.EndElement();
        }

        /// <summary>
        /// Converts XML configuration node into internal representation
        /// </summary>
        /// <param name="loader">XML reader</param>
        /// <param name="parent">Parent element</param>
        internal void Load(XmlLoader loader, Links parent)
        {
            Parent = parent;
            // A missing machine attribute becomes an empty string.
            Machine = loader.AttributeValue("machine", string.Empty);

            if (loader.SelectElement("Level"))
            {
                LogLevel level = new LogLevel();
                level.Load("", loader);
                _logLevel = level;
                loader.UnselectElement();
            }
            else
            {
                // A Link element without a Level child is the older format; the flag lets the
                // caller detect that the file needs rewriting, and the level stays Information.
                _updated = true;
            }
        }

        /// <summary>
        /// Tells if configuration format pre-dates this class and must be updated
        /// </summary>
        /// <returns>Value of the flag</returns>
        internal bool IsUpdated()
        {
            return _updated;
        }
    }
}
