/*
 * Describes one report parameter, its flags and, in Selection mode, the member selections it
 * holds, for both data-contract and QuateTo XML serialization. The KnownType attributes let the
 * data contract serializer carry the concrete ParameterSelection subclasses in Selections. Load
 * reads the fields from the loader's current position and rebuilds Selections by reading each
 * Selection element's Type attribute and creating the matching subclass. Save writes a Parameter
 * element holding the same fields in the same order, followed by the selections tagged with their
 * Type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvroLix.WSDataProvider.Books
{
    [DataContract]
    [KnownType(typeof(MemberSelection))]
    [KnownType(typeof(RangeSelection))]
    [KnownType(typeof(ChildrenSelection))]
    [KnownType(typeof(DescendantsSelection))]
    [KnownType(typeof(LevelSelection))]
    [KnownType(typeof(RangeOnLevelSelection))]
    [KnownType(typeof(RangeOverLevelsSelection))]
    public class Parameter
    {
        public Parameter()
        {
            this.Selections = new List<ParameterSelection>();
        }

        [DataMember]
        public String UniqueName
        {
            get;
            set;
        }

        [DataMember]
        public String Name
        {
            get;
            set;
        }

        [DataMember]
        public Int32 Position
        {
            get;
            set;
        }

        [DataMember]
        public bool IsVisible
        {
            get;
            set;
        }

        [DataMember]
        public bool IsEditable
        {
            get;
            set;
        }

        [DataMember]
        public bool DrivesBursting
        {
            get;
            set;
        }

        [DataMember]
        public ParameterSelectionMode SelectionMode
        {
            get;
            set;
        }

        [DataMember]
        public List<ParameterSelection> Selections
        {
            get;
            private set;
        }

        internal void Load(QuateTo.Tools.Xml.XmlLoader loader)
        {
            loader.ReadElement<String>("UniqueName", value => { UniqueName = value; });
            loader.ReadElement<String>("Name", value => { Name = value; });
            loader.ReadElement<Int32>("Position", value => { Position = value; });
            loader.ReadElement<bool>("IsVisible", value => { IsVisible = value; });
            loader.ReadElement<bool>("IsEditable", value => { IsEditable = value; });
            loader.ReadElement<bool>("DrivesBursting", value => { DrivesBursting = value; });
            // SelectionMode is read before Selections because it decides whether the Selections
            // element is read at all; in any other mode Selections keeps whatever it already held.
            loader.ReadElement<ParameterSelectionMode>("SelectionMode", value => { SelectionMode = value; });

            if (SelectionMode == ParameterSelectionMode.Selection)
            {
                // Replacing the list drops any selections present before the load, so repeated
                // loads do not pile them up.
                Selections = new List<ParameterSelection>();
                loader.SelectElement("Selections");
                loader.ForEachChildElement(
                    delegate
                    {
                        ParameterSelectionType type;
                        // Save writes this attribute on each Selection element from
                        // selection.Type, which is what lets the right subclass be chosen here.
                        loader.ReadAttribute<ParameterSelectionType>("Type", out type);

                        ParameterSelection selection = null;
                        // A Type value with no case below leaves selection null, and that element
                        // then contributes nothing to Selections.
                        switch (type)
                        {
                            case ParameterSelectionType.Member:
                                selection = new MemberSelection();
                                break;

                            case ParameterSelectionType.Children:
                                selection = new ChildrenSelection();
                                break;

                            case ParameterSelectionType.Descendants:
                                selection = new DescendantsSelection();
                                break;

                            case ParameterSelectionType.Level:
                                selection = new LevelSelection();
                                break;

                            case ParameterSelectionType.RangeOnLevel:
                                selection = new RangeOnLevelSelection();
                                break;

                            case ParameterSelectionType.RangeOverLevels:
                                selection = new RangeOverLevelsSelection();
                                break;
                        }

                        if (selection != null)
                        {
                            // LoadInternal runs inside a ForEachChildElement over the current
                            // Selection element, and the selection is appended after each
                            // LoadInternal call.
                            loader.ForEachChildElement(
                                delegate
                                {
                                    selection.LoadInternal(loader);
                                    this.Selections.Add(selection);
                                });
                        }
                    });
                loader.UnselectElement();
            }
        }

        internal void Save(QuateTo.Tools.Xml.XmlBuilder builder)
        {
            // Save opens the Parameter element itself, but Load does not select it, so whoever
            // calls Load has to position the loader on that element first.
            builder.BeginElement("Parameter");
            builder.AddElement<String>("UniqueName", this.UniqueName);
            builder.AddElement<String>("Name", this.Name);
            builder.AddElement<Int32>("Position", this.Position);
            builder.AddElement<bool>("IsVisible", this.IsVisible);
            builder.AddElement<bool>("IsEditable", this.IsEditable);
            builder.AddElement<bool>("DrivesBursting", this.DrivesBursting);
            builder.AddElement<ParameterSelectionMode>("SelectionMode", this.SelectionMode);

            // Selections are written only in Selection mode, matching Load, so a list filled while
            // in another mode is not saved.
            if (this.SelectionMode == ParameterSelectionMode.Selection)
            {
                builder.BeginElement("Selections");
                foreach (ParameterSelection selection in this.Selections)
                {
                    // Each selection gets its own Selection element carrying its Type as an
                    // attribute, and SaveInternal writes the selection's content inside it.
                    builder.BeginElement<ParameterSelectionType>("Selection", "Type", selection.Type);
                    selection.SaveInternal(builder);
                    builder.EndElement();
                }
                builder.EndElement();
            }

            builder.EndElement();
        }
    }
}
