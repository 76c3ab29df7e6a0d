/*
 * Extends a Report with the unique names of its variables, and groups several such reports into a
 * collection that loads and saves them as consecutive child elements. ReportMetadata reads and
 * writes the base Report data first. It then handles a Variables element holding one child per
 * variable, with the variable's name in a UniqueName attribute.
 */
using System;
using System.Collections.Generic;

namespace EvroLix.WSDataProvider.Reports
{
    public class ReportMetadata : Report
    {
        public ReportMetadata()
        {
            this.Variables = new List<string>();
        }

        public List<string> Variables
        {
            get;
            private set;
        }

        protected override void Load(QuateTo.Tools.Xml.XmlLoader loader)
        {
            base.Load(loader);

            if (loader.SelectElement("Variables"))
            {
                loader.ForEachChildElement(
                    delegate
                    {
                        // unique_name starts as null, so a child whose UniqueName callback does
                        // not run adds null to Variables.
                        String unique_name = null;
                        loader.ReadAttribute<String>("UniqueName", value => { unique_name = value; });
                        Variables.Add(unique_name);
                    });
                loader.UnselectElement();
            }
        }

        protected override void Save(QuateTo.Tools.Xml.XmlBuilder builder)
        {
            base.Save(builder);

            // Load accepts a missing Variables element, but Save always writes it, even when the
            // list is empty.
            builder.BeginElement("Variables");
            foreach (string variable in this.Variables)
            {
                builder.AddElement<String>("Variable", "UniqueName", variable);
            }
            builder.EndElement();
        }
    }

    public class ReportMetadatas : XmlObject
    {
        public ReportMetadatas()
        {
            this.Reports = new List<ReportMetadata>();
        }

        public Int32 Count 
        {
            get
            {
				return this.Reports.Count;
            }
        }

        public List<ReportMetadata> Reports 
		{
            get; 
            private set;
        }

        protected override void Load(QuateTo.Tools.Xml.XmlLoader loader)
        {
            // Each child element of the current element becomes one ReportMetadata; existing
            // entries are kept and new ones appended.
            loader.ForEachChildElement(
                delegate
                {
                    ReportMetadata report = new ReportMetadata();
                    report.LoadInternal(loader);

                    this.Reports.Add(report);
                });
        }

        protected override void Save(QuateTo.Tools.Xml.XmlBuilder builder)
        {
            foreach (ReportMetadata report in this.Reports)
            {
                report.SaveInternal(builder);
            }
        }
    }
}
