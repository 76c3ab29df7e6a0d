/*
 * Declares the DashboardWidgetNetworkNode descriptor. Its constructor builds the typed properties
 * object and registers two of those properties as parent links, one to a widget network and one to
 * a widget. Dependencies are created later in InitializeDependencies, so Dependencies stays null
 * until that call. The protected Get* overrides expose the typed Properties, the typed
 * Dependencies and the shared ObjectDescriptors entry to the ObjectDescriptor base.
 */
using System.Xml.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed class DashboardWidgetNetworkNode : ObjectDescriptor
        {
            /// <summary>
            /// Passes the same identifier string twice and the same name twice to the base
            /// constructor. Properties must be assigned before the RegisterParentProperty calls,
            /// because they read fields of Properties and would throw on a null reference
            /// otherwise.
            /// </summary>
            internal DashboardWidgetNetworkNode() : base("0b05a5d4-6bb9-40ae-8385-fe657f476d88", "0b05a5d4-6bb9-40ae-8385-fe657f476d88", "DashboardWidgetNetworkNode", "DashboardWidgetNetworkNode")
            {
                Properties = new DashboardWidgetNetworkNodeProperties(PropertiesOwner);
                RegisterParentProperty(Properties.IDDashboardWidgetNetwork);
                // IDDashboardWidgetNetwork is the column that DashboardWidgetNetwork's dependency
                // points at. IDDashboardWidget is registered as a second parent.
                RegisterParentProperty(Properties.IDDashboardWidget);
            }

            /// <summary>
            /// Hides the base member with new, so callers holding a DashboardWidgetNetworkNode
            /// reference get the typed class. Base-class code reaches the same object through
            /// GetProperties.
            /// </summary>
            public new DashboardWidgetNetworkNodeProperties Properties { get; private set; }
            public new DashboardWidgetNetworkNodeDependencies Dependencies { get; private set; }

            /// <summary>
            /// Returns the shared ObjectDescriptors.DashboardWidgetNetworkNode entry rather than
            /// this. The two are the same object only when this instance is the one stored there.
            /// </summary>
            public new DashboardWidgetNetworkNode BaseDescriptor { get { return ObjectDescriptors.DashboardWidgetNetworkNode; } }

            /// <summary>
            /// Dependencies is assigned here rather than in the constructor, so GetDependencies
            /// returns null until this has run.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new DashboardWidgetNetworkNodeDependencies();
            }

            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return BaseDescriptor;
            }

            protected override ObjectProperties GetProperties()
            {
                return Properties;
            }

            protected override ObjectDependencies GetDependencies()
            {
                return Dependencies;
            }

            public sealed class DashboardWidgetNetworkNodeProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDDashboardWidgetNetwork;
                public readonly PropertyDescriptor IDDashboardWidget;
                public readonly PropertyDescriptor ParameterName;
                public readonly PropertyDescriptor Orientation;
                public readonly PropertyDescriptor ChildOrder;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;

                /// <summary>
                /// The integers run 1 through 8 in registration order. Only IDProjectContent passes
                /// true as the fourth argument, and both parent properties pass false.
                /// </summary>
                internal DashboardWidgetNetworkNodeProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDDashboardWidgetNetwork = RegisterProperty(new PropertyDescriptor("IDDashboardWidgetNetwork", 1, 1, false, 0, true, owner));
                    IDDashboardWidget = RegisterProperty(new PropertyDescriptor("IDDashboardWidget", 2, 2, false, 0, true, owner));
                    ParameterName = RegisterProperty(new PropertyDescriptor("ParameterName", 3, 3, false, 255, true, owner));
                    Orientation = RegisterProperty(new PropertyDescriptor("Orientation", 4, 4, false, 0, true, owner));
                    ChildOrder = RegisterProperty(new PropertyDescriptor("ChildOrder", 5, 5, false, 0, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 6, 6, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 7, 7, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 8, 8, false, 0, true, owner));
                }
            }

            /// <summary>
            /// Adds nothing through RegisterDependency, so no child links start from this
            /// descriptor.
            /// </summary>
            public sealed class DashboardWidgetNetworkNodeDependencies : ObjectDependencies
            {
                internal DashboardWidgetNetworkNodeDependencies()
                {
                }
            }
        }
    }
}
