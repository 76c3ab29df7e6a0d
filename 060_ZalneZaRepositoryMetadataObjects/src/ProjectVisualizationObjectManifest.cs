/*
 * Holds a visualization object's manifest and converts it to and from XML. Load reads the
 * localizable Name and Description, then Version, Author and MainJavaScript, and adds one
 * parameter for each child of an optional Parameters element. When validate is true, a missing or
 * empty Version, Author or MainJavaScript raises a format exception. Save writes the same fields
 * under a WebExtensionManifest root.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.Xml;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ProjectVisualizationObjectManifest
    {
        /// <summary>
        /// The list is created here and has a private setter, so Parameters is never null and
        /// callers change only its contents.
        /// </summary>
        public ProjectVisualizationObjectManifest()
        {
            Parameters = new List<ProjectVisualizationObjectParameter>();
        }

        private LocalizableString _name;

        public string Name
        {
            // Returns null until a value has been set or loaded.
            get { return _name?.Value; }
            set
            {
                // The LocalizableString is created on first assignment, so setting a name works on
                // a manifest that was never loaded.
                if (_name == null)
                    _name = new LocalizableString();
                _name.Value = value;
            }
        }

        private LocalizableString _description;

        public string Description
        {
            get { return _description?.Value; }
            set
            {
                if (_description == null)
                    _description = new LocalizableString();
                _description.Value = value;
            }
        }

        public Version Version { get; set; }

        public string Author { get; set; }

        public string JavaScriptEntryPoint { get; set; }

        public List<ProjectVisualizationObjectParameter> Parameters { get; private set; }

        public void Load(string xml, bool validate = true)
        {
            var loader = new XmlLoader(xml);

            // Each Load replaces the name and description with fresh instances, so earlier values
            // are dropped.
            _name = new LocalizableString();
            _name.Load(loader, "Name", validate);

            _description = new LocalizableString();
            _description.Load(loader, "Description", validate);

            // When validate is false, a missing version is tolerated and loading continues with
            // the remaining elements.
            if (!loader.ReadElement<Version>("Version", value => Version = value) || Version == null)
            {
                if (validate)
                    throw new ProjectVisualizationObjectFormatException(GetType(), Strings_Exceptions.Exp_LoadVisualizationObject_MissingVersion);
            }

            if (!loader.ReadElement<string>("Author", value => Author = value) || String.IsNullOrEmpty(Author))
            {
                if (validate)
                    throw new ProjectVisualizationObjectFormatException(GetType(), Strings_Exceptions.Exp_LoadVisualizationObject_MissingAuthor);
            }

            if (!loader.ReadElement<string>("MainJavaScript", value => JavaScriptEntryPoint = value) || String.IsNullOrEmpty(JavaScriptEntryPoint))
            {
                if (validate)
                    throw new ProjectVisualizationObjectFormatException(GetType(), Strings_Exceptions.Exp_LoadVisualizationObject_MissingJavascript);
            }

            // Parameters is optional even when validating. Each parameter reads its own content
            // from the selected element, and UnselectElement pairs with SelectElement.
            if (loader.SelectElement("Parameters"))
            {
                loader.ForEachChildElement(() =>
                {
                    var parameter = new ProjectVisualizationObjectParameter();
                    parameter.Load(loader, validate);
                    Parameters.Add(parameter);
                });

                loader.UnselectElement();
            }
        }

        public string Save()
        {
            var builder = new XmlBuilder("WebExtensionManifest");
            // A name or description never set nor loaded is left out, as Load reads a missing element.
            if (_name != null)
                _name.Save(builder, "Name");
            if (_description != null)
                _description.Save(builder, "Description");
            builder.AddElement("Version", Version);
            builder.AddElement("Author", Author);
            builder.AddElement("MainJavaScript", JavaScriptEntryPoint);
            // The Parameters element is always written, even when the list is empty.
            builder.BeginElement("Parameters");
            foreach (var parameter in Parameters)
            {
                parameter.Save(builder);
            }
            builder.EndElement();
            return builder.Result;
        }

        public override string ToString()
        {
            // A Name "Chart" with Version 1.2 gives "Chart (1.2)". With neither set, this gives
            // "<empty> (0.0)".
            return String.Format("{0} ({1})", Name ?? "<empty>", Version ?? new Version());
        }
    }
}
