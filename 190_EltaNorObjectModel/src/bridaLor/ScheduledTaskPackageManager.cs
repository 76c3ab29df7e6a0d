/*
 * Exports and imports scheduled tasks as packages of version 1 with content type CommandLineTask.
 * AddForExport marks the content type and then hands the task to the base export. Manifest
 * descriptors are made only for IScheduledTask objects, or for manifest nodes named by
 * ScheduledTaskDescriptor; anything else gets null. IsValidContent accepts a package only if its
 * content type is CommandLineTask.
 */
using System;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class ScheduledTaskPackageManager : PackageManager
    {
        public ScheduledTaskPackageManager(AlnoLix.ObjectModel.IProject project) :
            base(project)
        {
            this.PackageVersion = 1;
        }

        public ScheduledTaskPackageManager(AlnoLix.ObjectModel.IProject project, string xml, EltaNor.Common.IImportCallback callback, ReportingImportOptions option) :
            base(project, xml, callback, option)
        {
            this.PackageVersion = 1;
        }

        public void AddForExport(IScheduledTask task)
        {
            Content = Common.ContentType.CommandLineTask;
            AddForExportInternal(task);
        }

        protected override Common.ManifestObjectDescriptor CreateManifestDescriptor(AlnoLix.ObjectModel.IRepositoryObject ro)
        {
            if(ro is IScheduledTask)
                return new ScheduledTaskDescriptor(ro.ID, (ro as IScheduledTask).LocalizedName);

            return null;
        }

        protected override Common.ManifestObjectDescriptor CreateManifestDescriptor(string nodeName)
        {
            // The comparison is ordinal and case-sensitive. The descriptor made for reading starts
            // with an empty id and a null name.
            if (string.Compare(nodeName, ScheduledTaskDescriptor.ManifestIdentifier) == 0)
                return new ScheduledTaskDescriptor(Guid.Empty, null);

            return null;
        }

        protected override bool IsValidContent()
        {
            return Content == Common.ContentType.CommandLineTask;
        }

        public class ScheduledTaskDescriptor : Common.ManifestObjectDescriptor
        {
            internal ScheduledTaskDescriptor(Guid id, string uniqueName) :
                base(id, uniqueName)
            {
            }

            /// <summary>
            /// Both the node-name check on read and DescriptorName on write use this one
            /// identifier, so the two always match.
            /// </summary>
            internal static string ManifestIdentifier { get { return "ScheduledTask"; } }

            protected override string DescriptorName
            {
                get { return ManifestIdentifier; }
            }
        }
    }
}
