/*
 * Holds the assembly path and class name of a custom log sink and moves them to and from XML
 * through XmlBuilder and XmlLoader. The public constructor and the setters reject blank values.
 * The internal parameterless constructor, DeepCopy and Load write the fields directly, so a loaded
 * or copied instance can hold values the setters would refuse.
 */
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Xml;

namespace AlnoLix.Tools.Configuration
{
    /// <summary>
    /// Settings of the custom log sink: the assembly and the class of a logger that
    /// AlnoLix.Tools.Log.CustomSink loads.
    /// </summary>
    public class CustomSink
    {
        private string _assemblyPath;
        private string _assemblyClassName;

        internal CustomSink()
        {
        }

        public CustomSink(string assemblyPath, string className)
        {
            AssemblyPath = assemblyPath;
            AssemblyClassName = className;
        }

        public string AssemblyPath
        {
            get { return _assemblyPath; }
            set
            {
                // A value that IsNullOrEmptyAfterTrim flags throws InvalidFileOrPathNameException
                // and leaves the old path in place.
                if (value.IsNullOrEmptyAfterTrim())
                    throw new InvalidFileOrPathNameException();
                _assemblyPath = value;
            }
        }

        public string AssemblyClassName
        {
            get { return _assemblyClassName; }
            set
            {
                if (value.IsNullOrEmptyAfterTrim())
                    throw new ValueIsNullOrEmptyException();
                _assemblyClassName = value;
            }
        }

        internal CustomSink DeepCopy()
        {
            return new CustomSink { _assemblyPath = _assemblyPath, _assemblyClassName = _assemblyClassName };
        }

        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement("CustomSink");
            builder.AddElement("AssemblyPath", _assemblyPath);
            builder.AddElement("AssemblyClassName", _assemblyClassName);
            builder.EndElement();
        }

        /// <summary>False when the file holds no custom sink.</summary>
        internal bool Load(XmlLoader loader)
        {
            // Without a CustomSink element nothing is read and both fields keep their values. With
            // one, the result is true only for a non-blank path, whatever the class name holds.
            if (!loader.SelectElement("CustomSink")) return false;
            loader.ReadElement("AssemblyPath", out _assemblyPath);
            loader.ReadElement("AssemblyClassName", out _assemblyClassName);
            loader.UnselectElement();
            return !_assemblyPath.IsNullOrEmptyAfterTrim();
        }
    }
}
