/*
 * Maps one row with ID, Name, Description and Enum columns onto an object managed by
 * DataObjectBase. RefreshMember fills the private fields from a DataRow, and UpdateMember writes
 * them back into an object array by column index. DataMembers lists the same four column names
 * that the MEMBER_ constants hold. The Name, Description and Enum getters call OnAccess before
 * returning, while the setters write only after CanChange(true) and then call SetChanged. Lazy
 * loading is off and the lazy and collection hooks do no work. GetEnumID maps an
 * EReportingBookFolderType value to a Guid read from its attribute.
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
   /// Die ReportingBookFolderType repräsentiert einen Datensatz der Tabelle ReportingBookFolderType.
   /// </summary>
   public class ReportingBookFolderType : DataObjectBase
   {
      #region constructor
      /// <summary>
      /// Überladener Konstruktor
      /// </summary>
      protected internal ReportingBookFolderType(DataCollectionBase<ReportingBookFolderType> Parent, bool ReadOnly)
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
         return ReportingBookFolderType.MEMBER_ID;
      }

      /// <summary>
      /// true wenn der Metadatenserver dieses Objekt verwaltet.
      /// </summary>
      internal override bool IsSsoMember()
      {
         return ReportingBookFolderType.OBJECTGROUP_SSO;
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
         // Unlike Identification, which returns m_ID directly, the name goes through OnAccess
         // first, as the Name getter does.
         OnAccess();
         return m_Name;
      }

      /// <summary>
      /// der Typ des Objektes
      /// </summary>
      public override string ObjectType()
      {
         return ReportingBookFolderType.OBJECT_TYPE;
      }

      /// <summary>
      /// der Typ des Objektes
      /// </summary>
      public static string ObjectName()
      {
         return ReportingBookFolderType.OBJECT_TYPE;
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
         // base.Clear runs first. The data fields then go back to their initial values: empty
         // Name, null Description and Enum 0. m_ID and the cached _id are not touched, so the
         // object keeps its identity.
         base.Clear();
         m_Name = "";
         m_Description = null;
         m_Enum = 0;
      }

      #endregion

      #region methods for the datalayer

      internal override bool SupportLazyLoading()
      {
         // With lazy loading off, RefreshMember is the single place in this class where the
         // columns are read, and LoadLazy has nothing to fetch.
         return false;
      }

      internal override void RefreshMember(DataRow dr)
      {
         m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
         // Name is cast straight to string, so a DBNull in that column throws
         // InvalidCastException. Only Description may be DBNull, and it becomes null.
         m_Name = (string)dr[MEMBER_NAME];
         if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
         {
            m_Description = (string)dr[MEMBER_DESCRIPTION];
         }
         else
         {
            m_Description = null;
         }
         // Convert.ToInt32 accepts any numeric column type: a stored short 3 or long 3 both give
         // 3. A DBNull throws, and a long outside the Int32 range throws OverflowException.
         m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
      }

      protected override void UpdateMember(DataTable dt, ref Object[] arr)
      {
         // Each value lands at its column's index in dt, so arr must be sized for dt and every
         // MEMBER_ column must exist there. IndexOf returns -1 for a missing column, and the write
         // then fails.
         arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
         arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
         arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
         arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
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
         // ID is returned without OnAccess, unlike Name, Description and Enum.
         get { return m_ID; }
      }

      /// <summary>
      /// Oid des aktuellen Objektes
      /// </summary>
      public ObjectId Oid
      {
         // The ObjectId is built from m_ID on the first read and cached in _id, and later reads
         // return that same instance.
         get { return _id ?? (_id = new ObjectId(m_ID)); }
      }

      /// <summary>
      /// Name
      /// </summary>
      public string Name
      {
         get
         {
            OnAccess();
            return m_Name;
         }
         set
         {
            // OnAccess runs in a setter only when the root's AllowSetterToRefreshMember is set.
            // Otherwise the new value is applied to the fields as they stand.
            if (this.Root().AllowSetterToRefreshMember)
            {
               OnAccess();
            }
            // The field is written and SetChanged is called only when CanChange(true) returns
            // true. When it returns false, the new value is dropped.
            if (CanChange(true))
            {
               m_Name = value;
               SetChanged();
            }
         }
      }
      /// <summary>
      /// Description
      /// </summary>
      public string Description
      {
         get
         {
            OnAccess();
            return m_Description;
         }
         set
         {
            if (this.Root().AllowSetterToRefreshMember)
            {
               OnAccess();
            }
            if (CanChange(true))
            {
               m_Description = value;
               SetChanged();
            }
         }
      }
      /// <summary>
      /// Enum
      /// </summary>
      public Int32 Enum
      {
         get
         {
            OnAccess();
            return m_Enum;
         }
         set
         {
            if (this.Root().AllowSetterToRefreshMember)
            {
               OnAccess();
            }
            if (CanChange(true))
            {
               m_Enum = value;
               SetChanged();
            }
         }
      }
      #endregion

		#region class property members

      /// <summary>
      /// These static properties expose the column names outside the assembly, since the MEMBER_
      /// constants themselves are internal.
      /// </summary>
      public static string Property_ID
      { 
         get 
         { 
            return ReportingBookFolderType.MEMBER_ID;
         } 
      }
      public static string Property_Name
      { 
         get 
         { 
            return ReportingBookFolderType.MEMBER_NAME;
         } 
      }
      public static string Property_Description
      { 
         get 
         { 
            return ReportingBookFolderType.MEMBER_DESCRIPTION;
         } 
      }
      public static string Property_Enum
      { 
         get 
         { 
            return ReportingBookFolderType.MEMBER_ENUM;
         } 
      }
      #endregion

      #region Members

      internal const string CLASSNAME = "ReportingBookFolderType";

      internal const string OBJECT_TYPE = "ReportingBookFolderType";
		
      internal const bool OBJECTGROUP_SSO = false;
		
		
      internal const string MEMBER_ID = "ID";

      internal const string MEMBER_NAME = "Name";

      internal const string MEMBER_DESCRIPTION = "Description";

      internal const string MEMBER_ENUM = "Enum";

      #endregion


      #region Members


      private ObjectId _id = null;
      private Guid m_ID;


      private String m_Name = "";


      private String m_Description;


      private Int32 m_Enum;

      #endregion


      #region datacollection function

      internal override StringCollection DataMembers()
      {
         // Lists the same four columns that RefreshMember reads and UpdateMember writes, in the
         // same order.
         StringCollection sc = new StringCollection();
         sc.Add(MEMBER_ID);
         sc.Add(MEMBER_NAME);
         sc.Add(MEMBER_DESCRIPTION);
         sc.Add(MEMBER_ENUM);
         return sc;
      }
      #endregion

      #region Enum Extensions

      /// <summary>
      /// Finds the enum member's field by name through reflection and returns the Guid from its
      /// EnumMetaIdentificationAttribute. It returns Guid.Empty when no field or attribute matches.
      /// </summary>
      public static Guid GetEnumID(EReportingBookFolderType enumKey)
      {
         Guid guidRetVal = Guid.Empty;
         Type t = enumKey.GetType();
         // ToString gives a member name only for a defined value. An undefined value such as
         // (EReportingBookFolderType)99 gives "99", so GetField returns null and the result stays
         // Guid.Empty.
         System.Reflection.FieldInfo fi = t.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
         if (fi != null)
         {
            object[] attrs = fi.GetCustomAttributes(false);

            for (int i = 0; i < attrs.Length; i++)
            {
               // The exact attribute type is compared, so a derived attribute class is not
               // matched. The first match ends the loop.
               if (attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
               {
                  guidRetVal = new Guid(((EnumMetaIdentificationAttribute)attrs[i]).ID);
                  break;
               }
            }
         }
         return guidRetVal;
      }

      #endregion
   }
}
