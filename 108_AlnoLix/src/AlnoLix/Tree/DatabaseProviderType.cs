using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.RequestHandling;
using AlnoLix.TreeAPI;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
		/// <summary>
		/// DatabaseProviderType (Object)
		/// <para>
		/// 
		/// </para>
		/// </summary>
		public class DatabaseProviderType : DataObjectBase
		{
            // ITreeNode Data
            internal const string CLASSNAME = "DatabaseProviderType" ;
            internal const string OBJECT_TYPE = "DatabaseProviderType" ;
            internal const bool   OBJECTGROUP_SSO = false ;

            internal const string MEMBER_ID = "ID" ;
            internal const string MEMBER_IDPROJECT = "IDProject" ;
            internal const string MEMBER_IDDATABASEPROVIDER = "IDDatabaseProvider" ;
            internal const string MEMBER_NAME = "Name" ;
            internal const string MEMBER_CAPTION = "Caption" ;
            internal const string MEMBER_DESCRIPTION = "Description" ;



            #region Property Names
            /// <summary>
			/// Gets the name of the Id property.
			/// </summary>
			/// <value>The name of the Id property.</value>
            public static string Property_ID                    { get { return MEMBER_ID ; } }
			/// <summary>
			/// Gets the name of the IDProject property.
			/// </summary>
			/// <value>The name of the IDProject property.</value>
            public static string Property_IDProject                    { get { return MEMBER_IDPROJECT ; } }
			/// <summary>
			/// Gets the name of the IDDatabaseProvider property.
			/// </summary>
			/// <value>The name of the IDDatabaseProvider property.</value>
            public static string Property_IDDatabaseProvider                    { get { return MEMBER_IDDATABASEPROVIDER ; } }
			/// <summary>
			/// Gets the name of the Name property.
			/// </summary>
			/// <value>The name of the Name property.</value>
            public static string Property_Name                    { get { return MEMBER_NAME ; } }
			/// <summary>
			/// Gets the name of the Caption property.
			/// </summary>
			/// <value>The name of the Caption property.</value>
            public static string Property_Caption                    { get { return MEMBER_CAPTION ; } }
			/// <summary>
			/// Gets the name of the Description property.
			/// </summary>
			/// <value>The name of the Description property.</value>
            public static string Property_Description                    { get { return MEMBER_DESCRIPTION ; } }
            #endregion Property Names



            #region TreeNode Private
            internal override StringCollection DataMembers()
			{
				StringCollection dataMembers = new StringCollection() ;
				dataMembers.Add(MEMBER_ID) ;
				dataMembers.Add(MEMBER_IDPROJECT) ;
				dataMembers.Add(MEMBER_IDDATABASEPROVIDER) ;
				dataMembers.Add(MEMBER_NAME) ;
				dataMembers.Add(MEMBER_CAPTION) ;
				dataMembers.Add(MEMBER_DESCRIPTION) ;
				return dataMembers ;
			}
            #endregion TreeBase Private


            #region Member Declaration
            private Guid m_ID = Guid.Empty;
			private Guid m_IDProject = Guid.Empty;
			private Guid m_IDDatabaseProvider = Guid.Empty;
			/// <summary>
			/// Name and Caption default to empty rather than null, since RefreshMember casts them
			/// straight from the row and they are treated as required.
			/// </summary>
			private string m_Name = "";
			private string m_Caption = "";
			private string m_Description = null;





            #endregion Member Declaration
            // ITreeNode
            protected internal DatabaseProviderType(DataCollectionBase<DatabaseProviderType> Parent, bool ReadOnly) : base(Parent, ReadOnly)
			{
			}


            #region TreeNode Internal

            public override Guid Identification() { return m_ID ; }

            internal override void Identification(Guid ID) { m_ID = ID ; }

            internal override string IdentificationColumn() { return MEMBER_ID ; }

            internal override bool IsSsoMember() { return OBJECTGROUP_SSO ; }

            internal override bool MultipleParentType() { return true; }
            #endregion TreeNode Internal


            #region TreeBase Public
            /// <summary>
            /// Uses Name as the display identity, and MakeNameUnique returning true lets the base
            /// class enforce unique names.
            /// </summary>
            public override string IdentificationName()
            {
            	OnAccess();
                return m_Name ;            }

            public override string ObjectType() { return "DatabaseProviderType" ; }
            public static string ObjectName() { return "DatabaseProviderType" ; }
            #endregion TreeBase Public


            #region TreeBase Protected
            protected override void RefreshCollections()
			{
			if (ID == Guid.Empty)
				return ;

				return ;
			}
            protected override bool MakeNameUnique() {return true ;}
            protected internal override void Clear()
			{
			base.Clear() ;
			m_IDProject = Guid.Empty ;
			m_IDDatabaseProvider = Guid.Empty ;
			m_Name = "";
			m_Caption = "";
			m_Description = null ;
			}
            /// <summary>
            /// Has no lazy columns, so LoadLazy and FreeUnchangedLazyProperties do nothing more
            /// than the validity check.
            /// </summary>
            internal override bool SupportLazyLoading() { return false ; }
            internal override void RefreshMember(DataRow dr)
            {
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			m_IDDatabaseProvider = DWConvertion.ToGuid(dr[MEMBER_IDDATABASEPROVIDER].ToString());
			// A direct cast: DBNull in Name or Caption throws InvalidCastException.
			m_Name = (string)dr[MEMBER_NAME];
			m_Caption = (string)dr[MEMBER_CAPTION];

			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}

            }
            protected override void UpdateMember(DataTable dt,ref object[] arr)
			{

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID ;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject ;
			arr[dt.Columns.IndexOf(MEMBER_IDDATABASEPROVIDER)] = m_IDDatabaseProvider ;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_CAPTION)] = m_Caption;
			// A null Description goes into the array as null, not as DBNull.Value.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description ;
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
            internal override bool UpdateWithChildCollections (bool recursive, bool throwException)
			{
			if (IsValid)
			{
			if (IsCheckedout || IsNew )
			{
				if (!Update(throwException))
					return false ;
			}
			}
			return true;
			}
            #endregion TreeBase Protected


            #region Properties
            /// <summary>
			/// The Id of this object
			/// <para>
			/// A unique Identifier
			/// </para>
			/// </summary>
			public Guid ID
			{
				get
				{
					return m_ID;
				}
			}
			/// <summary>
			/// Equivalent to the ID property, but encapsulating the internal ID represented as a Guid into an ObjectId-instance.
			/// </summary>
			public ObjectId Oid
			{
				get
				{
					if (_id == null)
						_id = new ObjectId(this.m_ID);
					return _id;
				}
			}

			private ObjectId _id;

			/// <summary>
			/// Get an DatabaseProviderTypeHistories Object thar represents the history of this DatabaseProviderType
			/// </summary>
			public DatabaseProviderTypeHistories History
			{
				get
				{
					DatabaseProviderTypeHistories history = this.Root().Factory.CreateDatabaseProviderTypeHistories(this.Root(), this);
					return(history);
				}
			}
			/// <summary>
			/// Gets the Id for the Project property
			/// </summary>
			public Guid IDProject
			{
				get
				{
					OnAccess();
					return m_IDProject ;
				}
				set
				{
					if (Root().AllowSetterToRefreshMember)
						OnAccess();
					if (CanChange(true))
					{
						// The ID is set before Project is read, so Project resolves the new value;
						// if it resolves to a project whose collection differs, the object moves
						// into that project's DatabaseProviderTypes.
						m_IDProject = value;
						// Project is resolved up to three times here, and each cache miss can load
						// it from the database.
						if (Project != null && !Parent.Equals(Project.DatabaseProviderTypes))
						{
							ApplicationContext.Log.Debug(GetType(), 101, "DatabaseProviderType {0} is changing Parent to {1}", Identification(), Project.Identification());
							Parent = Project.DatabaseProviderTypes;
						}
						SetChanged();
					}
				}
			}
			/// <summary>
			/// Handelse the aggregation of the Project from the DatabaseProviderType class.
			/// <para>
			/// 
			/// </para>
			/// </summary>
			public Project Project
			{
				get
				{
					if (m_IDProject != Guid.Empty)
					{
						ITreeBase returnNode = Root().Cache.GetObject(m_IDProject);
						if (returnNode is Project)
						{
							return (Project)returnNode;
						}
						Projects anchestor = Root().Factory.CreateProjects(null, IsReadOnly);
						anchestor.Init(WC_PREFIX + "ID='" +m_IDProject.ToString().ToUpper() + "'");
						return (anchestor[m_IDProject]);
					}
					else
						return null;
				}
			}



			/// <summary>
			/// Gets the Id for the DatabaseProvider property
			/// </summary>
			public Guid DatabaseProviderID
			{
				get
				{
					return m_IDDatabaseProvider ;
				}
				internal set
				{
					m_IDDatabaseProvider = value ;
				}
			}
			/// <summary>
			/// Handelse the aggregation of the DatabaseProvider from the DatabaseProviderType class.
			/// <para>
			/// 
			/// </para>
			/// </summary>
			public DatabaseProvider DatabaseProvider
			{
				get
				{
					OnAccess();
					// An empty provider ID throws here instead of returning null, because a
					// provider is required.
					if (m_IDDatabaseProvider != Guid.Empty)
					{
						ITreeBase returnNode = Root().Cache.GetObject(m_IDDatabaseProvider);
						if (returnNode is DatabaseProvider)
						{
							return (DatabaseProvider)returnNode;
						}
						DatabaseProviders anchestor = Root().Factory.CreateDatabaseProviders(null, IsReadOnly);
						anchestor.Init(WC_PREFIX + "ID='" +m_IDDatabaseProvider.ToString().ToUpper() + "'");
						return (anchestor[m_IDDatabaseProvider]);
					}
					else
						throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DatabaseProvider");
				}
				set
				{
					if (Root().AllowSetterToRefreshMember)
						OnAccess();
					if (CanChange(true))
					{
					if (value != null)
					{
						// The provider must belong to the same root; null and foreign roots both
						// throw before SetChanged.
						if (Root() == value.Root())
						{
							m_IDDatabaseProvider = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("DatabaseProvider");
					}
						SetChanged();
					}
				}
			}




			/// <summary>
			/// Gets /Sets the Name property. 
			/// <para>
			/// 
			/// </para>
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
					if (Root().AllowSetterToRefreshMember)
						OnAccess();
					if (CanChange(true))
					{
						m_Name=value;
						SetChanged();
					}				}
			}
			/// <summary>
			/// Gets /Sets the Caption property. 
			/// <para>
			/// 
			/// </para>
			/// </summary>
			public string Caption
			{
				get
				{
					OnAccess();
					return m_Caption;
				}
				set
				{
					if (Root().AllowSetterToRefreshMember)
						OnAccess();
					if (CanChange(true))
					{
						m_Caption=value;
						SetChanged();
					}				}
			}
			/// <summary>
			/// Gets /Sets the Description property. 
			/// <para>
			/// 
			/// </para>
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
					if (Root().AllowSetterToRefreshMember)
						OnAccess();
					if (CanChange(true))
					{
						m_Description=value;
						SetChanged();
					}				}
			}
			#endregion Properties


		}

}
