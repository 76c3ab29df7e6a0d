//*******************************************************************************************************
// Setting.cs
// This is a generated file for Setting Entity Type
// Generation Date: 07/26/2013 14:14:00
// Please do not modify since all changes will be lost when code is regenerated.
// In order to modify the behavior of this type use a partial class and subscribe to type events. 

/////////////////////////////////////////////////////////////////////////////////////
using System;
using System.Collections;
using System.ComponentModel;
 
using ZalneZa.Repository.Resources; 
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common.Collections;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System.Collections.Generic;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Common;
using System.Linq;




namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Setting stores its fields in slots that GetValue and SetValue read and write, each keyed by
	/// a property descriptor of ObjectType. String properties hold plain values. Each reference
	/// field is offered three ways: a raw ObjectId, an enum converted by an Extender helper, and an
	/// object resolved through GetOrSelect. The culture-specific methods parse the XMLDefinition
	/// text and fall back to Name or Description when no localized entry exists. Child settings,
	/// meaning those whose IDParentSetting holds this object's id, live in a collection that is
	/// created on first use. The state-handling overrides forward to that collection only once it
	/// exists.
	/// </summary>
	public class Setting : DataObjectBase
	{
		// Readonly properties as ObjectType and collection abilities
		
		public static readonly ObjectDescriptorClasses.Setting ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.Setting;
		
		

		// Collections
		Settings _collSettings = null;

		
		/// <summary>
		/// Gets the settings history.
		/// 
		/// </summary>
		public SettingHistories History	
		{
    		get 
    		{
		        // Each read asks the repository factory for a history object for this setting.
		        // Nothing is cached in a field here.
		        return Repository.Factory.CreateSettingHistories(Repository, this);
    		}
    	}
	    
		/// <summary>
		/// The culture string is validated first, so null or empty input is rejected before any XML
		/// is touched. A null result from GetName falls back to the Name property.
		/// </summary>
		public string NameByCulture(string culture)
		{
            ZalneZa.Common.Validation.ArgumentValidator.IsNotNullOrEmpty("culture", culture);

		    return XmlDefinition.GetName(XMLDefinition, culture) ?? Name;
		}

        /// <summary>
        /// Same lookup as the string overload, keyed by CultureInfo.Name; for example, a German
        /// (Germany) culture looks up "de-DE".
        /// </summary>
        public string NameByCulture(System.Globalization.CultureInfo culture)
        {
            ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("culture", culture);

            return XmlDefinition.GetName(XMLDefinition, culture.Name) ?? Name;
        }

        /// <summary>
        /// Description counterpart of NameByCulture. A null result from
        /// XmlDefinition.GetDescription falls back to the Description property.
        /// </summary>
        public string DescriptionByCulture(string culture)
        {
            ZalneZa.Common.Validation.ArgumentValidator.IsNotNullOrEmpty("culture", culture);

            return XmlDefinition.GetDescription(XMLDefinition, culture) ?? Description;
        }


        public string DescriptionByCulture(System.Globalization.CultureInfo culture)
        {
            ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("culture", culture);

            return XmlDefinition.GetDescription(XMLDefinition, culture.Name) ?? Description;
        }

        /// <summary>
        /// Callers must handle a null result: GetValues returns null rather than an empty list in
        /// several cases.
        /// </summary>
        public List<Tuple<string, string>> ValuesByCulture(System.Globalization.CultureInfo culture)
        {
            ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("culture", culture);

            return GetValues(culture.Name);
        }

        public List<Tuple<string, string>> ValuesByCulture(string culture)
        {
            ZalneZa.Common.Validation.ArgumentValidator.IsNotNullOrEmpty("culture", culture);

            return GetValues(culture);
        }

        /// <summary>
        /// GetValues builds (value, text) pairs from the children of the ValueRange element in
        /// XMLDefinition. Each pair takes the child's Value attribute and its text for the
        /// requested culture. It returns null when XMLDefinition is null or empty, when no
        /// ValueRange element is selected, or when any exception is raised while loading or
        /// reading. A ValueRange with no children gives an empty list.
        /// </summary>
        private List<Tuple<string, string>> GetValues(string culture)
        {
            if (String.IsNullOrEmpty(XMLDefinition))
                return null;

            try
            {
                ZalneZa.Common.Xml.XmlLoader loader = new ZalneZa.Common.Xml.XmlLoader(XMLDefinition);

                if (loader.SelectElement("ValueRange"))
                {
                    List<Tuple<string, string>> pairs = new List<Tuple<string, string>>();

                    // The callback takes no argument, so both reads go through the shared loader
                    // for whichever child ForEachChildElement is currently visiting. Pairs are
                    // appended in the order the children are visited.
                    loader.ForEachChildElement(() =>
                    {
                        string value;
                        loader.ReadAttribute<string>("Value", out value);

                        string text = XmlDefinition.GetNodeCultureSpecificValue(loader, culture);

                        pairs.Add(new Tuple<string, string>(value, text));
                    });

                    return pairs;
                }
            }

            catch
            {
            }
            // Reached when SelectElement finds no ValueRange element, and also after the catch
            // block swallows an exception.
            return null;
        }

		#region Constructors

				    
		// This constructor should be used when the object is deleted or loaded from database.
        protected internal Setting()
		{		
		}		

		#endregion

		#region ObjectType

		/// <summary>
		/// Reads the same Name slot as the Name property, so renaming a setting also changes its
		/// identification name.
		/// </summary>
		public override string IdentificationName
		{
			get	{ return this.GetValue<string>(ObjectType.Properties.Name); }
		}

		public override ObjectDescriptor GetObjectType()
		{ 
			return ObjectType; 
		}

		internal override int InitialCapacity
		{
			get { return 10; } 
		}

		internal override int InitialLazyCapacity
		{
			get { return 2; }
		}

		#endregion

		#region State Manipulation

		/// <summary>
		/// Clearing the field makes the next read of Settings build a new collection. The raw field
		/// data is then invalidated as well.
		/// </summary>
		internal override void Cleanup()
		{
			_collSettings = null;

			RawData.Invalidate();
		}
		
		/// <summary>
		/// A collection that was never created holds nothing that could be stale, so the call is
		/// forwarded only when one exists.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collSettings != null)
				_collSettings.Invalidate(recursive, keepPrivateData, invalidationType);
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collSettings != null)
				_collSettings.UnloadLazyProperties(true);
		}

		/// <summary>
		/// A notification is forwarded only when the inserted object is a Setting and the child
		/// collection already exists. In every other case it is dropped.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptor type = notification.ObjectTypePacket.Unwrap();
			
			if( _collSettings != null && type.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.Setting) )
				_collSettings.OnObjectAdded(notification);
		}			
		
		/// <summary>
		/// A bulk insert is not added item by item. An existing Settings collection is instead
		/// invalidated, non-recursively and keeping private data, so it reloads later.
		/// </summary>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{			
			if( _collSettings != null && childObjectType.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.Setting) )
				_collSettings.Invalidate(false, true, InvalidationType.Normal);
		}
		
		/// <summary>
		/// Only Setting objects are accepted. If the collection has not been created yet, the child
		/// is added only when initializeCollection is true; in that case reading Settings builds
		/// the collection first. Any other type returns false.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor type = dataObject.GetObjectType();

			if( type.Equals(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.Setting) &&
				(_collSettings != null || initializeCollection))
			{
				return Settings.Add(dataObject);
			}

			return false;
		}

		/// <summary>
		/// An invalid object returns true without saving anything. Its own data is written only
		/// when it is checked out or new. Children are updated only when recursive is true and the
		/// collection exists. The first failing step returns false and stops the remaining work.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if( IsValid )
			{			
				if (IsCheckedout || IsNew)
				{
					if( !UpdateData(throwException, immediateCheckin) )
						return false;
				}									
				
				if( recursive && _collSettings != null )
				{
					if( !_collSettings.UpdateChilds(recursive, throwException, immediateCheckin) )
						return false;
				}
			}
			
			return true;        		
		}
						
		/// <summary>
		/// A null parent always counts as a match. Otherwise the parent's id is compared with
		/// IDParentSetting as that slot reads for the given user.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject==null)
			{
				return true;
			}
			if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDParentSetting))
			{
				return true;
			}
			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			
			// Hands the current IDParentSetting value to the base class so it can reattach this
			// object under its new parent.
			ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDParentSetting));
		}

		#endregion 
		
		#region Private Members

		/// <summary>
		/// The key checked is this type's own descriptor because child settings are themselves
		/// Settings. Reading Settings here creates the collection if needed.
		/// </summary>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            // see if object has childs in the bulk data.
            if (bulkData.ContainsKey(ObjectType))
                this.Settings.LoadDataFromBulk(bulkData);
        }

		#endregion

		#region Object Properties					
        
        /// <summary>
        /// The value is validated against the Name descriptor before it is stored.
        /// </summary>
        public string Name
		{
			get { return this.GetValue<string>(ObjectType.Properties.Name); }
            set 
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                										
				this.SetValue(ObjectType.Properties.Name, value);
            }
		}	
        public string Description
		{
			get { return this.GetValue<string>(ObjectType.Properties.Description); }
            set 
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                										
				this.SetValue(ObjectType.Properties.Description, value);
            }
		}	
        
        /// <summary>
        /// A null id maps to Unknown; any other id goes through ExtenderESettingType.Convert.
        /// Unlike the SettingType setter, this setter stores the converted id without calling a
        /// validation method.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.ESettingType SettingTypeEnum
		{
			get
			{ 
			    ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDSettingType);

			    return id != null ? ZalneZa.Repository.Metadata.Objects.ExtenderESettingType.Convert(id) : ZalneZa.Repository.Metadata.Objects.ESettingType.Unknown;
			}
		    set
			{			    
				this.SetValue(ObjectType.Properties.IDSettingType, ZalneZa.Repository.Metadata.Objects.ExtenderESettingType.Id(value));
			}
		}

        /// <summary>
        /// Raw id view of the same slot. Writing it is internal and skips validation.
        /// </summary>
        public ObjectId SettingTypeID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDSettingType); }
            internal set { this.SetValue(ObjectType.Properties.IDSettingType, value); }
        }
        
        /// <summary>
        /// The getter throws EmptyMemberPropertyException when the id is null or empty; the enum
        /// getter above checks only for null. The setter validates the object and then stores its
        /// Id.
        /// </summary>
        public SettingType SettingType
		{
			get
			{ 
				ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDSettingType);

                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "SettingType");

                return SettingTypes.GetOrSelect(Repository, id);
			}
		    set
			{			    
                ValidateObjectPropertyValue(ObjectType.Properties.IDSettingType, value, "SettingType");

                this.SetValue(ObjectType.Properties.IDSettingType, value.Id);
			}
		}
        
        /// <summary>
        /// Same enum pattern as SettingTypeEnum, but for the IDSettingDataType slot.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.ESettingDataType SettingDataTypeEnum
		{
			get
			{ 
			    ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDSettingDataType);

			    return id != null ? ZalneZa.Repository.Metadata.Objects.ExtenderESettingDataType.Convert(id) : ZalneZa.Repository.Metadata.Objects.ESettingDataType.Unknown;
			}
		    set
			{			    
				this.SetValue(ObjectType.Properties.IDSettingDataType, ZalneZa.Repository.Metadata.Objects.ExtenderESettingDataType.Id(value));
			}
		}

        public ObjectId SettingDataTypeID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDSettingDataType); }
            internal set { this.SetValue(ObjectType.Properties.IDSettingDataType, value); }
        }
        
        /// <summary>
        /// Same pattern as SettingType: an empty id throws, otherwise the object is resolved
        /// through SettingDataTypes.GetOrSelect.
        /// </summary>
        public SettingDataType SettingDataType
		{
			get
			{ 
				ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDSettingDataType);

                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "SettingDataType");

                return SettingDataTypes.GetOrSelect(Repository, id);
			}
		    set
			{			    
                ValidateObjectPropertyValue(ObjectType.Properties.IDSettingDataType, value, "SettingDataType");

                this.SetValue(ObjectType.Properties.IDSettingDataType, value.Id);
			}
		}
        public string FromVersion
		{
			get { return this.GetValue<string>(ObjectType.Properties.FromVersion); }
            set 
            {
                ValidatePropertyValue(ObjectType.Properties.FromVersion, value, "FromVersion");
                										
				this.SetValue(ObjectType.Properties.FromVersion, value);
            }
		}	
        public string ToVersion
		{
			get { return this.GetValue<string>(ObjectType.Properties.ToVersion); }
            set 
            {
                ValidatePropertyValue(ObjectType.Properties.ToVersion, value, "ToVersion");
                										
				this.SetValue(ObjectType.Properties.ToVersion, value);
            }
		}	

        public ObjectId IDXMLDefinitionID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition); }
            internal set { this.SetValue(ObjectType.Properties.IDXMLDefinition, value); }
        }
        
        /// <summary>
        /// Unlike the other object getters, this one has no empty-id check: the stored id, even a
        /// null one, is passed straight to GetOrSelect. The setter accepts null and then stores a
        /// null id.
        /// </summary>
        public XMLType IDXMLDefinition
		{
			get
			{ 
                return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition));
			}
		    set
			{
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLDefinition, value, "IDXMLDefinition");

			    ZalneZa.Common.ObjectId id = (value != null) ? value.Id : null;
				this.SetValue(ObjectType.Properties.IDXMLDefinition, id);
			}
		}

        /// <summary>
        /// After the new parent id is stored, OnObjectParentChanged runs. The order matters: that
        /// method reads the slot back, so it must see the new value.
        /// </summary>
        public ObjectId IDParentSetting
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDParentSetting); }
            set 
            {
                ValidatePropertyValue(ObjectType.Properties.IDParentSetting, value, "IDParentSetting");
                
				this.SetValue(ObjectType.Properties.IDParentSetting, value);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Same enum pattern as above, for the authentication-level slot.
        /// </summary>
        public ZalneZa.Repository.Metadata.Objects.ESettingAuthenticationLevel SettingAuthenticationLevelEnum
		{
			get
			{ 
			    ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDSettingAuthenticationLevel);

			    return id != null ? ZalneZa.Repository.Metadata.Objects.ExtenderESettingAuthenticationLevel.Convert(id) : ZalneZa.Repository.Metadata.Objects.ESettingAuthenticationLevel.Unknown;
			}
		    set
			{			    
				this.SetValue(ObjectType.Properties.IDSettingAuthenticationLevel, ZalneZa.Repository.Metadata.Objects.ExtenderESettingAuthenticationLevel.Id(value));
			}
		}

        public ObjectId SettingAuthenticationLevelID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDSettingAuthenticationLevel); }
            internal set { this.SetValue(ObjectType.Properties.IDSettingAuthenticationLevel, value); }
        }
        
        /// <summary>
        /// An empty id throws; otherwise the object is resolved through
        /// SettingAuthenticationLevels.GetOrSelect.
        /// </summary>
        public SettingAuthenticationLevel SettingAuthenticationLevel
		{
			get
			{ 
				ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDSettingAuthenticationLevel);

                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "SettingAuthenticationLevel");

                return SettingAuthenticationLevels.GetOrSelect(Repository, id);
			}
		    set
			{			    
                ValidateObjectPropertyValue(ObjectType.Properties.IDSettingAuthenticationLevel, value, "SettingAuthenticationLevel");

                this.SetValue(ObjectType.Properties.IDSettingAuthenticationLevel, value.Id);
			}
		}
        public string DefaultValue
		{
			get { return this.GetValue<string>(ObjectType.Properties.DefaultValue); }
            set 
            {
                ValidatePropertyValue(ObjectType.Properties.DefaultValue, value, "DefaultValue");
                										
				this.SetValue(ObjectType.Properties.DefaultValue, value);
            }
		}	
        /// <summary>
        /// This raw XML text feeds NameByCulture, DescriptionByCulture and ValuesByCulture.
        /// </summary>
        public string XMLDefinition
		{
			get { return this.GetValue<string>(ObjectType.Properties.XMLDefinition); }
            set 
            {
                ValidatePropertyValue(ObjectType.Properties.XMLDefinition, value, "XMLDefinition");
                										
				this.SetValue(ObjectType.Properties.XMLDefinition, value);
            }
		}	
				
		
		/// <summary>
		/// EnsureInitialized fills _collSettings on first access. When this object has no Id, the
		/// factory is not called and the builder returns null.
		/// </summary>
		public Settings Settings
		{
			get
			{ 
                return this.EnsureInitialized<Settings>(ref _collSettings,
                    () => {
	                    Settings newSettings = null;
                        if (this.Id != null)
                        {
	                        newSettings = this.Repository.Factory.CreateSettings(this, false);
	                        // The new collection copies this object's partial-load flag.
	                        newSettings.IsPartiallyLoaded = IsPartiallyLoaded;
	                        // The collection is bound to children whose IDParentSetting equals
	                        // this Id in upper-case string form; for example, an id printing as
	                        // 3f2a… is passed as 3F2A….
	                        newSettings.Init(ObjectType.Properties.IDParentSetting, this.Id.ToString().ToUpper());
                        }
                        return newSettings;                        
                    }
                );
			}				        		
		}		

		#endregion	

		#region Intialialize Default Values

		internal override void InitializeDefaultValues(ArrayList data)
		{
			
    		// A new setting starts with an empty string in the Name slot. No other slot is set
    		// here.
    		data[ObjectType.Properties.Name.Index] = String.Empty;
    		
		}

		#endregion

	}
	
}
