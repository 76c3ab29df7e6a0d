/*
 * Represents one node in a tree of hierarchy members for an element browser and maps it to and
 * from XML through the QuateTo loader and builder. NodeID, UniqueName and Caption are stored as
 * attributes, and the rest of the state is stored as child elements. Child members are nested
 * recursively under an optional Children element. GetDummyNode builds a placeholder node, flagged
 * by IsDummy, whose numeric fields are -1.
 */
using System;
using System.Collections.Generic;

namespace EvroLix.WSDataProvider.PropertyBags.ElementBrowser
{
    public class Member : XmlObject
    {
        #region Constructors

        /// <summary>
        /// Children starts empty with room for 32 entries, so small child lists do not resize.
        /// </summary>
        public Member()
        {
            Children = new List<Member>(32);
        }

        #endregion

        public string Caption
        {
            get;
            set;
        }

        /// <summary>
        /// Load appends to Children without clearing it, so loading into a used instance keeps its
        /// old children. Each child is fully loaded, recursively, before it is added.
        /// </summary>
        protected override void Load(QuateTo.Tools.Xml.XmlLoader loader)
        {
            loader.ReadAttribute<Int32>("NodeID", value => { this.NodeID = value; });
            loader.ReadAttribute<String>("UniqueName", value => { this.UniqueName = value; });
            loader.ReadAttribute<String>("Caption", value => { this.Caption = value; });
            loader.ReadElement<Int32>("Level", value => { this.Level = value; });
            loader.ReadElement<bool>("Expanded", value => { this.Expanded = value; });
            loader.ReadElement<bool>("Selected", value => { this.Selected = value; });
            loader.ReadElement<bool>("IsDummy", value => { this.IsDummy = value; });
            loader.ReadElement<String>("ParentUniqueName", value => { this.ParentUniqueName = value; });
            loader.ReadElement<Int32>("ParentLevel", value => { this.ParentLevel = value; });
            loader.ReadElement<Int32>("ParentNodeID", value => { this.ParentNodeID = value; });
            loader.ReadElement<bool>("HasChildren", value => { this.HasChildren = value; });

            // The Children element is optional; when it is missing, Children keeps what it held.
            // Save relies on this by skipping the element for an empty list.
            if (loader.SelectElement("Children"))
            {
                loader.ForEachChildElement(
                    delegate
                    {
                        Member member = new Member();
                        member.LoadInternal(loader);
                        this.Children.Add(member);
                    });
                loader.UnselectElement();
            }
        }

        /// <summary>
        /// Attributes are written first, before any child element, in the same order Load reads
        /// them.
        /// </summary>
        protected override void Save(QuateTo.Tools.Xml.XmlBuilder builder)
        {
            builder.AddAttribute<Int32>("NodeID", this.NodeID);
            builder.AddAttribute<String>("UniqueName", this.UniqueName);
            builder.AddAttribute<String>("Caption", this.Caption);
            builder.AddElement<Int32>("Level", this.Level);
            builder.AddElement<bool>("Expanded", this.Expanded);
            builder.AddElement<bool>("Selected", this.Selected);
            builder.AddElement<bool>("IsDummy", this.IsDummy);
            builder.AddElement<String>("ParentUniqueName", this.ParentUniqueName);
            builder.AddElement<Int32>("ParentLevel", this.ParentLevel);
            builder.AddElement<Int32>("ParentNodeID", this.ParentNodeID);
            builder.AddElement<bool>("HasChildren", this.HasChildren);

            // Children has a public setter, and its Count is read here, so it must not be null
            // when Save runs.
            if (Children.Count > 0)
            {
                builder.BeginElement("Children");
                foreach (Member member in Children)
                {
                    member.SaveInternal(builder);
                }
                builder.EndElement();
            }
        }

        public string UniqueName
        {
            get;
            set;
        }

        public Int32 NodeID
        {
            get;
            set;
        }

        public Int32 Level
        {
            get;
            set;
        }

        public bool HasChildren
        {
            get;
            set;
        }

        public bool Expanded
        {
            get;
            set;
        }

        public List<Member> Children
        {
            get;
            set;
        }

        public string ParentUniqueName
        {
            get;
            set;
        }

        public Int32 ParentLevel
        {
            get;
            set;
        }

        public Int32 ParentNodeID
        {
            get;
            set;
        }

        /// <summary>
        /// Each call returns a new instance, so callers can change the result without affecting
        /// other dummy nodes. IsDummy tells it apart from loaded members and survives a save and
        /// reload, because it is written as an element.
        /// </summary>
        public static Member GetDummyNode()
        {
            return new Member() {
                Caption = string.Empty,
                UniqueName = "Dummy_Node",
                Level = -1,
                NodeID= -1,
                Expanded = false,
                HasChildren = false,
                ParentNodeID = -1,
                ParentUniqueName = string.Empty,
                ParentLevel = -1,
                IsDummy = true,
                Selected = false
            };
        }

        public bool IsDummy
        {
            get;
            set;
        }

        public bool Selected
        {
            get;
            set;
        }
    }
}
