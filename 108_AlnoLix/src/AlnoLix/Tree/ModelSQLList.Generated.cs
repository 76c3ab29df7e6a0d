/*
 * Holds one SQL-list entry of a model as a tree data object. RefreshMember copies a DataRow's ID,
 * IDModel, Name, Description and IDProjectCommand columns into backing fields, and UpdateMember
 * writes them back into an object array at the DataTable's column positions. Public getters call
 * OnAccess first. Setters assign only when CanChange(true) allows it, and then call SetChanged.
 * The Model and ProjectCommand properties turn a stored Guid into an object, first through the
 * root cache and otherwise through a new collection filtered on that ID. Setting IDModel can also
 * move the object into the referenced model's ModelSQLLists collection.
 */
using System;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.QueryModel;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using System.Collections.Specialized;

namespace AlnoLix.Tree {


    public class ModelSQLList : DataObjectBase {

        internal const string CLASSNAME = "ModelSQLList";
		internal const string OBJECT_TYPE = "ModelSQLList";
        /// <summary>
        /// Kept in step with IsSsoMember, which also returns false for this type.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// These names serve both as the DataMembers list and as the DataRow and DataTable column
        /// keys in RefreshMember and UpdateMember, so changing one changes the database column it
        /// binds to.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDMODEL = "IDModel";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";


        /// <summary>
        /// Created on the first Oid read from the current m_ID and reused on later reads.
        /// </summary>
        private ObjectId _id;

        
        // backing fields
        private Guid m_ID;
        private Guid m_IDModel;
        /// <summary>
        /// Clear restores the same defaults: Name "" and Description null.
        /// </summary>
        private String m_Name = "";
        private String m_Description = null;
        /// <summary>
        /// Guid.Empty means no project command. UpdateMember writes it as DBNull, and RefreshMember
        /// maps DBNull back to Guid.Empty.
        /// </summary>
        private Guid m_IDProjectCommand;

        public static string Property_ID { get { return ModelSQLList.MEMBER_ID; } }
        public static string Property_IDModel { get { return ModelSQLList.MEMBER_IDMODEL; } }
        public static string Property_Name { get { return ModelSQLList.MEMBER_NAME; } }
        public static string Property_Description { get { return ModelSQLList.MEMBER_DESCRIPTION; } }
        public static string Property_IDProjectCommand { get { return ModelSQLList.MEMBER_IDPROJECTCOMMAND; } }


        /// <summary>
        /// Builds a new StringCollection on every call, listing the five persisted columns in
        /// declaration order.
        /// </summary>
        internal override StringCollection DataMembers() {
            StringCollection names = new StringCollection();
            names.Add(ModelSQLList.MEMBER_ID);
            names.Add(ModelSQLList.MEMBER_IDMODEL);
            names.Add(ModelSQLList.MEMBER_NAME);
            names.Add(ModelSQLList.MEMBER_DESCRIPTION);
            names.Add(ModelSQLList.MEMBER_IDPROJECTCOMMAND);
            return names;
        }


        protected internal ModelSQLList(DataCollectionBase<ModelSQLList> Parent, bool ReadOnly)
            : base(Parent, ReadOnly) {

        }

        #region ITB Implementierung

        public override Guid Identification() {
            return m_ID;
        }

        internal override void Identification(Guid ID) {
            m_ID = ID;
        }

        internal override String IdentificationColumn() {
            return MEMBER_ID;
        }

		internal override bool IsSsoMember() {
			return (false);
		}

		internal override bool MultipleParentType() {
			return (true);
		}

		/// <summary>
		/// Unlike Identification, this calls OnAccess before it returns the name.
		/// </summary>
		public override String IdentificationName() {
            OnAccess();            
			return m_Name;
		}

        public override String ObjectType() {
            return "ModelSQLList";
        }
        public static String ObjectName() {
            return "ModelSQLList";
        }

        protected override void RefreshCollections() {
        }

        protected override bool MakeNameUnique() {
            return false;
        }

        #endregion

        #region Implementierung DataObjectBase
        /// <summary>
        /// m_ID is not reset, so the object keeps its identity after Clear.
        /// </summary>
        protected internal override void Clear() {
            base.Clear();
            m_IDModel = Guid.Empty;
            m_Name = "";
            m_Description = null;
            m_IDProjectCommand = Guid.Empty;

        }

        internal override bool SupportLazyLoading() {
            return false;
        }

        internal override void RefreshMember(DataRow dr) {
            // The value is converted through its string form, so the column may hold either a Guid
            // or its text.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
            // This is a direct cast, so a DBNull Name throws InvalidCastException, while
            // Description and IDProjectCommand are checked for DBNull.
            m_Name = (String)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is DBNull)) {
                m_Description = (String)dr[MEMBER_DESCRIPTION];
            }
            else {
                m_Description = null;
            }
            if (!(dr[MEMBER_IDPROJECTCOMMAND] is DBNull)) {
                m_IDProjectCommand = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCOMMAND].ToString());
            }
            else {
                m_IDProjectCommand = Guid.Empty;
            }
                   }

        #endregion

        #region Implementierung DataObjectBase.DataMembers

        /// <summary>
        /// Values are placed by dt.Columns.IndexOf. Each column must exist in dt, because IndexOf
        /// returns -1 for a missing name and the array write then throws.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr) {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = m_IDModel;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            // An empty Guid is stored as DBNull, so an unset command reads back as Guid.Empty.
            if (m_IDProjectCommand == Guid.Empty) {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = DBNull.Value;
            }
            else {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = m_IDProjectCommand;
            }
                   }

        protected override void UpdateMemberFinished() {
        }

        protected override void LoadLazy(DataRow dr, bool refresh) {
            // needed to get InvalidCheck without exception. IsValid => IsAccessible => Loaded => GetMembers
            if (IsValid) {
            }

        }

        protected override void FreeUnchangedLazyProperties(bool recursive) {
        }

        /// <summary>
        /// An invalid object reports success without saving. A valid one returns true when it is
        /// neither checked out nor new, and otherwise returns the result of Update(throwException).
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
			if (IsValid) {
                return ((!IsCheckedout && !IsNew) || Update(throwException));
            }
            return (true);
        }

        #endregion

        #region Member Access


        /// <summary>
        /// Reads the field directly without OnAccess, like Identification.
        /// </summary>
        public Guid ID {
            get {
                return m_ID;
            }
        }


        public ObjectId Oid {
            get {
                return _id ?? (_id = new ObjectId(m_ID));
            }
        }


		/// <summary>
		/// Each read asks the root factory for a new histories collection bound to this object.
		/// </summary>
		public ModelSQLListHistories History {
			get {
				ModelSQLListHistories collection = this.Root().Factory.CreateModelSQLListHistories(this.Root(), this);
				return (collection);
			}
		}

		

        public Guid IDModel {
			get {
                OnAccess();
                return m_IDModel;
			}
			// OnAccess runs before the change only when the root allows setters to refresh
			// members.
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
                    // m_IDModel must be assigned before the Model lookup below, so that the lookup
                    // resolves the new ID.
                    m_IDModel = value;
                    // Reparenting happens only when the new model resolves and the current Parent
                    // is not already that model's ModelSQLLists. An unresolvable ID leaves Parent
                    // unchanged.
                    if (this.Model!=null && !(this.Parent.Equals(this.Model.ModelSQLLists))) {
                        ApplicationContext.Log.Debug(this.GetType(), 101, "ModelSQLList {0} is changing Parent to {1}", new object[] { this.Identification(), this.Model.Identification() });
                        this.Parent = this.Model.ModelSQLLists;
                    }							
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// There is no OnAccess here, and Guid.Empty yields null. Otherwise a cached Model is
		/// returned. On a cache miss, a parentless Models collection is initialised with a filter
		/// on the upper-cased Guid text, ID='XXXXXXXX-...', and then indexed by the Guid.
		/// </summary>
		public Model Model {
			get {
				if (m_IDModel != Guid.Empty) {
					ITreeBase result = this.Root().Cache.GetObject(m_IDModel);
					if (result is Model)
						return result as Model;
					Models container = this.Root().Factory.CreateModels(null, IsReadOnly);
					container.Init(WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'");                    
                    return container[m_IDModel] as Model;
				}
				return (null);
			}
		}

        public String Name {            
			get {
                OnAccess();
                return m_Name;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
                    m_Name = value;					
					SetChanged();
				}
			}
		}

        public String Description {            
			get {
                OnAccess();
                return m_Description;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
                    m_Description = value;					
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Raw access to the stored ID. The internal setter skips CanChange and SetChanged, so it
		/// does not mark the object as changed.
		/// </summary>
		public Guid ProjectCommandID {
			get {
                return m_IDProjectCommand;
			}
			internal set {
				m_IDProjectCommand = value;
			}
		}

		
		/// <summary>
		/// Resolution works as in Model, but this getter calls OnAccess first.
		/// </summary>
		public ProjectCommand ProjectCommand {
			get {
                OnAccess();
				if (m_IDProjectCommand != Guid.Empty) {
					ITreeBase result = this.Root().Cache.GetObject(m_IDProjectCommand);
					if (result is ProjectCommand)
						return result as ProjectCommand;
					ProjectCommands container = this.Root().Factory.CreateProjectCommands(null, IsReadOnly);
					container.Init(WC_PREFIX + "ID='" + m_IDProjectCommand.ToString().ToUpper() + "'");                    
                    return container[m_IDProjectCommand] as ProjectCommand;
				}
				return (null);
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {                    
                    // A null value, or a command from a different root, silently clears the
                    // reference to Guid.Empty instead of throwing. SetChanged runs in all three
                    // cases.
                    if (value != null) {
						if ((value.Root() == this.Root()))
							m_IDProjectCommand = value.Identification();
						else
							m_IDProjectCommand = Guid.Empty;
					}
					else {
						m_IDProjectCommand = Guid.Empty;
                    }
					SetChanged();
				}
			}
		}
		#endregion
	}
}
