/*
 * Defines the kinds of selection a book parameter can hold. Each kind is a data contract and also
 * round-trips through the XmlObject load and save pattern. The four single-target kinds store a
 * UniqueName written as an attribute and a Caption kept as a child element. The two range kinds
 * each hold a From and a To MemberSelection, nested under wrapper elements. Every concrete kind
 * reports a fixed Type value, which is what tells callers which subclass they hold.
 */
using System.Runtime.Serialization;
using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider.Books {
    [DataContract]
    public abstract class ParameterSelection : XmlObject {
        /// <summary>
        /// Acts as the discriminator for the subclasses. Each override returns a constant and
        /// ignores any value set, so a value read back from a data contract cannot change it.
        /// </summary>
        [DataMember]
        public abstract ParameterSelectionType Type { get; protected set; }
    }

    [DataContract]
    public class MemberSelection : ParameterSelection {
        /// <summary>
        /// Used by the range classes' Load to create an empty endpoint, which LoadInternal then
        /// fills.
        /// </summary>
        public MemberSelection() {}

        public MemberSelection(string uniqueName, string caption) {
            UniqueName = uniqueName;
            Caption = caption;
        }
        
        [DataMember] public string Caption { get; set; }
        [DataMember] public string UniqueName { get; set; }
        /// <summary>
        /// The setter is empty but present so the property can carry DataMember. Whatever a
        /// deserializer writes is dropped, and the getter keeps returning Member.
        /// </summary>
        [DataMember] public override ParameterSelectionType Type { get { return ParameterSelectionType.Member; } protected set {} }
        
        /// <summary>
        /// Reads UniqueName as an attribute and Caption as a child element. Save below writes them
        /// the same way, so any rename must change both methods together.
        /// </summary>
        protected override void Load(XmlLoader loader) {
            loader.ReadAttribute<string>("UniqueName", value => UniqueName = value);
            loader.ReadElement<string>("Caption", value => Caption = value);
        }

        protected override void Save(XmlBuilder builder) {
            builder.AddAttribute("UniqueName", UniqueName);
            builder.AddElement("Caption", Caption);
        }
    }

    [DataContract]
    public class ChildrenSelection : ParameterSelection {
        public ChildrenSelection() {}

        public ChildrenSelection(string uniqueName, string caption) {
            UniqueName = uniqueName;
            Caption = caption;
        }
        
        [DataMember] public string Caption { get; set; }
        [DataMember] public string UniqueName { get; set; }
        /// <summary>
        /// Same fields and XML layout as MemberSelection. This constant alone tells a children
        /// selection apart from the other single-target kinds.
        /// </summary>
        [DataMember] public override ParameterSelectionType Type { get { return ParameterSelectionType.Children; } protected set {} }
        
        protected override void Load(XmlLoader loader) {
            loader.ReadAttribute<string>("UniqueName", value => UniqueName = value);
            loader.ReadElement<string>("Caption", value => Caption = value);
        }

        protected override void Save(XmlBuilder builder) {
            builder.AddAttribute("UniqueName", UniqueName);
            builder.AddElement("Caption", Caption);
        }
    }

    [DataContract]
    public class DescendantsSelection : ParameterSelection {
        public DescendantsSelection() {}

        public DescendantsSelection(string uniqueName, string caption) {
            UniqueName = uniqueName;
            Caption = caption;
        }
        
        [DataMember] public string Caption { get; set; }
        [DataMember] public string UniqueName { get; set; }
        /// <summary>
        /// Only the returned constant differs from the other single-target kinds; the stored fields
        /// and XML shape are identical.
        /// </summary>
        [DataMember] public override ParameterSelectionType Type { get { return ParameterSelectionType.Descendants; } protected set {} }
        
        protected override void Load(XmlLoader loader) {
            loader.ReadAttribute<string>("UniqueName", value => UniqueName = value);
            loader.ReadElement<string>("Caption", value => Caption = value);
        }

        protected override void Save(XmlBuilder builder) {
            builder.AddAttribute("UniqueName", UniqueName);
            builder.AddElement("Caption", Caption);
        }
    }

    [DataContract]
    public class LevelSelection : ParameterSelection {
        public LevelSelection() {}

        public LevelSelection(string uniqueName, string caption) {
            UniqueName = uniqueName;
            Caption = caption;
        }
        
        [DataMember] public string Caption { get; set; }
        [DataMember] public string UniqueName { get; set; }
        /// <summary>
        /// Returns Level regardless of any value assigned, as the other kinds do.
        /// </summary>
        [DataMember] public override ParameterSelectionType Type { get { return ParameterSelectionType.Level; } protected set {} }
        
        protected override void Load(XmlLoader loader) {
            loader.ReadAttribute<string>("UniqueName", value => UniqueName = value);
            loader.ReadElement<string>("Caption", value => Caption = value);
        }

        protected override void Save(XmlBuilder builder) {
            builder.AddAttribute("UniqueName", UniqueName);
            builder.AddElement("Caption", Caption);
        }
    }

    /// <summary>
    /// Shares the From and To endpoints between the two range kinds. The endpoints are whole
    /// MemberSelection objects, not bare names, so each keeps its own caption.
    /// </summary>
    [DataContract]
    public abstract class RangeSelection : ParameterSelection {
        [DataMember] public abstract MemberSelection From { get; set; }
        [DataMember] public abstract MemberSelection To { get; set; }
    }

    [DataContract]
    public class RangeOnLevelSelection : RangeSelection {
        public RangeOnLevelSelection() {}

        /// <summary>
        /// Either endpoint may be null; Save then omits that endpoint's element entirely.
        /// </summary>
        public RangeOnLevelSelection(MemberSelection from, MemberSelection to) {
            From = from;
            To = to;
        }
        
        [DataMember] public override MemberSelection From { get; set; }
        [DataMember] public override MemberSelection To { get; set; }
        [DataMember] public override ParameterSelectionType Type { get { return ParameterSelectionType.RangeOnLevel; } protected set {} }
        
        /// <summary>
        /// Each endpoint sits two levels down, as From then MemberSelection. After loading,
        /// UnselectElement is called twice to climb back to this selection's own element before
        /// looking for To. If the From element is absent, the block is skipped and From keeps its
        /// current value, which is null for a freshly constructed instance.
        /// </summary>
        protected override void Load(XmlLoader loader) {
            if (loader.SelectElement("From")) {
                loader.SelectElement("MemberSelection");

                From = new MemberSelection();
                From.LoadInternal(loader);

                loader.UnselectElement();
                loader.UnselectElement();
            }

            if (loader.SelectElement("To")) {
                loader.SelectElement("MemberSelection");

                To = new MemberSelection();
                To.LoadInternal(loader);

                loader.UnselectElement();
                loader.UnselectElement();
            }
        }

        protected override void Save(XmlBuilder builder) {
            // Null endpoints are not written, and Load treats the absent wrapper as no endpoint,
            // so a null survives the round trip.
            if (From != null) {
                builder.BeginElement("From");
                From.SaveInternal(builder);
                builder.EndElement();
            }

            if (To != null) {
                builder.BeginElement("To");
                To.SaveInternal(builder);
                builder.EndElement();
            }
        }
    }

    [DataContract]
    public class RangeOverLevelsSelection : RangeSelection {
        public RangeOverLevelsSelection() {}

        public RangeOverLevelsSelection(MemberSelection from, MemberSelection to) {
            From = from;
            To = to;
        }
        
        [DataMember] public override MemberSelection From { get; set; }
        [DataMember] public override MemberSelection To { get; set; }
        [DataMember] public override ParameterSelectionType Type { get { return ParameterSelectionType.RangeOverLevels; } protected set {} }
        
        /// <summary>
        /// Same two-level descent as RangeOnLevelSelection; the two range kinds share their XML
        /// shape and differ only in Type.
        /// </summary>
        protected override void Load(XmlLoader loader) {
            if (loader.SelectElement("From")) {
                loader.SelectElement("MemberSelection");

                From = new MemberSelection();
                From.LoadInternal(loader);

                loader.UnselectElement();
                loader.UnselectElement();
            }

            if (loader.SelectElement("To")) {
                loader.SelectElement("MemberSelection");

                To = new MemberSelection();
                To.LoadInternal(loader);

                loader.UnselectElement();
                loader.UnselectElement();
            }
        }

        protected override void Save(XmlBuilder builder) {
            if (From != null) {
                builder.BeginElement("From");
                From.SaveInternal(builder);
                builder.EndElement();
            }

            if (To != null) {
                builder.BeginElement("To");
                To.SaveInternal(builder);
                builder.EndElement();
            }
        }
    }
}
