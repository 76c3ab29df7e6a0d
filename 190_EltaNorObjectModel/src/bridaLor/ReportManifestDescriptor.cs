/*
 * Manifest descriptor for a report that records its report type and whether it has user variables,
 * alongside the id and unique name kept by the base class. Both values are set by the constructor
 * and have private setters. SaveInternal writes them as "Type" and "HasUserVariables" XML
 * attributes under the "Report" descriptor name, and LoadInternal reads them back through loader
 * callbacks.
 */
using QuateTo.Tools.Xml;
using System;

using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor.Engine;

namespace EltaNor.ObjectModel.bridaLor
{
    public sealed class ReportManifestDescriptor : ManifestObjectDescriptor
    {
        internal ReportManifestDescriptor(Guid id, string uniqueName, ReportType type, bool hasUserVariables)
            : base(id, uniqueName)
        {
            Type = type;
            HasUserVariables = hasUserVariables;
        }

        public ReportType Type { get; private set; }
        public bool HasUserVariables { get; private set; }

        internal static string ManifestIdentifier { get { return "Report"; } }
        protected override string DescriptorName { get { return ManifestIdentifier; } }

        protected override void SaveInternal(XmlBuilder builder)
        {
            builder.AddAttribute<ReportType>("Type", Type);
            builder.AddAttribute<bool>("HasUserVariables", HasUserVariables);
        }

        protected override void LoadInternal(XmlLoader loader)
        {
            loader.ReadAttribute<ReportType>("Type", (ReportType value) => { Type = value; });
            loader.ReadAttribute<bool>("HasUserVariables", (bool value) => { HasUserVariables = value; });
        }
    }
}
