namespace AlnoLix.Tree
{
   using System;
   using System.Collections.Specialized;
   using System.Data;
   using ZalneZa.Common.Application;
   using ZalneZa.Common;
   using AlnoLix.Tools;
   /// <summary>
   /// The sas parameter files to execute DWPackages
   /// </summary>
   public class ModelParameterFile : DataObjectBase
   {
      #region Variables
      /// <summary>
      /// Built lazily by Oid from m_ID. It is never rebuilt, so an ObjectId taken before the ID is
      /// assigned keeps the old Guid.
      /// </summary>
      private ObjectId _id;

#region Member Variables
      private System.Guid m_ID;
      private System.Guid m_IDModel;
      private System.String m_Description;
      private System.Guid m_IDProjectCommand;
      private System.Boolean m_UseExternalFile;
      private System.String m_ExternalFilename;
#endregion //Member Variables

#region Constant Variables
      internal const string CLASSNAME = "ModelParameterFile";
      internal const string OBJECT_TYPE = CLASSNAME;

      /// <summary>
      /// Parameter files are not single-sign-on members. IsSsoMember returns this constant.
      /// </summary>
      internal const bool OBJECTGROUP_SSO = false;
      internal const string MEMBER_ID = "ID";
      internal const string MEMBER_IDMODEL = "IDModel";
      internal const string MEMBER_NAME = "Name";
      internal const string MEMBER_DESCRIPTION = "Description";
      internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";
      internal const string MEMBER_USEEXTERNALFILE = "UseExternalFile";
      internal const string MEMBER_EXTERNALFILENAME = "ExternalFilename";
      #endregion //Constant Variables
      #endregion //Variables

#region Properties
      /// <summary>
      /// Holds the property name for the ModelParameterFile.Identification (bzw. ID) - property for the Queryengine
      /// </summary>
      public static string Property_ID{ get{ return MEMBER_ID; } }
      /// <summary>
      /// Holds the property name for the ModelParameterFile.IDModel - property for the Queryengine
      /// </summary>
      public static string Property_IDModel{ get{ return MEMBER_IDMODEL; } }
      /// <summary>
      /// Holds the property name for the ModelParameterFile.Name - property for the Queryengine
      /// </summary>
      public static string Property_Name{ get{ return MEMBER_NAME; } }
      /// <summary>
      /// Holds the property name for the ModelParameterFile.Description - property for the Queryengine
      /// </summary>
      public static string Property_Description{ get{ return MEMBER_DESCRIPTION; } }
      /// <summary>
      /// Holds the property name for the ModelParameterFile.IDProjectCommand - property for the Queryengine
      /// </summary>
      public static string Property_IDProjectCommand{ get{ return MEMBER_IDPROJECTCOMMAND; } }
      /// <summary>
      /// Holds the property name for the ModelParameterFile.UseExternalFile - property for the Queryengine
      /// </summary>
      public static string Property_UseExternalFile{ get{ return MEMBER_USEEXTERNALFILE; } }
      /// <summary>
      /// Holds the property name for the ModelParameterFile.ExternalFilename - property for the Queryengine
      /// </summary>
      public static string Property_ExternalFilename{ get{ return MEMBER_EXTERNALFILENAME; } }
      #endregion //Properties

#region Variables
#endregion //Variables

#region Constructors
#endregion //Constructors

#region Internal Methods
      /// <summary>
      /// Returns the names of the columns for the data members.<br/>
      /// For internal use only.
      /// </summary>
      /// <returns>The names of the columns for the data members.</returns>
      internal override StringCollection DataMembers()
      {
         // The order and names here must match the MEMBER_ constants used by RefreshMember and
         // UpdateMember. A column missing from this list is never loaded or saved.
         return new StringCollection()
    {
      ModelParameterFile.MEMBER_ID        
      ,ModelParameterFile.MEMBER_IDMODEL        
      ,ModelParameterFile.MEMBER_NAME        
      ,ModelParameterFile.MEMBER_DESCRIPTION        
      ,ModelParameterFile.MEMBER_IDPROJECTCOMMAND        
      ,ModelParameterFile.MEMBER_USEEXTERNALFILE        
      ,ModelParameterFile.MEMBER_EXTERNALFILENAME        
    };
      }

      /// <summary>
      /// Name starts as an empty string, not null, and Clear resets it to "". IdentificationName
      /// therefore returns "" for an unloaded object.
      /// </summary>
      private string m_Name = "";
      protected internal ModelParameterFile(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
      {
      }
#endregion //Constructors

#region Object Identification

      /// <summary>
      /// Returns the ID - a Guid. 
      /// </summary>
      public override Guid Identification()
      {
         return this.m_ID;
      }

      internal override void Identification(Guid ID)
      {
         this.m_ID = ID;
      }

      internal override string IdentificationColumn()
      {
         return ModelParameterFile.MEMBER_ID;
      }

      internal override bool IsSsoMember()
      {
         return ModelParameterFile.OBJECTGROUP_SSO;
      }

      internal override bool MultipleParentType()
      {
         // A parameter file can hang under more than one parent type. The IDModel setter relies on
         // this when it moves the object to another model's collection.
         return true;
      }

      public override string IdentificationName()
      {
         // Loads the members first, so the name is current before it is returned.
         OnAccess();
         return this.m_Name;
      }

      public override string ObjectType()
      {
         return ModelParameterFile.OBJECT_TYPE;
      }

      public static string ObjectName()
      {
         return ModelParameterFile.OBJECT_TYPE;
      }
#endregion //Object Identification

#region Refresh
      /// <summary>Refreshes all object collections. For internal use only.</summary>
      protected override void RefreshCollections()
      {
         // There are no child collections, so this check has no effect.
         if(this.ID != Guid.Empty)
         {
         }
      }

      protected override bool MakeNameUnique()
      {
         // Names are not made unique automatically. Duplicate names across parameter files are
         // allowed here.
         return false;
      }

      protected internal override void Clear()
      {
         // The base reset runs first. m_ID is left alone, so a cleared object keeps its identity.
         base.Clear();
         this.m_IDModel = Guid.Empty;
         this.m_Name = "";
         this.m_Description = null;
         this.m_IDProjectCommand = Guid.Empty;
         this.m_UseExternalFile = false;
         this.m_ExternalFilename = null;
      }

      internal override bool SupportLazyLoading()
      {
         // Every member is read in RefreshMember, so no lazy properties exist. LoadLazy and
         // FreeUnchangedLazyProperties are therefore empty.
         return false;
      }

      internal override void RefreshMember(DataRow dr)
      {
         // The Guid columns are converted through ToString, which also accepts providers that
         // return the key as text. IDModel has no DBNull check, so a null model id fails here.
         this.m_ID = DWConvertion.ToGuid(dr[ModelParameterFile.MEMBER_ID].ToString());
         this.m_IDModel = DWConvertion.ToGuid(dr[ModelParameterFile.MEMBER_IDMODEL].ToString());
         this.m_Name = (System.String)dr[ModelParameterFile.MEMBER_NAME];
         if (!(dr[ModelParameterFile.MEMBER_DESCRIPTION] is System.DBNull))
            this.m_Description = (System.String)dr[ModelParameterFile.MEMBER_DESCRIPTION];
         else
            this.m_Description = null;
         // A null project command is stored as Guid.Empty. UpdateMember maps Guid.Empty back to
         // DBNull, so a null survives a load and save.
         if (!(dr[ModelParameterFile.MEMBER_IDPROJECTCOMMAND] is System.DBNull))
            this.m_IDProjectCommand = DWConvertion.ToGuid(dr[ModelParameterFile.MEMBER_IDPROJECTCOMMAND].ToString());
         else
            this.m_IDProjectCommand = Guid.Empty;
         this.m_UseExternalFile = DWConvertion.ToBoolean(dr[ModelParameterFile.MEMBER_USEEXTERNALFILE]);
         if (!(dr[ModelParameterFile.MEMBER_EXTERNALFILENAME] is System.DBNull))
            this.m_ExternalFilename = (System.String)dr[ModelParameterFile.MEMBER_EXTERNALFILENAME];
         else
            this.m_ExternalFilename = null;
      }

      /// <summary>
      /// Columns are looked up by name, so the order of the table's columns does not matter. If a
      /// column is absent, IndexOf returns -1 and the assignment throws.
      /// </summary>
      protected override void UpdateMember(DataTable dt, ref object[] arr)
      {
         arr[dt.Columns.IndexOf(ModelParameterFile.MEMBER_ID)] = m_ID;
         arr[dt.Columns.IndexOf(ModelParameterFile.MEMBER_IDMODEL)] = m_IDModel;
         arr[dt.Columns.IndexOf(ModelParameterFile.MEMBER_NAME)] = m_Name;
         // Null Description and ExternalFilename values are passed on as null. Unlike
         // IDProjectCommand, they are not converted to DBNull here.
         arr[dt.Columns.IndexOf(ModelParameterFile.MEMBER_DESCRIPTION)] = m_Description;
         // Guid.Empty means "no command". It is written as DBNull and never as an all-zero Guid.
         if (this.m_IDProjectCommand == Guid.Empty)
            arr[dt.Columns.IndexOf(ModelParameterFile.MEMBER_IDPROJECTCOMMAND)] = System.DBNull.Value;
         else
            arr[dt.Columns.IndexOf(ModelParameterFile.MEMBER_IDPROJECTCOMMAND)] = m_IDProjectCommand;
         arr[dt.Columns.IndexOf(ModelParameterFile.MEMBER_USEEXTERNALFILE)] = m_UseExternalFile;
         arr[dt.Columns.IndexOf(ModelParameterFile.MEMBER_EXTERNALFILENAME)] = m_ExternalFilename;
      }

      protected override void UpdateMemberFinished()
      {
      }

      protected override void LoadLazy(DataRow dr, bool refresh)
      {
         if (!this.IsValid) return;
      }

      protected override void FreeUnchangedLazyProperties(bool recursive)
      {
      }
#endregion //Refresh

#region Update
#region UpdateInfo
      /// <summary>
      /// Determines if the object and all child collections need to be updated.
      /// Depends on the state IsNew/IsCheckedout.<br/>
      /// For internal use only.
      /// </summary>
      /// <param name="recursive">If true, will also iterate child object collections.</param>
      /// <param name="throwException">If true, throws a DataNotUpdatedException in case of errors.</param>
      /// <returns>True, if the objects and sub collections are in a valid state.</returns>
      internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
      {
         // if this object is empty, do not update
         if(!this.IsValid) return true;
         // Only new or checked-out objects are written. Unchanged, loaded objects return true
         // without touching the database.
         if(this.IsCheckedout || this.IsNew)
         {
            if(!this.Update(throwException))
               return false;
         }
         return true;
      }
#endregion //UpdateInfo
#endregion //Update

#region Getter-Methods
      /// <summary>
      /// An unique id
      /// </summary>
      public System.Guid ID
      {
         get
         {
            // Returns the field directly without OnAccess, so the ID is readable before the
            // members are loaded.
            return m_ID;
         }
      }

      /// <summary>
      /// An object containing the ObjectType and the ID) - a Guid. 
      /// </summary>
      public ObjectId Oid
      {
         get
         {
            if (this._id == null)
            {
               this._id = new ObjectId(m_ID);
            }
            
            return this._id;
         }
      }

      public ModelParameterFileHistories History
      {
        get 
	     {
            ModelParameterFileHistories Out;
            // Each read creates a new history collection through the factory. Hold on to the
            // result instead of reading the property repeatedly.
            Out = Root().Factory.CreateModelParameterFileHistories(Root(), this);
            return Out;
	     }
      }

      /// <summary>
      /// set by application
      /// </summary>
      public System.Guid IDModel
      {
         get { OnAccess();
            return this.m_IDModel; }
         // The refresh before a change runs only when the root allows it. Otherwise the setter
         // works on whatever is loaded.
         set { if (Root().AllowSetterToRefreshMember) OnAccess();
            if (CanChange(true))
            {
               this.m_IDModel = value;
               
               // Change Parent if model was changed
               if (this.Model != null && !this.m_Parent.Equals(this.Model.ModelParameterFiles))
               {
                  ApplicationContext.Log.Debug(this.GetType(), 101, "ModelParameterFile {0} is changing Parent to {1}", this.Identification(), this.Model.Identification());
                  this.m_Parent = this.Model.ModelParameterFiles;
               }
               // SetChanged runs only after a successful CanChange. On a read-only object the
               // assignment is silently ignored.
               SetChanged();
            }
         }
      }
      
      public Model Model
      {
         get { OnAccess();
            // Guid.Empty yields null, unlike ModelAttributeTableMap, whose link getters throw on
            // an empty id.
            if (m_IDModel!=Guid.Empty)
            {
               // The cache is tried first. On a miss, a one-row collection is loaded with a filter
               // on the upper-cased Guid text. For example, the ID filter is built from
               // "3F2504E0-4F89-11D3-9A0C-0305E82C3301".
               ITreeBase member = Root().Cache.GetObject(m_IDModel);
               if (member is Model)
               {
                  return (Model)member;
               }
               Models tmp = Root().Factory.CreateModels(null, IsReadOnly);
               tmp.Init(WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'");
               // The result is taken from the filtered collection by Guid.
               return tmp[m_IDModel];
            }
            return null;
         }
      }
      public System.String Name
      {
         get { OnAccess();
            return this.m_Name; }
         set { if (Root().AllowSetterToRefreshMember) OnAccess();
            if (CanChange(true))
            {
               this.m_Name = value;
               SetChanged();
            }
         }
      }
      /// <summary>
      /// Holds the description of the parameter file
      /// </summary>
      public System.String Description
      {
         get { OnAccess();
            return this.m_Description; }
         set { if (Root().AllowSetterToRefreshMember) OnAccess();
            if (CanChange(true))
            {
               this.m_Description = value;
               SetChanged();
            }
         }
      }

      /// <summary>
      /// optional, the command, which executes the DWPackage using the parmameter file
      /// </summary>
      public System.Guid ProjectCommandID
      {
         // Raw access to the id with no load or change tracking. The setter is internal and does
         // not call SetChanged.
         get { return this.m_IDProjectCommand; }
         internal set { this.m_IDProjectCommand = value; }
      }

      /// <summary>
      /// optional, the command, which executes the DWPackage using the parmameter file
      /// </summary>
      public ProjectCommand ProjectCommand
      {
         get { OnAccess();
            if (m_IDProjectCommand!=Guid.Empty)
            {
               ITreeBase member = Root().Cache.GetObject(m_IDProjectCommand);
               if (member is ProjectCommand)
               {
                  return (ProjectCommand)member;
               }
               ProjectCommands tmp = Root().Factory.CreateProjectCommands(null, IsReadOnly);
               tmp.Init(WC_PREFIX + "ID='" + m_IDProjectCommand.ToString().ToUpper() + "'");
               return tmp[m_IDProjectCommand];
            }
            return null;
         }
         set
         { if (Root().AllowSetterToRefreshMember) { OnAccess(); }
            if (CanChange(true))
            {
               // only accept objects from the same treebase
               if (value!=null)
               {
                  // A command from another root is not an error here. It silently clears the link
                  // to Guid.Empty, whereas ModelAttributeTableMap throws in the same case.
                  if (Root() == value.Root()) this.m_IDProjectCommand = value.Identification(); else this.m_IDProjectCommand = Guid.Empty;
               }
               else
               {
                  // Assigning null removes the link. It is saved as DBNull.
                  this.m_IDProjectCommand = Guid.Empty;
               }
               SetChanged();
            }
         }
      }
      /// <summary>
      /// Indicator, to use an external file
      /// </summary>
      public System.Boolean UseExternalFile
      {
         get { OnAccess();
            return this.m_UseExternalFile; }
         set { if (Root().AllowSetterToRefreshMember) OnAccess();
            if (CanChange(true))
            {
               this.m_UseExternalFile = value;
               SetChanged();
            }
         }
      }
      /// <summary>
      /// External Filename
      /// </summary>
      public System.String ExternalFilename
      {
         get { OnAccess();
            return this.m_ExternalFilename; }
         set { if (Root().AllowSetterToRefreshMember) OnAccess();
            if (CanChange(true))
            {
               this.m_ExternalFilename = value;
               SetChanged();
            }
         }
      }
#endregion //Getter-Methods
   }
}
