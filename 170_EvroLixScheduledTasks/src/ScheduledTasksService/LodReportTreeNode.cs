namespace EvroLix.ScheduledTasks.ScheduledTasksService
{
    using System.CodeDom.Compiler;
    using System.Collections.ObjectModel;

    using EvroLix.ScheduledTasks.Resources;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "LodReportTree.Node", Namespace = "http://schemas.datacontract.org/2004/07/EvroLix.WebServices")]
    public class LodReportTreeNode : object, System.ComponentModel.INotifyPropertyChanged
    {
        public static readonly LodReportTreeNode LOADING =
            new LodReportTreeNode { Text = ScheduledTasksStrings.LOADING, ID = System.Guid.Empty.ToString(), Type = NodeType.Repository, UniqueName = "LOADING" };

        private System.Collections.ObjectModel.ObservableCollection<LodReportTreeNode> ChildrenField;

        private string DescriptionField;

        private string DescriptionsField;

        private string IDField;

        private string TextField;

        private string TextsField;

        private LodReportTreeNode.NodeType TypeField;

        private string UniqueNameField;

        [System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserialized(System.Runtime.Serialization.StreamingContext c)
        {
            if (Type == NodeType.Folder)
            {
                if (ChildrenField == null)
                {
                    ChildrenField = new ObservableCollection<LodReportTreeNode>();
                }

                if (ChildrenField.Count == 0)
                {
                    Children.Add(LOADING);
                }
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as LodReportTreeNode;

            if (other == null)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(other.ID) || string.IsNullOrWhiteSpace(ID))
            {
                return base.Equals(obj);
            }

            var ret = string.Compare(ID, other.ID, System.StringComparison.OrdinalIgnoreCase) == 0;
            return ret;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Print(LodReportTreeNode node, int level)
        {
            if (node == null)
            {
                return;
            }

            var tabs = string.Empty;
            for (var i = 0; i < level; i++)
            {
                tabs += "\t";
            }

            var msg = tabs + node.Text;

            if (node.Children != null && node.Children.Count > 0)
            {
                foreach (LodReportTreeNode child in node.Children)
                {
                    Print(child, level + 1);
                }
            }
        }

        public static void Merge(LodReportTreeNode target, LodReportTreeNode source)
        {
            if (target.Type != NodeType.Folder)
            {
                return;
            }

            if (target.Children == null || target.Children.Count == 0 || (target.Children.Count == 1 && target.Children[0] == LOADING))
            {
                var newTarget = FindNode(new System.Guid(target.ID), source);

                if (newTarget != null && (newTarget.Children == null || newTarget.Children.Count == 0 || !(newTarget.Children.Count == 1 && newTarget.Children[0] == LOADING)))
                {
                    target.Children = newTarget.Children;
                    return;
                }
            }
            else
            {
                foreach (var child in target.Children)
                {
                    Merge(child, source);
                }
            }
        }

        public static LodReportTreeNode FindNode(System.Guid id, LodReportTreeNode start)
        {
            if (start == null)
            {
                return null;
            }

            if (start == LOADING)
            {
                throw new System.ArgumentException();
            }

            var startId = new System.Guid(start.ID);

            if (startId == id) 
            {
                return start;
            }

            if (start.Type == NodeType.Folder || start.Type == NodeType.Repository)
            {
                if (start.Children != null && start.Children.Count > 0 && start.Children[0] != LOADING)
                {
                    foreach (var child in start.Children)
                    {
                        var needed = FindNode(id, child);
                        if (needed != null)
                        {
                            return needed;
                        }
                    }
                }
            }

            return null;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<LodReportTreeNode> Children
        {
            get
            {
                return this.ChildrenField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ChildrenField, value) != true))
                {
                    this.ChildrenField = value;
                    this.RaisePropertyChanged("Children");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description
        {
            get
            {
                return this.DescriptionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true))
                {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Descriptions
        {
            get
            {
                return this.DescriptionsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DescriptionsField, value) != true))
                {
                    this.DescriptionsField = value;
                    this.RaisePropertyChanged("Descriptions");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ID
        {
            get
            {
                return this.IDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.IDField, value) != true))
                {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Text
        {
            get
            {
                return this.TextField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TextField, value) != true))
                {
                    this.TextField = value;
                    this.RaisePropertyChanged("Text");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Texts
        {
            get
            {
                return this.TextsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TextsField, value) != true))
                {
                    this.TextsField = value;
                    this.RaisePropertyChanged("Texts");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public LodReportTreeNode.NodeType Type
        {
            get
            {
                return this.TypeField;
            }
            set
            {
                if ((this.TypeField.Equals(value) != true))
                {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UniqueName
        {
            get
            {
                return this.UniqueNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.UniqueNameField, value) != true))
                {
                    this.UniqueNameField = value;
                    this.RaisePropertyChanged("UniqueName");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name = "LodReportTree.Node.NodeType", Namespace = "http://schemas.datacontract.org/2004/07/EvroLix.WebServices")]
        public enum NodeType
        {
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Repository = 1,

            [System.Runtime.Serialization.EnumMemberAttribute()]
            Folder = 2,

            [System.Runtime.Serialization.EnumMemberAttribute()]
            Report = 3,

            [System.Runtime.Serialization.EnumMemberAttribute()]
            Link = 4,

            [System.Runtime.Serialization.EnumMemberAttribute()]
            Snapshot = 5,
        }
    }
}
