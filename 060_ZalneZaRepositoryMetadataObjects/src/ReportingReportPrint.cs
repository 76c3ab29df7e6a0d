/*
 * Models one print entry of a report. It is a leaf object: every child hook does nothing and
 * AddChildObject never adds. It can sit under a print folder or a report. IsMyParent accepts a
 * match on either id, and OnObjectParentChanged applies both ids in turn. Values go through
 * GetValue and SetValue against the ObjectType descriptor, and the report reference is required
 * while the folder and XML type references are optional.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingReportPrint : DataObjectBase
    {
        #region Constructor
        
        protected internal ReportingReportPrint() { }
         
         public override ObjectDescriptor GetObjectType()
         {
             return ObjectType;
         }

        #endregion
        
        #region Initialization
                                
        internal override int InitialCapacity 
        {
            // Fixed sizing hint for the base. The lazy hint below works the same way.
            get { return 4; }
        }
        
        internal override int InitialLazyCapacity 
        {
            get { return 1; }
        }
        
        #endregion

        #region Data manipulation
        
        internal override void Cleanup()
        {
                          
            // There are no child collections, so cleanup only invalidates the raw data.
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
                    }

        protected override void FreeChildUnchangedLazyProperties()
        {
                    }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The packet is unwrapped, but no child collection exists to receive the notification.
            ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
                    }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
                    }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var obectType = dataObject.GetObjectType();
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                // Own data is written only when the object is checked out or new. A failed write
                // returns false, and an invalid object returns true without writing.
                if ((IsCheckedout || IsNew) && !UpdateData(throwException, immediateCheckin))
                {
                    return false;
                }
            }
            return true;
        }
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }
            // A null parent matches. Otherwise the candidate matches if its Id equals either the
            // stored print folder id or the stored report id, checked in that order.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingFolderPrint)) { return true; }
        if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingReport)) { return true; }
                        return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
// The folder id and then the report id are each read for the user and applied, so both parent
// links are refreshed.
ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingFolderPrint));            
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingReport));            
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
                    }
           

        #endregion
        
        #region History

        public ReportingReportPrintHistories History
        {
            get { return Repository.Factory.CreateReportingReportPrintHistories(Repository, this);}
        }
        #endregion
        #region Accessors
        /// <summary>
        /// Gets the value of ReportingFolderPrintID. 
        /// </summary>
        public ObjectId ReportingFolderPrintID
        {
            get
            {
                                return GetValue<ObjectId>(ObjectType.Properties.IDReportingFolderPrint);
                            }

            internal set
            {
                                SetValue<ObjectId>(ObjectType.Properties.IDReportingFolderPrint, value);
            }
        }

        /// <summary>
        /// Gets or sets the object of ReportingFolderPrint.
        /// </summary>
        public ReportingFolderPrint ReportingFolderPrint
        {
            get
            {
                 // The folder is an optional reference resolved through GetOrSelect on each read.
                 return ZalneZa.Repository.Metadata.Objects.ReportingFolderPrints.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDReportingFolderPrint));
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDReportingFolderPrint, value, "ReportingFolderPrint");
 				
                  // A null folder stores a null id. The parent change then runs after the id is
                  // stored, because OnObjectParentChanged reads it back.
                  var Id = value == null ? null : value.Id;
                                SetValue<ObjectId>(ObjectType.Properties.IDReportingFolderPrint, Id);
                OnObjectParentChanged(CurrentUser);
            }
        }      
        
        /// <summary>
        /// Gets the value of ReportingReportID. 
        /// </summary>
        public ObjectId ReportingReportID
        {
            get
            {
                                return GetValue<ObjectId>(ObjectType.Properties.IDReportingReport);
                            }

            internal set
            {
                                SetValue<ObjectId>(ObjectType.Properties.IDReportingReport, value);
            }
        }

        /// <summary>
        /// Gets or sets the object of ReportingReport.
        /// </summary>
        public ReportingReport ReportingReport
        {
            get
            {
                 var id = GetValue<ObjectId>(ObjectType.Properties.IDReportingReport);
                 // The report reference is required, and an empty stored id throws instead of
                 // resolving.
                 if (ObjectId.IsNullOrEmpty(id))
                 {
                     throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingReport");
                 }

                 return ZalneZa.Repository.Metadata.Objects.ReportingReports.GetOrSelect(Repository, id);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDReportingReport, value, "ReportingReport");
 				                       // value.Id is read directly after validation. The parent
 				                       // change follows the store, as in the folder setter.
 				                       SetValue<ObjectId>(ObjectType.Properties.IDReportingReport, value.Id);
                                OnObjectParentChanged(CurrentUser);
            }
        }      
        
        /// <summary>
        /// Gets the value of XMLTypeID. 
        /// </summary>
        public ObjectId XMLTypeID
        {
            get
            {
                                // The XMLTypeID name maps to the IDXMLContentDefinition descriptor
                                // property.
                                return GetValue<ObjectId>(ObjectType.Properties.IDXMLContentDefinition);
                            }

            internal set
            {
                                SetValue<ObjectId>(ObjectType.Properties.IDXMLContentDefinition, value);
            }
        }

        /// <summary>
        /// Gets or sets the object of XMLType.
        /// </summary>
        public XMLType XMLType
        {
            get
            {
                 return ZalneZa.Repository.Metadata.Objects.XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLContentDefinition));
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLContentDefinition, value, "XMLType");
 				
                  // A null value clears the reference by storing a null id. No parent change is
                  // triggered here.
                  var Id = value == null ? null : value.Id;
                                SetValue<ObjectId>(ObjectType.Properties.IDXMLContentDefinition, Id);
            }
        }      
        
        /// <summary>
        /// Gets the value of XMLContent. 
        /// </summary>
        public string XMLContent
        {
            get
            {
                                return GetValue<string>(ObjectType.Properties.XMLContent);
                            }

            set
            {
                 ValidatePropertyValue(ObjectType.Properties.XMLContent, value, "XMLContent");
 								SetValue<string>(ObjectType.Properties.XMLContent, value);
            }
        }      
        #endregion

        /// <summary>
        /// Print records get no default values.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
                    }

        #region Class information
        
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingReportPrint ObjectType = ObjectDescriptors.ReportingReportPrint;
        
        #endregion
    }

}
