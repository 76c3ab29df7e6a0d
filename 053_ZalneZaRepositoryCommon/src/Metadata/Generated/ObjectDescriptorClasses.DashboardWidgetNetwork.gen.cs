/*
 * Holds the property and dependency metadata for the DashboardWidgetNetwork descriptor. The nested
 * properties class registers eleven property descriptors against the owner it is given. The nested
 * dependencies class records one link, from this descriptor's Id to the IDDashboardWidgetNetwork
 * property of DashboardWidgetNetworkNode. That same property is the first parent property the node
 * descriptor registers, so both descriptors name the same column for the network-to-node
 * relationship.
 */
using System.Xml.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        public sealed partial class DashboardWidgetNetwork : ObjectDescriptor
        {
            public sealed class DashboardWidgetNetworkProperties : ObjectProperties
            {
                public readonly PropertyDescriptor IDDashboard;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor ParameterValueType;
                public readonly PropertyDescriptor ParameterValue;
                public readonly PropertyDescriptor StoreValue;
                public readonly PropertyDescriptor IDCaptionProjectSharedString;
                public readonly PropertyDescriptor IDProjectContent;
                public readonly PropertyDescriptor ProjectContentState;
                public readonly PropertyDescriptor IsProjectContentProtected;
                public readonly PropertyDescriptor Active;
                public readonly PropertyDescriptor IDLeadingWidget;

                /// <summary>
                /// Each readonly field is assigned once, from what RegisterProperty returns, and
                /// every descriptor receives the owner passed in by the caller. The two integer
                /// arguments are equal and run 1 through 11 in registration order.
                /// </summary>
                internal DashboardWidgetNetworkProperties(PropertyOwnerDescriptor owner) : base(owner)
                {
                    IDDashboard = RegisterProperty(new PropertyDescriptor("IDDashboard", 1, 1, false, 0, true, owner));
                    Name = RegisterProperty(new PropertyDescriptor("Name", 2, 2, false, 50, true, owner));
                    ParameterValueType = RegisterProperty(new PropertyDescriptor("ParameterValueType", 3, 3, true, 255, true, owner));
                    // ParameterValue passes 1073741823 as the fifth argument, where
                    // ParameterValueType passes 255. These two properties,
                    // IDCaptionProjectSharedString, IDProjectContent and IDLeadingWidget are the
                    // only ones here that pass true as the fourth argument.
                    ParameterValue = RegisterProperty(new PropertyDescriptor("ParameterValue", 4, 4, true, 1073741823, true, owner));
                    StoreValue = RegisterProperty(new PropertyDescriptor("StoreValue", 5, 5, false, 0, true, owner));
                    IDCaptionProjectSharedString = RegisterProperty(new PropertyDescriptor("IDCaptionProjectSharedString", 6, 6, true, 0, true, owner));
                    IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 7, 7, true, 0, true, owner));
                    ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 8, 8, false, 0, true, owner));
                    IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 9, 9, false, 0, true, owner));
                    Active = RegisterProperty(new PropertyDescriptor("Active", 10, 10, false, 0, true, owner));
                    IDLeadingWidget = RegisterProperty(new PropertyDescriptor("IDLeadingWidget", 11, 11, true, 0, true, owner));
                }
            }

            public sealed class DashboardWidgetNetworkDependencies : ObjectDependencies
            {
                public readonly ObjectDependencyDescriptor DashboardWidgetNetworkNode;

                internal DashboardWidgetNetworkDependencies()
                {
                    // Reads ObjectDescriptors.DashboardWidgetNetwork,
                    // ObjectDescriptors.DashboardWidgetNetworkNode and their Properties. Both
                    // entries must already be set, or these member accesses throw
                    // NullReferenceException. Id is not declared in
                    // DashboardWidgetNetworkProperties, so it comes from ObjectProperties.
                    DashboardWidgetNetworkNode = RegisterDependency(new ObjectDependencyDescriptor(ObjectDescriptors.DashboardWidgetNetwork, ObjectDescriptors.DashboardWidgetNetwork.Properties.Id, ObjectDescriptors.DashboardWidgetNetworkNode, ObjectDescriptors.DashboardWidgetNetworkNode.Properties.IDDashboardWidgetNetwork));
                }
            }
        }
    }
}
