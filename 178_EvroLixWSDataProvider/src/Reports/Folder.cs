/*
 * Represents a folder node of the report hierarchy, holding child folders and reports, and maps it
 * to nested XML recursively. After the shared ReportObject fields, Load reads the Type attribute.
 * It then creates one Folder per child of a Folders element and one Report per child of a Reports
 * element, and each child loads itself through LoadInternal. Save mirrors this and writes each
 * section only when its list is non-empty.
 */
using QuateTo.Tools.Xml;
using System.Collections.Generic;
using System;
namespace EvroLix.WSDataProvider.Reports
{
    public class Folder : ReportObject
    {
        public Folder()
        {
            this.Type = FolderType.Unknown;
            this.Folders = new List<Folder>();
            this.Reports = new List<Report>();
        }

        public FolderType Type { get; set; }

        public List<Folder> Folders { get; private set; }

        public List<Report> Reports { get; private set; }

        protected override void Load(XmlLoader loader)
        {
            base.Load(loader);

            loader.ReadAttribute<FolderType>("Type", value => this.Type = value);
            if (loader.SelectElement("Folders") == true)
            {
                Folder folder = null;
                loader.ForEachChildElement(() =>
                {
                    folder = new Folder();
                    this.Folders.Add(folder);
                    // LoadInternal checks that the element name matches Folder, then recurses into
                    // this method for deeper levels.
                    folder.LoadInternal(loader);
                });

                loader.UnselectElement();
            }

            if (loader.SelectElement("Reports") == true)
            {
                Report book = null;
                loader.ForEachChildElement(() =>
                {
                    book = new Report();
                    this.Reports.Add(book);
                    book.LoadInternal(loader);
                });

                loader.UnselectElement();
            }
        }

        protected override void Save(XmlBuilder builder)
        {
            base.Save(builder);

            builder.AddAttribute<FolderType>("Type", this.Type);

            if (this.Folders.Count > 0)
            {
                builder.BeginElement("Folders");
                foreach (var item in this.Folders)
                {
                    // SaveInternal with the shared builder opens an element named after the
                    // child's type, writes it and closes it, so the output nests one Folder
                    // element per level.
                    item.SaveInternal(builder);
                }
                builder.EndElement();
            }

            if (this.Reports.Count > 0)
            {
                builder.BeginElement("Reports");
                foreach (var item in this.Reports)
                {
                    item.SaveInternal(builder);
                }
                builder.EndElement();
            }
        }
    }
}
