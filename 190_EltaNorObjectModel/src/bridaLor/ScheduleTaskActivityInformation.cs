using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.ObjectModel.Resources;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Represents a data type for loading and saving a schedule activity.
    /// </summary>
    public sealed class ScheduleTaskActivityInformation : XmlSetting
    {
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleTaskActivityInformation"/> class.
        /// </summary>
        public ScheduleTaskActivityInformation()
        {
            // Only this constructor creates the list; the xml constructor relies on LoadDefaults
            // to create it.
            this.Reports = new List<String>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleTaskActivityInformation"/> class from the xml representing the schedule.
        /// </summary>
        /// <param name="xml">The schedule xml.</param>
        internal ScheduleTaskActivityInformation(string xml):base(xml)
        {}
        #endregion

        /// <summary>
        /// Gets or sets the output format.
        /// </summary>
        /// <value>The output format.</value>
        public ScheduleOutputFormat OutputFormat { get; set; }

        /// <summary>
        /// Gets or sets the recipients.
        /// </summary>
        /// <value>The recipients.</value>
        public String Recipients { get; set; }

        /// <summary>
        /// Gets or sets the target directory.
        /// </summary>
        /// <value>The target directory.</value>
        public String TargetDirectory { get; set; }

        /// <summary>
        /// Gets or sets the reports.
        /// </summary>
        /// <value>The reports.</value>
        public List<String> Reports { get; private set; }

        /// <summary>
        /// Loads the settings.
        /// </summary>
        protected override void LoadDefaults()
        {
            // Resets every field before loading so values absent from the xml do not keep old
            // data.
            Recipients = null;
            TargetDirectory = null;
            OutputFormat = ScheduleOutputFormat.Unknown;
            // Reports has a private setter, so the existing list instance is cleared rather than
            // replaced when present.
            if (Reports == null)
                Reports = new List<string>();
            else
                Reports.Clear();
        }

        /// <summary>
        /// Loads the specified loader.
        /// </summary>
        /// <param name="loader">The loader.</param>
        protected override bool Load(XmlLoader loader)
        {
            // Each element is applied only through its callback, so a missing element leaves the
            // default from LoadDefaults.
            loader.ReadElement<ScheduleOutputFormat>("OutputFormat", (value) => { OutputFormat = value; });
            loader.ReadElement<string>("Recipients", (value) => { Recipients = value; });
            loader.ReadElement<string>("TargetDirectory", (value) => { TargetDirectory = value; });
            // Report names are stored as one ';'-separated string, e.g. "A;B" gives two entries;
            // an empty value adds none, but names containing ';' split apart.
            loader.ReadElement<string>("Reports", (value) => { if(!String.IsNullOrEmpty(value)) Reports.AddRange(value.Split(';')); });

            return true;
        }

        /// <summary>
        /// Saves the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        protected override void Save(XmlBuilder builder)
        {
            builder.AddElement<ScheduleOutputFormat>("OutputFormat", OutputFormat);
            builder.AddElement<string>("Recipients", Recipients);
            builder.AddElement<string>("TargetDirectory", TargetDirectory);
            // An empty list is saved as an empty string, which Load reads back as no reports.
            builder.AddElement<string>("Reports", String.Join(";", Reports));
        }
    }
}
