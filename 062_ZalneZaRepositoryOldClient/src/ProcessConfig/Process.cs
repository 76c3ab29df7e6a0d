using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Xml;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.OldClient.ProcessConfig
{
    public class Process
    {
        #region Private Fields

        private string _name;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the name null until Load fills it in.
        /// </summary>
        internal Process() { }

        internal Process(string name, string description)
        {
            Name = name;
            Description = description;
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
            set
            {
                // Null, empty and whitespace-only names are rejected; the value is stored
                // untrimmed.
                if (value.IsNullOrEmptyAfterTrim())
                {
                    ArgumentValidator.IsNotNullOrWhiteSpace("value", value);
                }
                else
                {
                    _name = value;
                }
            }
        }

        public string Description { get; set; }

        #endregion

        #region Persistence

        internal void Save(XmlBuilder builder)
        {
            // Writes Name before Description, the same order Load reads them in.
            builder.BeginElement("Service");

            builder.AddElement("Name", _name);
            builder.AddElement("Description", Description);

            builder.EndElement();
        }

        internal void Load(XmlLoader loader)
        {
            // Reads straight into the field, so the Name setter's check does not run here.
            loader.ReadElement("Name", out _name);
            loader.ReadElement("Description", delegate(string value) { this.Description = value; });
        }

        #endregion
    }
}
