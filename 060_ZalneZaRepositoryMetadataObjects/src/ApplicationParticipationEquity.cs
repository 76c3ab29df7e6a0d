/*
 * Represents one equity row attached to a participation change and keeps its values in RawData,
 * keyed by the ApplicationParticipationEquity descriptor. Setters validate a value and store it;
 * the IDPartChange setter also re-applies the parent link. PerformUpdate later sends the data only
 * for a valid object that is checked out or new. Parent checks and parent changes both read
 * IDPartChange for a given user, and PartChange resolves that id to the live change object. The
 * type owns no child collections, so its child, invalidation and bulk hooks either do nothing or
 * refuse.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;

// ReSharper disable once CheckNamespace
namespace ZalneZa.Repository.Metadata.Objects
{
    #region Member data: ApplicationParticipationEquity

    public class ApplicationParticipationEquity : DataObjectBase
    {
        /// <summary>
        /// The shared descriptor instance: every accessor below uses its Properties entries as
        /// keys, and GetObjectType returns it.
        /// </summary>
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationParticipationEquity ObjectType = ObjectDescriptors.ApplicationParticipationEquity;


        #region Object construction

        /// <summary>
        /// Protected internal with no arguments, so code outside this assembly or a derived type
        /// cannot create an instance with new.
        /// </summary>
        protected internal ApplicationParticipationEquity() {}
        #endregion

        #region Internal DataObjectBase code

		public override Common.Metadata.ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

        #endregion
		
        #region Internal Data object methods

        internal override int InitialCapacity
        {
			get { return 13; }
        }

        internal override void Cleanup()
        {
            // Only the raw value store is invalidated, because this type holds no child
            // collections to release.
            RawData.Invalidate();
        }

        /// <summary>
        /// Left empty because this type holds no collections, whatever the recursive,
        /// keepPrivateData or invalidationType arguments say.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

		protected override void FreeChildUnchangedLazyProperties()
        {
        }

		#region Children handling

		/// <summary>
		/// Child notifications change nothing here, in line with AddChildObject refusing every
		/// child.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var objectType = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// Returns false for every input, so no object is ever accepted as a child of an equity
        /// row.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var objectType = dataObject.GetObjectType();
            return false;
        }
		#endregion

        #region IObject routines
		
        /// <summary>
        /// Works on this object alone. An invalid object, or a valid one that is neither checked
        /// out nor new, returns true without sending anything. False comes only from a failed
        /// UpdateData, which receives throwException and immediateCheckin as given.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                //Perform only on dirty, new or touched objects
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }

            }
            return true;
        }

		/// <summary>
		/// A null parent always counts as a match. Any other parent matches only if its Id equals
		/// the IDPartChange stored for that user, so a parent with a different Id returns false.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null) //no parent to check
                return true;
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDPartChange))
                return true;

            return false;
        }

        /// <summary>
        /// Reads IDPartChange as the given user sees it and passes it to ApplyParentChanges, so the
        /// parent link follows the stored id.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDPartChange));
		}

        #region Bulk operations
        /// <summary>
        /// Empty: an equity row takes no child data from a bulk load.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        #endregion

        #endregion
		#endregion

        #region Object part methods and properties

        /// <summary>
        /// Calls the factory on every read, so keep the result in a local variable rather than
        /// reading this property repeatedly.
        /// </summary>
        public ApplicationParticipationEquityHistories History
        {
            get { return this.Repository.Factory.CreateApplicationParticipationEquityHistories(this.Repository, this); }
        }

		public ObjectId IDPartChange
        {
			get { return GetValue<ObjectId>(ObjectType.Properties.IDPartChange); }
			set
			{
                ValidatePropertyValue(ObjectType.Properties.IDPartChange, value, "IDPartChange");
				SetValue(ObjectType.Properties.IDPartChange, value);
                // This must follow SetValue, because OnObjectParentChanged reads IDPartChange back
                // from RawData and would otherwise apply the old id.
                OnObjectParentChanged(CurrentUser);
			}
        }

        public ApplicationParticipationChange PartChange
        {
            // GetOrSelect returns null for a null or empty id, returns the cached object when it
            // is visible to the repository user, and otherwise selects it through a fresh
            // collection; type consistency is checked.
            get { return ApplicationParticipationChanges.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDPartChange), true); }
        }

		public System.Int32 EquityNumber
        {
			get { return GetValue<System.Int32>(ObjectType.Properties.EquityNumber); }
			set
			{
				// Validation runs before SetValue, so a value is checked before anything is
				// stored; every setter in this class keeps this order.
				ValidatePropertyValue(ObjectType.Properties.EquityNumber, value, "EquityNumber");
				SetValue(ObjectType.Properties.EquityNumber, value);
			}
        }
	
		public System.Double Value
        {
			get { return GetValue<System.Double>(ObjectType.Properties.Value); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
				SetValue(ObjectType.Properties.Value, value);
			}
        }
	
		public System.String Detail
        {
			get { return GetValue<System.String>(ObjectType.Properties.Detail); }
			set
			{
                ValidatePropertyValue(ObjectType.Properties.Detail, value, "Detail");
				SetValue(ObjectType.Properties.Detail, value);
			}
        }
	
		public System.String Segment1
        {
			get { return GetValue<System.String>(ObjectType.Properties.Segment1); }
			set
			{
                ValidatePropertyValue(ObjectType.Properties.Segment1, value, "Segment1");
				SetValue(ObjectType.Properties.Segment1, value);
			}
        }
	
		public System.String PartnerSegment1
        {
			get { return GetValue<System.String>(ObjectType.Properties.PartnerSegment1); }
			set
			{
                ValidatePropertyValue(ObjectType.Properties.PartnerSegment1, value, "PartnerSegment1");
				SetValue(ObjectType.Properties.PartnerSegment1, value);
			}
        }
	
		public System.String Segment2
        {
			get { return GetValue<System.String>(ObjectType.Properties.Segment2); }
			set
			{
                ValidatePropertyValue(ObjectType.Properties.Segment2, value, "Segment2");
				SetValue(ObjectType.Properties.Segment2, value);
			}
        }
	
		public System.String PartnerSegment2
        {
			get { return GetValue<System.String>(ObjectType.Properties.PartnerSegment2); }
			set
			{
                ValidatePropertyValue(ObjectType.Properties.PartnerSegment2, value, "PartnerSegment2");
				SetValue(ObjectType.Properties.PartnerSegment2, value);
			}
        }
	
		public System.String Segment3
        {
			get { return GetValue<System.String>(ObjectType.Properties.Segment3); }
			set
			{
                ValidatePropertyValue(ObjectType.Properties.Segment3, value, "Segment3");
				SetValue(ObjectType.Properties.Segment3, value);
			}
        }
	
		public System.String PartnerSegment3
        {
			get { return GetValue<System.String>(ObjectType.Properties.PartnerSegment3); }
			set
			{
                ValidatePropertyValue(ObjectType.Properties.PartnerSegment3, value, "PartnerSegment3");
				SetValue(ObjectType.Properties.PartnerSegment3, value);
			}
        }
	
		public System.String Account
        {
			get { return GetValue<System.String>(ObjectType.Properties.Account); }
			set
			{
                ValidatePropertyValue(ObjectType.Properties.Account, value, "Account");
				SetValue(ObjectType.Properties.Account, value);
			}
        }
	
		public System.String AmortLevel
        {
			get { return GetValue<System.String>(ObjectType.Properties.AmortLevel); }
			set
			{
                ValidatePropertyValue(ObjectType.Properties.AmortLevel, value, "AmortLevel");
				SetValue(ObjectType.Properties.AmortLevel, value);
			}
        }

		/// <summary>
		/// Only three slots get defaults: EquityNumber is 0, Value is 0d (a boxed Double, matching
		/// its property type) and Account is an empty string. Detail, the segments, AmortLevel and
		/// IDPartChange keep whatever the list already holds.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
        {
			data[ObjectType.Properties.EquityNumber.Index] = 0;
			data[ObjectType.Properties.Value.Index] = 0d;
			data[ObjectType.Properties.Account.Index] = string.Empty;
        }
        #endregion
    }

    #endregion
}
