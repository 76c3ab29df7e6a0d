/*
 * Extends the XML reader used for content packages with helpers for required and optional reads
 * that throw package exceptions naming the missing item and the current node. Name reads are
 * passed through the owning package, so names already queued for renaming come back as their
 * temporary ids.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Xml;
using ZalneZa.Common.Application;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Common.Content;
using ZalneZa.Common.Content.Import;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Resources;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Content.Export;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.ContentPackages.ContentObjects;

namespace ZalneZa.Repository.Metadata.ContentPackages
{
    internal class ProjectContentPackageLoader : XmlLoader
    {
        private ProjectContentPackage _contentPackage;
        public ProjectContentPackageLoader(string xml, ProjectContentPackage contentPackage)
            : base(xml)
        {
            _contentPackage = contentPackage;
        }

        public ProjectContentPackageLoader(string xml, Boolean loadVersion, ProjectContentPackage contentPackage)
            : base(xml, loadVersion)
        {
            _contentPackage = contentPackage;
        }


        public IDisposable SelectElement(string elementName, out Boolean selected)
        {
            // When the reader is already on the requested node, no new scope is opened and null is
            // returned; disposing null in a using block does nothing.
            if (IsAtNode(elementName))
            {
                selected = true;
                return null;
            }
            else
            {
                return SelectAutoElement(elementName, out selected);
            }
        }

        public IDisposable SelectRequiredElement(string elementName)
        {
            IDisposable scope = null;
            Boolean result;

            if (!IsAtNode(elementName))
            {
                scope = SelectAutoElement(elementName, out result);
                // A missing element throws PackageFormatException with the element name and the
                // current node name. When the reader is already on the node, the method returns
                // null without throwing.
                if (!result)
                {
                    throw new PackageFormatException(this.GetType(),
                        StringExtender.RFormat(Strings_Exceptions.Exp_Import_CannotFindXmlElement, elementName, NodeName));
                }
            }

            return scope;
        }

        public T ReadRequiredAttribute<T>(string attributeName)
        {
            T value;
            if (!ReadAttribute<T>(attributeName, out value))
            {
                throw new PackageFormatException(this.GetType(),
                    StringExtender.RFormat(Strings_Exceptions.Exp_Import_CannotReadXmlAttribute, attributeName, NodeName));
            }

            return value;
        }

        public T ReadRequiredElement<T>(string elementName)
        {
            T value;
            if (!ReadElement<T>(elementName, out value))
            {
                throw new PackageFormatException(this.GetType(),
                    StringExtender.RFormat(Strings_Exceptions.Exp_Import_CannotReadXmlElement, elementName, NodeName));
            }

            return value;
        }

        public void ReadOptionalElement<T>(string elementName, Action<T> setter)
        {
            T value;

            // The setter is called only when the element could be read, so the target keeps its
            // current value otherwise.
            if (ReadElement<T>(elementName, out value))
            {
                setter(value);
            }
        }

        public void ReadOptionalElement<T>(string elementName, Action<T> setter, T defaultValue)
        {
            T value;

            // Unlike the overload above, the setter is always called, with the default value
            // whenever the element is absent or unreadable.
            if (!ReadElement<T>(elementName, out value))
            {
                value = defaultValue;
            }

            setter(value);
        }

        public string ReadNameAttribute(string attributeName, ObjectDescriptor objectType)
        {
            string value = ReadRequiredAttribute<string>(attributeName);

            // Attributes that are present but empty or whitespace are rejected as content errors,
            // separately from missing ones, which ReadRequiredAttribute reports as format errors.
            if (String.IsNullOrWhiteSpace(value))
            {
                throw new PackageContentException(GetType(), 
                    StringExtender.RFormat(Strings_Exceptions.Exp_Import_AttributeCannotBeEmpty, attributeName, NodeName));
            }

            // Maps a name queued for renaming to its temporary id; any other name is returned as
            // read.
            return _contentPackage.GetTemporaryObjectName(value, objectType);
        }

        public string ReadNameElement(string elementName, ObjectDescriptor objectType)
        {
            string value = ReadRequiredElement<string>(elementName);

            if (String.IsNullOrWhiteSpace(value))
            {
                throw new PackageContentException(GetType(),
                    StringExtender.RFormat(Strings_Exceptions.Exp_Import_ElementCannotBeEmpty, elementName, NodeName));
            }

            return _contentPackage.GetTemporaryObjectName(value, objectType);
        }

        public Boolean ContainsElement(String elementName)
        {
            if (IsAtNode(elementName))
            {
                return true;
            }

            Boolean result;
            // The scope is disposed before returning, so the caller gets only the answer and no
            // open selection.
            using (SelectAutoElement(elementName, out result))
            {
                return result;
            }
        }
    }

}
