/*
 * Defines a serializable node in a report tree: a Repository, Folder, Report or Link with its
 * identifiers, texts and description, plus child nodes that are serialized with it, while the
 * Parent back-link stays outside the data contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel
{
    [DataContract]
    public class SimpleReport
    {
        private List<SimpleReport> _children;

        private String id;
        private String uniqueName;
        private String texts;
        private String text;
        private SimpleReport.NodeType type;
        private String description;
        private SimpleReport parent;

        [DataMember]
        public String Id {
            set { id = value; }
            get { return id; }
        }

        [DataMember]
        public String UniqueName {
            set { uniqueName = value; }
            get { return uniqueName; }
        }

        [DataMember]
        public String Texts {
            set { texts = value; }
            get { return texts; }
        }

        [DataMember]
        public String Text {
            set { text = value; }
            get { return text; }
        }

        [DataMember]
        public SimpleReport.NodeType Type {
            set { type = value; }
            get { return type; }
        }

        [DataMember]
        public String Description {
            set { description = value; }
            get { return description; }
        }

        /// <summary>
        /// Not a DataMember, so a serialized tree carries only downward links and a deserialized
        /// node comes back with Parent null.
        /// </summary>
        public SimpleReport Parent {
            set { parent = value; }
            get { return parent; }
        }

        [DataMember]
        public List<SimpleReport> Children {
            get
            {
                // Creating the list on first read means Children never returns null, even for a
                // node built without running its constructor.
                if (_children == null) {_children = new List<SimpleReport>();}
                return _children;
            }
        }

        public SimpleReport() {}

        /// <summary>
        /// Members start at 1, so a node whose Type was never set holds 0, which matches no named
        /// member.
        /// </summary>
        public enum NodeType { Repository=1, Folder=2, Report=3, Link=4 }
    }
}
