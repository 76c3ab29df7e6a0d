/*
 * Represents a user setting row: its ID, the project or model that owns it, an optional
 * authorization object, the setting it gives a value to, and the string value. RefreshMember and
 * UpdateMember convert between these fields and a DataRow. On read, DBNull becomes Guid.Empty or
 * null; on write, an empty authorization ID becomes DBNull. Related objects are looked up in
 * Root().Cache first, or else through a collection filtered on the stored ID. Setters follow one
 * order: an optional OnAccess, a CanChange(true) check, the assignment, then SetChanged. Changing
 * IDProjectOrModel can also move the object into the new owner's AleaUserSettings.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using ZalneZa.Common;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class AleaUserSetting : DataObjectBase
	{
		internal const string CLASSNAME = "AleaUserSetting";
		internal const string OBJECT_TYPE = "ProjectOrModelUserSetting";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";

		private ObjectId _id = null;

		private Guid m_ID;	
	private Guid m_IDProjectOrModel;	
	/// <summary>
	/// Guid.Empty means there is no authorization object, and it is stored as DBNull.
	/// </summary>
	private Guid m_IDAuthorizationObject;	
	private Guid m_IDSetting;	
	/// <summary>
	/// Null when the Value column holds DBNull.
	/// </summary>
	private string m_Value;	

		static public string Property_ID { get { return MEMBER_ID; } }
		static public string Property_IDProjectOrModel { get { return MEMBER_IDPROJECTORMODEL; } }
		static public string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
		static public string Property_IDSetting { get { return MEMBER_IDSETTING; } }
		static public string Property_Value { get { return MEMBER_VALUE; } }

			//--------------------------------------------------------------------------------
			internal override StringCollection DataMembers()
			{
				// The columns read by RefreshMember and written by UpdateMember; each name must
				// exist as a column of the table.
				return new StringCollection() { MEMBER_ID, MEMBER_IDPROJECTORMODEL, MEMBER_IDAUTHORIZATIONOBJECT, MEMBER_IDSETTING, MEMBER_VALUE };
			}
			//--------------------------------------------------------------------------------
			protected internal AleaUserSetting(DataCollectionBase<AleaUserSetting> Parent, bool ReadOnly): base(Parent, ReadOnly)
			{        
			}
			//--------------------------------------------------------------------------------
			public override Guid Identification()
			{
				return m_ID;
			}
			//--------------------------------------------------------------------------------
			internal override void Identification(Guid ID)
			{
				m_ID = ID;
			}
            //--------------------------------------------------------------------------------
            internal override string IdentificationColumn()
            {
                return MEMBER_ID;
            }

			//--------------------------------------------------------------------------------
			internal override bool IsSsoMember()
			{
				return false;
			}

			//--------------------------------------------------------------------------------
			internal override bool MultipleParentType()
			{
				return true;
			}

            //--------------------------------------------------------------------------------
            public override string IdentificationName()
            {
                return "";
            }

            //--------------------------------------------------------------------------------
            public override string ObjectType()
            {
                return OBJECT_TYPE;
            }

			//--------------------------------------------------------------------------------
			static public string ObjectName()
			{
				return OBJECT_TYPE;
			}

			//--------------------------------------------------------------------------------
			protected override void RefreshCollections()
			{
				if (this.ID == Guid.Empty)
					return;

			}

			//--------------------------------------------------------------------------------
			protected override bool MakeNameUnique()
			{ 
			return false;
			}

			//--------------------------------------------------------------------------------
			protected internal override void Clear()
			{
				base.Clear();
				// m_ID is kept, and every other field is reset to its empty value.
				m_IDProjectOrModel = Guid.Empty;
				m_IDAuthorizationObject = Guid.Empty;
				m_IDSetting = Guid.Empty;
				m_Value = null;
			}

			//--------------------------------------------------------------------------------
			internal override bool SupportLazyLoading () 
			{
				return false; //there are no lazy members
			}

			//--------------------------------------------------------------------------------
			internal override void RefreshMember(DataRow dr)
			{
				m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
				m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
				// Only the authorization object and value columns are checked for DBNull; the
				// other three columns are converted without a null check.
				if (!(dr[MEMBER_IDAUTHORIZATIONOBJECT] is System.DBNull))
				{
					m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
				}
				else
				{
					m_IDAuthorizationObject = Guid.Empty;
				}
				m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
				if (!(dr[MEMBER_VALUE] is System.DBNull))
				{
					// This is a direct cast, so the column must hold a string.
					m_Value = (string)dr[MEMBER_VALUE];
				} else {
					m_Value = null;
				}
			}

			//--------------------------------------------------------------------------------
			protected override void UpdateMember(DataTable dt, ref object[] arr)
			{
				arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
				// An empty Guid is written as DBNull, the reverse of RefreshMember, so a setting
				// with no authorization object keeps that state when saved and reloaded.
				if (m_IDAuthorizationObject == Guid.Empty)
				{
					arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = System.DBNull.Value;
				}
				else
				{
					arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
				}
				arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
				arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
			}

			//--------------------------------------------------------------------------------
			protected override void UpdateMemberFinished()
			{
			}

			//--------------------------------------------------------------------------------
			protected override void LoadLazy(DataRow dr, bool refresh)
			{
				if (!this.IsValid)
				{
				}
			}

			//--------------------------------------------------------------------------------
			protected override void FreeUnchangedLazyProperties(bool recursive)
			{
			}

			//--------------------------------------------------------------------------------
			internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
			{
				// An invalid object writes nothing and returns true. There are no child
				// collections, so only this object is saved, and only when it is checked out or
				// new.
				if (this.IsValid)
				{
					if (this.IsCheckedout || IsNew)
						if (!Update(throwException))
							return false;

				}
				return true;
			}
    //--------------------------------------------------------------------------------
		/// <summary>
		/// Gets the ID of this object.
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		/// <summary>
		/// Gets the object identifier object of this object.
		/// </summary>
			public ObjectId Oid
			{
				get
				{
					// The ObjectId is created on the first read and reused after that.
					if (_id == null)
						_id = new ObjectId(m_ID);
					return _id;
				}
			}

		/// <summary>
        /// Gets the flat history tree for object 'AleaUserSettingHistory'.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public AleaUserSettingHistories History
		{
			get
			{
				// A new history collection is built on every read; it is not cached.
				AleaUserSettingHistories hColl = Root().Factory.CreateAleaUserSettingHistories(Root(), this);
				return hColl;
			}
		}

		public Guid IDProjectOrModel
		{
			get
			{
				// This getter calls OnAccess first, while AuthorizationObjectID and SettingID
				// return their fields without it.
				OnAccess();
				return m_IDProjectOrModel;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					// The field is set before ProjectOrModel is read, so the lookup below finds
					// the new owner.
					m_IDProjectOrModel = value;
					// Parent moves to the new owner's AleaUserSettings only if that owner can be
					// resolved and its collection is not already the parent. An owner that cannot
					// be found leaves Parent unchanged.
					if (ProjectOrModel != null &&                        //case of loading draft from cache that doesn't have the objet (alea) as parent object
                        !Parent.Equals(ProjectOrModel.AleaUserSettings)) //case of member change while draft is loading
					{
                        global::ZalneZa.Common.Application.ApplicationContext.Log.Debug(this.GetType(), 101,
                                                     "AleaUserSetting {0} is changing Parent to {1}",
                                                     Identification(), ProjectOrModel.Identification()); 
						Parent = ProjectOrModel.AleaUserSettings;
					}
					SetChanged();
				}
			}
		}

		public Alea ProjectOrModel
		{
			get
			{
				// An empty ID returns null here instead of throwing, unlike Setting.
				if (m_IDProjectOrModel != Guid.Empty)
				{
					ITreeBase treeb = Root().Cache.GetObject(m_IDProjectOrModel);
					if (treeb is Alea)
						return treeb as Alea;

					Aleas aleas = Root().Factory.CreateAleas(null, IsReadOnly);
					aleas.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper()+"'");
					return aleas[m_IDProjectOrModel];
				}
				return null;
			}
		}

		public Guid AuthorizationObjectID
		{
			get
			{
				return m_IDAuthorizationObject;
			}
			internal set
			{
				m_IDAuthorizationObject = value;
			}
		}

		public AuthorizationObject AuthorizationObject
		{
			get
			{
				OnAccess();
				// An empty ID returns null, because the authorization object is optional.
				if (m_IDAuthorizationObject != Guid.Empty)
				{
					ITreeBase treeb = Root().Cache.GetObject(m_IDAuthorizationObject);
					if (treeb is AuthorizationObject)
						return treeb as AuthorizationObject;

					AuthorizationObjects authorizationObjects = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
					authorizationObjects.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
					return authorizationObjects[m_IDAuthorizationObject];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						// A value from a different root, or a null value, resets the link to
						// Guid.Empty instead of throwing, unlike the Setting setter.
						if (Root() == value.Root())
						{
							m_IDAuthorizationObject = value.Identification();
						}
						else
						{
							m_IDAuthorizationObject = Guid.Empty;
						}
					}
					else
					{
						m_IDAuthorizationObject = Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		public Guid SettingID
		{
			get
			{
				return m_IDSetting;
			}
			internal set
			{
				m_IDSetting = value;
			}
		}

		public Setting Setting
		{
			get
			{
				OnAccess();
				// A setting is required, so an empty ID throws EmptyMemberPropertyException.
				if (m_IDSetting != Guid.Empty)
				{
					ITreeBase treeb = Root().Cache.GetObject(m_IDSetting);
					if (treeb is Setting)
						return treeb as Setting;

					Settings settings = Root().Factory.CreateSettings(null, IsReadOnly);
					settings.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
					return settings[m_IDSetting];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						// A setting from a different root throws, and a null value throws
						// DWCoreEmptyArgumentException; either way SetChanged is not reached.
						if (Root() == value.Root())
						{
							m_IDSetting = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
						throw new DWCoreEmptyArgumentException("Setting");
					SetChanged();
				}
			}
		}

		public string Value
		{
			get
			{
				OnAccess();
				return m_Value;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				// Any string, including null, is stored when the object may change; if CanChange
				// returns false, the new value is dropped without an error.
				if (CanChange(true))
				{
					m_Value = value;
					SetChanged();
				}
			}
		}
	}
}
