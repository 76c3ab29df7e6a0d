/*
 * Wraps an Alea so it can be written to and read from a project content package. The outer class
 * keeps a snapshot of the Alea's id, name and description, taken either from a live Alea or from
 * the package XML, and writes it back as an "Alea" element. On import, the base class's Import
 * uses FindObject or CreateNewObject to get a target. ImportToObject then copies the description
 * onto it, stamps the package's content properties and updates it. The nested adapter maps the
 * generic content-object interface onto the Alea's project-content fields and permissions.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.ContentPackages;

using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.ContentPackages.ContentObjects
{
    internal sealed class AleaContent : ContentObjectBase<Alea>
    {
        #region Class AleaContentObject

        /// <summary>
        /// Each property reads or writes the wrapped Alea directly, so setting Name or ContentId
        /// here changes the live object.
        /// </summary>
        private class AleaContentObject : ContentObjectDataBase<Alea>, IContentObject<Alea>
        {
            #region Constructor

            public AleaContentObject(Alea dataObject) : base(dataObject)
            {
            }

            #endregion

            #region Public Members

            public string Name
            {
                get
                {
                    return this.DataObject.Name;
                }
                set
                {
                    this.DataObject.Name = value;
                }
            }

            public ObjectId ContentId
            {
                get
                {
                    return this.DataObject.ProjectContentID;
                }
                set
                {
                    this.DataObject.ProjectContentID = value;
                }
            }

            public bool IsContentProtected
            {
                get
                {
                    return this.DataObject.IsProjectContentProtected;
                }
                set
                {
                    this.DataObject.IsProjectContentProtected = value;
                }
            }

            public ProjectContentState ContentState
            {
                get
                {
                    return this.DataObject.ProjectContentState;
                }
                set
                {
                    this.DataObject.ProjectContentState = value;
                }
            }

            /// <summary>
            /// An Alea with no Initializer yields an empty list rather than null, so callers can
            /// enumerate without checking.
            /// </summary>
            public override IEnumerable<DataObjectBase> SubObjects
            {
                get
                {
                    if (this.DataObject.Initializer == null)
                    {
                        return new List<DataObjectBase>();
                    }
                    return this.DataObject.Initializer.InitializedObjects;
                }
            }

            /// <summary>
            /// Creating or renaming needs Edit on the owning project, because a new Alea is added
            /// to that project's collection.
            /// </summary>
            public bool CheckCreatePermission()
            {
                return this.DataObject.Project.GetInheritedPermission(PermissionID.ObjectPermission.Edit);
            }

            /// <summary>
            /// Overwriting needs both Edit and Administer on the existing Alea itself.
            /// </summary>
            public bool CheckOverwritePermission()
            {
                return this.DataObject.GetInheritedPermission(PermissionID.ObjectPermission.Edit)
                    && this.DataObject.GetInheritedPermission(PermissionID.ObjectPermission.Administer);
            }

            /// <summary>
            /// Skip is always permitted, so the non-service resolution list always includes Skip.
            /// </summary>
            public bool CheckSkipPermission()
            {
                return true;
            }

            #endregion
        }

        #endregion

        #region Constructor

        public AleaContent(Alea alea, ProjectContentPackage contentPackage)
            : base(contentPackage)
        {
            this.Parent = alea.Project;
            this.Id = alea.Id;
            this.Name = alea.Name;
            this.Description = alea.Description;
            // A live Alea already supplies every field, so the snapshot counts as loaded without
            // further checks.
            this.IsLoaded = true;
        }

        public AleaContent(ProjectContentPackageLoader xmlLoader, Project project, ProjectContentPackage contentPackage)
            : base(contentPackage)
        {
            this.Parent = project;
            bool hasElement;
            using (xmlLoader.SelectElement("Alea", out hasElement))
            {
                // Without an "Alea" element, Name, Id and Description stay unset and IsLoaded
                // stays false.
                if (hasElement)
                {
                    // A content name on the package takes precedence over the element's Name
                    // attribute.
                    this.Name = contentPackage.ProjectContentName ?? xmlLoader.ReadNameAttribute("Name", this.ContentObjectType);
                    this.Id = xmlLoader.ReadRequiredAttribute<ObjectId>("Id");
                    this.Description = xmlLoader.ReadRequiredElement<string>("Description");

                    this.IsLoaded = true;
                }
            }
        }

        #endregion

        #region Properties

        public bool IsLoaded
        {
            get;
            private set;
        }

        public Project Parent
        {
            get;
            private set;
        }

        public string Description
        {
            get;
            private set;
        }

        public override Common.Metadata.ObjectDescriptor ContentObjectType
        {
            get
            {
                return Common.Metadata.ObjectDescriptors.Alea;
            }
        }

        #endregion

        #region Export to Xml

        /// <summary>
        /// This layout must match what the XML constructor reads: Id and Name as attributes,
        /// Description as a child element.
        /// </summary>
        protected override void ExportToXml(ProjectContentPackageBuilder xmlBuilder)
        {
            xmlBuilder.BeginElement("Alea");
            xmlBuilder.AddAttribute<ObjectId>("Id", this.Id);
            xmlBuilder.AddAttribute<string>("Name", this.Name);
            xmlBuilder.AddElement<string>("Description", this.Description);
            xmlBuilder.EndElement();
        }

        #endregion

        #region Import from Xml

        /// <summary>
        /// Checkout is skipped for objects that are already checked out, new or initial. Passing
        /// true marks the Alea protected only when the package has a content id.
        /// </summary>
        protected override void ImportToObject(IContentObject<Alea> alea)
        {
            this.Checkout(alea.DataObject);
            alea.DataObject.Description = this.Description;

            this.SetContentProperties(alea, true);

            // Update
            alea.Update();
        }

        /// <summary>
        /// The name is assigned directly, without RegisterNewObjectName. Conflict resolution
        /// renames the new object afterwards through ChangeObjectName.
        /// </summary>
        protected override IContentObject<Alea> CreateNewObject()
        {
            IContentObject<Alea> newAlea = new AleaContentObject(this.Parent.Aleas.Add());
            newAlea.Name = this.Name;
            return newAlea;
        }

        /// <summary>
        /// Returning null for an unknown name lets the base class choose between reusing and
        /// creating, and lets it accept a proposed new name.
        /// </summary>
        protected override IContentObject<Alea> FindObject(string name)
        {
            if (!this.Parent.Aleas.ContainsName(name))
            {
                return null;
            }
            return new AleaContentObject(this.Parent.Aleas[name]);
        }

        #endregion
    }
}
