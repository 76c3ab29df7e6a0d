/*
 * Maps one row with ID, IDFolderReport, IDAuthorizationUser, IDSetting and Value columns onto an
 * object managed by DataObjectBase, and resolves the three foreign keys to objects. RefreshMember
 * and UpdateMember translate between the DataRow and the private fields, turning DBNull in
 * IDAuthorizationUser into Guid.Empty and back. The FolderReport, AuthorizationUser and Setting
 * getters first look in the root's Cache. On a miss, they load a collection filtered by that ID
 * through the root's Factory. Assigning IDFolderReport can move the object into the new folder's
 * ReportingBookFolderUserSettings collection.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using ZalneZa.Common;
using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.Tools;
using System.Transactions;

namespace AlnoLix.Tree
{
   /// <summary>
   /// Die ReportingBookFolderUserSetting repräsentiert einen Datensatz der Tabelle ReportingBookFolderUserSetting.
   /// </summary>
   public class ReportingBookFolderUserSetting : DataObjectBase
   {
      #region constructor
      /// <summary>
      /// Überladener Konstruktor
      /// </summary>
      protected internal ReportingBookFolderUserSetting(DataCollectionBase<ReportingBookFolderUserSetting> Parent, bool ReadOnly)
         : base(Parent, ReadOnly)
      {
      }

      #endregion constructor

      #region public methods

      /// <summary>
      /// Objektindentifikator (GUID)
      /// </summary>
      public override Guid Identification()
      {
         return m_ID;
      }

      /// <summary>
      /// Objektindentifikator (GUID)
      /// </summary>
      internal override void Identification(Guid ID)
      {
         m_ID = ID;
      }

      /// <summary>
      /// ID Member
      /// </summary>
      internal override string IdentificationColumn()
      {
         return ReportingBookFolderUserSetting.MEMBER_ID;
      }

      /// <summary>
      /// true wenn der Metadatenserver dieses Objekt verwaltet.
      /// </summary>
      internal override bool IsSsoMember()
      {
         return ReportingBookFolderUserSetting.OBJECTGROUP_SSO;
      }

      /// <summary>
      /// true wenn das Objekt verschiedene Parents haben kann.
      /// </summary>
      internal override bool MultipleParentType()
      {
         return true;
      }

      /// <summary>
      /// der Name des Objektes
      /// </summary>
      public override string IdentificationName()
      {
         // The type has no name column, so IdentificationName returns an empty string for every
         // instance and skips OnAccess.
         return "";
      }

      /// <summary>
      /// der Typ des Objektes
      /// </summary>
      public override string ObjectType()
      {
         return OBJECT_TYPE;
      }

      /// <summary>
      /// der Typ des Objektes
      /// </summary>
      public static string ObjectName()
      {
         return OBJECT_TYPE;
      }
      #endregion
			
      #region internal methods

      protected override void RefreshCollections()
      {
         // Both paths end without doing anything, because the class holds no child collections to
         // reload.
         if (this.ID == Guid.Empty)
            return;
      }

      protected override bool MakeNameUnique()
      {
         return false;
      }

      /// <summary>
      /// die Property 'Loaded' auf false setzen, und zuruecksetzen
      /// </summary>
      protected internal override void Clear()
      {
         // base.Clear runs first. The three foreign keys then go to Guid.Empty and Value to null,
         // while m_ID and the cached _id keep their values.
         base.Clear();
         m_IDFolderReport = Guid.Empty;
         m_IDAuthorizationUser = Guid.Empty;
         m_IDSetting = Guid.Empty;
         m_Value = null;
      }

      #endregion

      #region methods for the datalayer

      internal override bool SupportLazyLoading()
      {
         return false;
      }

      internal override void RefreshMember(DataRow dr)
      {
         // Only IDAuthorizationUser and Value are checked for DBNull. ID, IDFolderReport and
         // IDSetting are passed to ToGuid through ToString with no such check.
         m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
         m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
         if (!(dr[MEMBER_IDAUTHORIZATIONUSER] is System.DBNull))
         {
            m_IDAuthorizationUser = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONUSER].ToString());
         }
         else
         {
            m_IDAuthorizationUser = Guid.Empty;
         }
         m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
         if (!(dr[MEMBER_VALUE] is System.DBNull))
         {
            // The cast runs only after the DBNull check, so an empty Value column becomes null
            // instead of throwing.
            m_Value = (string)dr[MEMBER_VALUE];
         }
         else
         {
            m_Value = null;
         }
      }

      protected override void UpdateMember(DataTable dt, ref Object[] arr)
      {
         arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
         arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
         // Guid.Empty is written as DBNull, so a row read with a null user is written back with a
         // null user. IDFolderReport and IDSetting get no such mapping and are written as they
         // are.
         if (m_IDAuthorizationUser == Guid.Empty)
         {
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONUSER)] = DBNull.Value;
         }
         else
         {
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONUSER)] = m_IDAuthorizationUser;
         }
         arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
         arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
      }
      protected override void UpdateMemberFinished()
      {
      }
      protected override void LoadLazy(DataRow dr, bool refresh)
      {
         if (!IsValid)
            return;
      }

      protected override void FreeUnchangedLazyProperties(bool recursive)
      {
      }

      internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
      {
         // Returns true without saving when the object is invalid, or when it is neither checked
         // out nor new. The result is false only when Update returns false.
         if (IsValid)
         {
            if (IsCheckedout || IsNew)
            {
               if (! Update(throwException))
               {
                  return false;
               }
            }
         }
         return true;
      }

      #endregion

      #region Public Properties

      /// <summary>
      /// Objekt Indentifikator (GUID Wert)
      /// </summary>
      public Guid ID
      {
         get { return m_ID; }
      }

      /// <summary>
      /// Oid des aktuellen Objektes
      /// </summary>
      public ObjectId Oid
      {
         get { return _id ?? (_id = new ObjectId(m_ID)); }
      }

      /// <summary>
      /// Gibt ReportingBookFolderUserSetting History zurück.
      /// </summary>
      public ReportingBookFolderUserSettingHistories History
      {
         get
         {
            // History is fetched from the root's Factory with the root and this object on every
            // read, and is not kept in a field.
            ReportingBookFolderUserSettingHistories _histories = this.Root().Factory.CreateReportingBookFolderUserSettingHistories(this.Root(),this);
            return _histories;
         }

      }

      /// <summary>
      /// FolderReport
      /// </summary>
      public Guid IDFolderReport
      {
         get
         {
            OnAccess();
            return m_IDFolderReport;
         }
         set
         {
            if (this.Root().AllowSetterToRefreshMember)
            {
               OnAccess();
            }
            if (CanChange(true))
            {
               // The ID is stored before the parent check, so FolderReport below already resolves
               // the new folder.
               m_IDFolderReport = value;
               // If the new folder resolves and its ReportingBookFolderUserSettings collection is
               // not the current Parent, a debug line is logged and Parent is moved to that
               // collection. A null FolderReport leaves Parent as it is. FolderReport is evaluated
               // up to four times in this block, each time through the cache lookup.
               if ((FolderReport != null) && (!this.Parent.Equals(this.FolderReport.ReportingBookFolderUserSettings)))
               {
                  ApplicationContext.Log.Debug(this.GetType(), 101, "ReportingBookFolderUserSetting {0} is changing Parent to {1}", this.Identification(), this.FolderReport.Identification());
                  this.Parent = this.FolderReport.ReportingBookFolderUserSettings;
               }
               SetChanged();
            }
         }
      }
      /// <summary>
      /// FolderReport
      /// </summary>
      public ReportingBookFolder FolderReport
      {
         get
         {
            // Unlike AuthorizationUser and Setting, this getter does not call OnAccess and reads
            // m_IDFolderReport as it stands. An empty ID gives null.
            if (m_IDFolderReport != Guid.Empty)
            {
               // A cache hit of the right type is returned directly. Otherwise a
               // ReportingBookFolders collection with a null parent is initialised with WC_PREFIX
               // plus an ID filter on the upper-cased Guid. For example,
               // 3f2504e0-4f89-11d3-9a0c-0305e82c3301 is sent as
               // '3F2504E0-4F89-11D3-9A0C-0305E82C3301'. The collection is then indexed by the
               // same Guid.
               ITreeBase value = this.Root().Cache.GetObject(m_IDFolderReport);
               if (value is ReportingBookFolder)
               {
                  return (ReportingBookFolder)value;
               }
               else
               {
                  // The loaded collection takes this object's IsReadOnly flag.
                  ReportingBookFolders _s = this.Root().Factory.CreateReportingBookFolders(null,this.IsReadOnly);
                  _s.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() +"'");
                  return (ReportingBookFolder)_s[m_IDFolderReport];
               }
            }
            else
            {
               return null;
            }
         }
      }
      /// <summary>
      /// AuthorizationUser
      /// </summary>
      public Guid AuthorizationUserID
      {
         // AuthorizationUserID reads the field without OnAccess. Its internal setter skips both
         // CanChange and SetChanged.
         get
         {
            return m_IDAuthorizationUser;
         }
         internal set
         {
            m_IDAuthorizationUser = value;
         }
      }
      /// <summary>
      /// AuthorizationUser
      /// </summary>
      public AuthorizationObject AuthorizationUser
      {
         get
         {
            OnAccess();
            if (m_IDAuthorizationUser != Guid.Empty)
            {
               ITreeBase value = this.Root().Cache.GetObject(m_IDAuthorizationUser);
               if (value is AuthorizationObject)
               {
                  return (AuthorizationObject)value;
               }
               else
               {
                  AuthorizationObjects _s = this.Root().Factory.CreateAuthorizationObjects(null,this.IsReadOnly);
                  _s.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationUser.ToString().ToUpper() +"'");
                  return (AuthorizationObject)_s[m_IDAuthorizationUser];
               }
            }
            else
            {
               return null;
            }
         }
         set
         {
            if (this.Root().AllowSetterToRefreshMember)
            {
               OnAccess();
            }
            if (CanChange(true))
            {
               // A null user, or one whose Root() differs from this object's, clears the link to
               // Guid.Empty instead of throwing, and SetChanged still runs.
               if (value != null)
               {
                  if (this.Root() == value.Root())
                  {
                     m_IDAuthorizationUser = value.Identification();
                  }
                  else
                  {
                     m_IDAuthorizationUser = Guid.Empty;
                  }
               }
               else
               {
                  m_IDAuthorizationUser = Guid.Empty;
               }
               SetChanged();
            }
         }
      }
      /// <summary>
      /// Setting
      /// </summary>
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
      /// <summary>
      /// Setting
      /// </summary>
      public Setting Setting
      {
         get
         {
            OnAccess();
            // Setting is mandatory: an empty ID makes the getter throw
            // EmptyMemberPropertyException, where FolderReport and AuthorizationUser return null.
            if (m_IDSetting != Guid.Empty)
            {
               ITreeBase value = this.Root().Cache.GetObject(m_IDSetting);
               if (value is Setting)
               {
                  return (Setting)value;
               }
               else
               {
                  Settings _s = this.Root().Factory.CreateSettings(null,this.IsReadOnly);
                  _s.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() +"'");
                  return (Setting)_s[m_IDSetting];
               }
            }
            else
            {
               throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
            }
         }
         set
         {
            if (this.Root().AllowSetterToRefreshMember)
            {
               OnAccess();
            }
            if (CanChange(true))
            {
               // Unlike AuthorizationUser, a null value or a Setting from another root throws
               // before SetChanged. In that case m_IDSetting keeps its previous value.
               if (value != null)
               {
                  if (this.Root() == value.Root())
                  {
                     m_IDSetting = value.Identification();
                  }
                  else
                  {
                     throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                  }
               }
               else
               {
                  throw new DWCoreEmptyArgumentException("Setting"); 
               }
               SetChanged();
            }
         }
      }
      /// <summary>
      /// Gibt die Value
      /// </summary>
      public String Value
      {
         get
         {
            OnAccess();
            return m_Value;
         }
         set
         {
            if (this.Root().AllowSetterToRefreshMember)
            {
               OnAccess();
            }
            if (CanChange(true))
            {
               m_Value = value;
               SetChanged();
            }
         }
      }
      #endregion

		#region class property members

      public static string Property_ID
      { 
         get 
         { 
            return ReportingBookFolderUserSetting.MEMBER_ID;
         } 
      }
      public static string Property_IDFolderReport
      { 
         get 
         { 
            return ReportingBookFolderUserSetting.MEMBER_IDFOLDERREPORT;
         } 
      }
      public static string Property_IDAuthorizationUser
      { 
         get 
         { 
            return ReportingBookFolderUserSetting.MEMBER_IDAUTHORIZATIONUSER;
         } 
      }
      public static string Property_IDSetting
      { 
         get 
         { 
            return ReportingBookFolderUserSetting.MEMBER_IDSETTING;
         } 
      }
      public static string Property_Value
      { 
         get 
         { 
            return ReportingBookFolderUserSetting.MEMBER_VALUE;
         } 
      }
      #endregion

      #region Members

      internal const string CLASSNAME = "ReportingBookFolderUserSetting";

      internal const string OBJECT_TYPE = "ReportingObjectUserSetting";
		
      internal const bool OBJECTGROUP_SSO = false;
		
		
      internal const string MEMBER_ID = "ID";

      internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";

      internal const string MEMBER_IDAUTHORIZATIONUSER = "IDAuthorizationUser";

      internal const string MEMBER_IDSETTING = "IDSetting";

      internal const string MEMBER_VALUE = "Value";

      #endregion


      #region Members


      private ObjectId _id = null;
      private Guid m_ID;


      private Guid m_IDFolderReport;


      /// <summary>
      /// Guid.Empty here means that no user is linked. RefreshMember and UpdateMember map it to and
      /// from DBNull.
      /// </summary>
      private Guid m_IDAuthorizationUser;


      private Guid m_IDSetting;


      private String m_Value;

      #endregion


      #region datacollection function

      internal override StringCollection DataMembers()
      {
         // Lists the five columns in the order RefreshMember reads them. UpdateMember places
         // values by column name, so this order does not decide array positions.
         StringCollection sc = new StringCollection();
         sc.Add(MEMBER_ID);
         sc.Add(MEMBER_IDFOLDERREPORT);
         sc.Add(MEMBER_IDAUTHORIZATIONUSER);
         sc.Add(MEMBER_IDSETTING);
         sc.Add(MEMBER_VALUE);
         return sc;
      }
      #endregion
   }
}
