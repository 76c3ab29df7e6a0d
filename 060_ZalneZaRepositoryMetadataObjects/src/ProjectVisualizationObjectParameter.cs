using ZalneZa.Common.Xml;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a configurable parameter of a visual object.
    /// </summary>
    public class ProjectVisualizationObjectParameter
    {
        private LocalizableString _caption;

        private LocalizableString _description;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectVisualizationObjectParameter"/> class.
        /// </summary>
        public ProjectVisualizationObjectParameter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectVisualizationObjectParameter"/> class.
        /// </summary>
        /// <param name="uniqueName">The unique name.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="description">The description.</param>
        public ProjectVisualizationObjectParameter(string uniqueName, string caption, string description)
        {
            UniqueName = uniqueName;
            Caption = caption;
            Description = description;
        }

        /// <summary>
        /// Gets the unique name.
        /// </summary>
        /// <value>
        /// The unique name.
        /// </value>
        public string UniqueName { get; private set; }

        /// <summary>
        /// Gets the caption.
        /// </summary>
        /// <value>
        /// The caption.
        /// </value>
        public string Caption
        {
            // Both getters return null until a value is set or Load runs.
            get { return _caption == null ? null : _caption.Value; }
            set
            {
                if (_caption == null)
                    _caption = new LocalizableString();
                _caption.Value = value;
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get { return _description == null ? null : _description.Value; }
            set
            {
                if (_description == null)
                    _description = new LocalizableString();
                _description.Value = value;
            }
        }

        /// <summary>
        /// Loads the specified loader.
        /// </summary>
        /// <param name="loader">The loader.</param>
        /// <param name="validate">if set to <c>true</c> validate the element.</param>
        /// <exception cref="ProjectVisualizationObjectFormatException">
        /// </exception>
        internal void Load(XmlLoader loader, bool validate)
        {
            // Without validation, a wrong node name is ignored and reading goes on from the
            // current node.
            if (!loader.IsAtNode("Parameter"))
                if (validate)
                    throw new ProjectVisualizationObjectFormatException(GetType(),
                        Strings_Exceptions.Exp_LoadVisualizationObject_MissingParameter, loader.NodeName);
            // With validation, a missing or empty UniqueName attribute fails; without it,
            // UniqueName can stay null.
            if (!loader.ReadAttribute<string>("UniqueName", delegate(string value)
            {
                UniqueName = value;
            }) || string.IsNullOrEmpty(UniqueName))
                if (validate)
                    throw new ProjectVisualizationObjectFormatException(GetType(),
                        Strings_Exceptions.Exp_LoadVisualizationObject_MissingNameParameter);
            // Loading replaces any caption or description set earlier rather than merging the
            // texts.
            _caption = new LocalizableString();
            _caption.Load(loader, "Caption", validate);
            _description = new LocalizableString();
            _description.Load(loader, "Description", validate);
        }

        /// <summary>
        /// Saves the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement("Parameter");
            builder.AddAttribute("UniqueName", UniqueName);
            // Caption and description must exist; a parameter made with the default constructor
            // and never loaded or assigned fails here.
            _caption.Save(builder, "Caption");
            _description.Save(builder, "Description");
            builder.EndElement();
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // May return null when no caption is available for the current culture.
            return Caption;
        }
    }
}
