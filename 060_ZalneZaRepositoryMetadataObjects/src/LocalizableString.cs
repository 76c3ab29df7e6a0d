using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Xml;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a text that can be localized in multiple languages.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal class LocalizableString
    {
        private readonly Dictionary<CultureInfo, string> _texts;

        private string _primaryText;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizableString"/> class.
        /// </summary>
        public LocalizableString()
        {
            _texts = new Dictionary<CultureInfo, string>();
        }

        /// <summary>
        /// Gets or sets the value in the current culture.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value
        {
            get
            {
                // The first non-blank value ever set or loaded as a single element wins over every
                // culture, so later sets in other cultures never change what this getter returns;
                // a later set in the culture that supplied it replaces it.
                if (_primaryText != null)
                    return _primaryText;
                // Falls back to the current user's culture; returns null when no text exists for
                // it.
                string text;
                _texts.TryGetValue(UserContext.Culture, out text);
                return text;
            }
            set
            {
                // Blank input is ignored rather than clearing the text, so a value once set cannot
                // be removed through this setter.
                if (string.IsNullOrWhiteSpace(value))
                    return;
                string current;
                if (_primaryText == null ||
                    (_texts.TryGetValue(UserContext.Culture, out current) && current == _primaryText))
                    _primaryText = value;
                _texts.AddOrUpdate(UserContext.Culture, value);
            }
        }

        /// <summary>
        /// Loads the object from the specified XML element
        /// </summary>
        /// <param name="loader">The loader.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="validate">if set to <c>true</c> [validate].</param>
        /// <exception cref="ProjectVisualizationObjectFormatException"></exception>
        public void Load(XmlLoader loader, string elementName, bool validate)
        {
            if (loader.SelectElement(elementName))
            {
                // More than one node is read as one child element per culture, named by culture; a
                // single node is the plain primary text.
                if (loader.NodesCount > 1)
                    loader.ForEachChildElement(delegate
                    {
                        string text;
                        loader.ReadElement(out text);
                        if (string.IsNullOrWhiteSpace(text))
                            return;
                        // Children whose names are not a known, supported culture are skipped
                        // silently, as are blank texts.
                        var cultureInfo = CultureHelper.SafeFind(loader.NodeName);
                        if (cultureInfo != null && Languages.IsSupported(cultureInfo))
                            _texts.Add(cultureInfo, text);
                    });
                else
                {
                    loader.ReadElement(out _primaryText);
                    if (string.IsNullOrWhiteSpace(_primaryText))
                        _primaryText = null;
                }
                loader.UnselectElement();
            }
            // Validation only fails when neither a culture text nor a primary text was found,
            // including when the element is absent.
            if (validate && _texts.Count == 0 && _primaryText == null)
                throw new ProjectVisualizationObjectFormatException(GetType(),
                    "{0} element is missing or it does not contain any valid value.");
        }

        /// <summary>
        /// Saves the object to the specified XML element.
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="elementName">Name of the element.</param>
        public void Save(XmlBuilder builder, string elementName)
        {
            // With one culture or none, the primary text is written as a single plain element;
            // with none and no primary text, First throws.
            if (_texts.Count > 1)
            {
                builder.BeginElement(elementName);
                foreach (var keyValuePair in _texts)
                    builder.AddElement(keyValuePair.Key.Name, keyValuePair.Value);
                builder.EndElement();
            }
            else
                builder.AddElement(elementName, _primaryText ?? _texts.Values.First());
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return Value != null ? Value : "<empty>";
        }
    }
}
