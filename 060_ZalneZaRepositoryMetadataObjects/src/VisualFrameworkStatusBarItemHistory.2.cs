using System;
using System.ComponentModel.DataAnnotations;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;

using ZalneZa.Log;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a VisualFrameworkStatusBarItemHistory object. 
    /// </summary>
    [DataMemberType(DataMemberTypeAttribute.DataMemberType.Generated)]
    public class VisualFrameworkStatusBarItemHistory : HistoryBase
    {
        /// <summary>
        /// A history entry is only built with a parent object.
        /// </summary>
        internal VisualFrameworkStatusBarItemHistory(DataObjectBase parent) : base(parent)
        {
        }
        /// <summary>
        /// Gets the IDVisualFramework of this object.
        /// </summary>
        /// <value><see cref="ObjectId"/></value>
        [UserData]
        public ObjectId IDVisualFramework
        {
            get
            {
                // OnAccess runs before every read so the data can be checked or loaded first.
                OnAccess();
                // The history reads its values through the status bar item's property descriptors,
                // so it shares that item's layout of fields.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.IDVisualFramework);
            }
            
        }

        /// <summary>
        /// Gets the IDStatuBarItemType of this object.
        /// </summary>
        /// <value><see cref="ObjectId"/></value>
        [UserData]
        public ObjectId IDStatuBarItemType
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.IDStatuBarItemType);
            }
            
        }

        /// <summary>
        /// Gets the ChildOrder of this object.
        /// </summary>
        /// <value>Double</value>
        [UserData]
        public double? ChildOrder
        {
            get
            {
                OnAccess();
                // ChildOrder is nullable; null means no order value was recorded.
                return RawData.GetValue<double?>(ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.ChildOrder);
            }
            
        }

        /// <summary>
        /// Gets the IDProjectSharedString of this object.
        /// </summary>
        /// <value><see cref="ObjectId"/></value>
        [UserData]
        public ObjectId IDProjectSharedString
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.IDProjectSharedString);
            }
            
        }

        /// <summary>
        /// Gets the Name of this object.
        /// </summary>
        /// <value>String</value>
        [UserData]
        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.VisualFrameworkStatusBarItem.Properties.Name);
            }
            
        }

        
    }
}
