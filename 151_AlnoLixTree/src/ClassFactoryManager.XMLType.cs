using System;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
	public sealed partial class ClassFactoryManager
	{
		#region CreateObjectToSaveHistory
		/// <summary>
		/// CreateHistory, that has only the current table.
		/// </summary>
		/// <param name="Parent"></param>
		/// <returns></returns>
		internal VisualFrameworkUserSettings CreateVisualFrameworkUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			VisualFrameworkUserSettings Obj = m_FactoryProject.CreateVisualFrameworkUserSettings(Parent,ReadOnly);
			if (Obj != null)
			{
				// The count rises only when the project factory returned an object; a null result
				// leaves the count unchanged.
				m_ObjectCountProject++;
				Obj.Root(m_Root);
				Obj.Identification(System.Guid.NewGuid());
				// Root and Identification are set before AddObject so the cache receives an object
				// that already carries its key.
				this.m_Root.Cache.AddObject(Obj);
			}
			return Obj;
		}
		#endregion
		
		
		#region CreateObjectToSaveHistory

		/// <summary>
		/// CreateObjectHistory, that has only the current table.  
		/// VERY IMPORTANT: No root atachement - Root=null -
		/// </summary>
		/// <param name="root">Necesary to create a history</param>
		/// <param name="Parent"></param>
		/// <returns></returns>
		internal VisualFrameworkUserSettingHistory CreateVisualFrameworkUserSettingHistory(Root root, DataObjectBase Parent)
		{
			VisualFrameworkUserSettingHistory Obj = m_FactoryProject.CreateVisualFrameworkUserSettingHistory(Parent);
			if (Obj != null)
			{
				// History objects get the root passed in and are never added to the cache, unlike
				// the settings and XMLType objects.
				Obj.SetRoot(root);
				m_ObjectCountProject++;
			}
			return Obj;
		}
		/// <summary>
		/// CreateObjectHistories, that has only the current table.  
		/// VERY IMPORTANT: No root atachement - Root=null -
		/// </summary>
		/// <param name="root">Necesary to create a history</param>
		/// <param name="Parent"></param>
		/// <returns></returns>
		internal VisualFrameworkUserSettingHistories CreateVisualFrameworkUserSettingHistories(Root root, DataObjectBase Parent)
		{
			VisualFrameworkUserSettingHistories Obj = m_FactoryProject.CreateVisualFrameworkUserSettingHistories();
			if (Obj != null)
			{
				// Init triggers loading of the stored versions, so the root and parent must be
				// usable here; with a null root or parent the load fails inside Init.
				Obj.Init(root, Parent);
				m_ObjectCountProject++;
			}
			return Obj;
		}

		#endregion
		#region CreateObject...

		/// <summary>
		/// Creates an XMLType given its Identification id
		/// </summary>
		/// <param name="ID">Identification of the XMLType to create</param>
		/// <param name="Parent">Metadata Collection</param>
		/// <param name="ReadOnly">Indicates if allowing or not attribute modifications</param>
		/// <returns></returns>
		internal XMLType CreateXMLType(System.Guid ID, DataCollectionBase Parent, bool ReadOnly)
		{
			// The cache is checked first so that an ID already loaded returns the same instance; a
			// new object is built and counted only on a cache miss.
			XMLType Obj = (XMLType)m_Root.Cache.GetObject(ID);
			
			if (Obj == null)
			{
				Obj = m_FactoryProject.CreateXMLType(Parent,ReadOnly);
				if (Obj != null)
				{
					m_ObjectCountProject++;
					Obj.Root(m_Root);				
					// The caller's ID is kept rather than a fresh Guid, so later lookups of this
					// ID hit the cache entry added below.
					Obj.Identification(ID);
					this.m_Root.Cache.AddObject(Obj);
				}
			}
			return Obj;
		}
		
		/// <summary>
		/// Creates an XMLTypes
		/// </summary>
		/// <param name="Parent">Metadata Project</param>
		/// <param name="ReadOnly">Indicates if allowing or not attribute modifications</param>
		/// <returns></returns>
		internal XMLTypes CreateXMLTypes(DataObjectBase Parent, bool ReadOnly)
		{
			// Each call creates a new collection with a fresh Guid; no cache lookup is done,
			// unlike CreateXMLType.
			XMLTypes Obj = m_FactoryProject.CreateXMLTypes(Parent,ReadOnly);
			if (Obj != null)
			{
				m_ObjectCountProject++;
				Obj.Root(m_Root);				
				Obj.Identification(System.Guid.NewGuid());
				this.m_Root.Cache.AddObject(Obj);
			}
			return Obj;
		}
		#endregion
		#region CreateObjectToSaveHistory

		/// <summary>
		/// CreateObjectHistory, that has only the current table.  
		/// VERY IMPORTANT: No root atachement - Root=null -
		/// </summary>
		/// <param name="root">Necesary to create a history</param>
		/// <param name="Parent"></param>
		/// <returns></returns>
		internal XMLTypeHistory CreateXMLTypeHistory(Root root, DataObjectBase Parent)
		{
			XMLTypeHistory Obj = m_FactoryProject.CreateXMLTypeHistory(Parent);
			if (Obj != null)
			{
				Obj.SetRoot(root);
				m_ObjectCountProject++;
			}
			return Obj;
		}
		/// <summary>
		/// CreateObjectHistories, that has only the current table.  
		/// VERY IMPORTANT: No root atachement - Root=null -
		/// </summary>
		/// <param name="root">Necesary to create a history</param>
		/// <param name="Parent"></param>
		/// <returns></returns>
		internal XMLTypeHistories CreateXMLTypeHistories(Root root, DataObjectBase Parent)
		{
			XMLTypeHistories Obj = m_FactoryProject.CreateXMLTypeHistories();
			if (Obj != null)
			{
				Obj.Init(root, Parent);
				m_ObjectCountProject++;
			}
			return Obj;
		}

		#endregion
	}
}
