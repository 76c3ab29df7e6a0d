using System;
using System.Data;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
	/// <summary>
	/// Класс хранит историю о версиях содержимого проекта
	/// </summary>
	public class ProjectContentHistory:HistoryBase
	{
		#region Поля объекта
		private Guid m_ID;
		private Guid m_IDProject;
		private string m_Name;
		private string m_Caption;
		private string m_Description;
		private string m_ContentVersion;
		#endregion
		/// <summary>
		/// Fields stay at their defaults (Guid.Empty, null) until the first property read or an
		/// explicit RefreshMember.
		/// </summary>
		internal ProjectContentHistory(DataObjectBase Parent):base(Parent)
		{}
		#region Обновление полей объекта из датасета
		/// <summary>
		/// Overwrites every field from the row; the row must contain the columns ID, IDProject,
		/// Name, Caption, Description and ContentVersion, or the indexer throws.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			#region ID
			//Инфо о поле
			//Первичный ключ
            m_ID = DWConvertion.ToGuid(dr["ID"]);
			#endregion
			#region IDProject
			//Инфо о поле
			//Код проекта
            m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
			#endregion
			#region Name
			//Инфо о поле
			//Наименование
			m_Name = (System.String)(dr["Name"]);
			#endregion
			#region Caption
			//Инфо о поле
			//Заголовок
			m_Caption = (System.String)(dr["Caption"]);
			#endregion
			#region Description
			//Инфо о поле
			//Описание
			if (!(dr["Description"] is System.DBNull))
			{
				// Only Description is checked for DBNull; a DBNull in Name, Caption or
				// ContentVersion makes the cast throw InvalidCastException instead of yielding
				// null.
				m_Description = (System.String)(dr["Description"]);
			}
			else
			{
				// Null here means the row had no description, so callers must accept a null
				// Description even after loading.
				m_Description = null;
			}
			#endregion
            #region ContentVersion
            //Инфо о поле
            //Версия содержимого
            m_ContentVersion = (System.String)(dr["ContentVersion"]);
            #endregion
		}
		#endregion
		#region Открытые свойства
		#region ID
		/// <summary>
		/// Первичный ключ
		/// </summary>
		public Guid ID
		{
			get
			{
				// Any getter read before loading calls GetMembers once; after Loaded is true, the
				// fields are returned as last set by RefreshMember.
				if (!Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}
		#endregion
		#region IDProject
		/// <summary>
		/// Код проекта
		/// </summary>
		public Guid IDProject
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDProject;
			}
		}
		#endregion
		#region Name
		/// <summary>
		/// Наименование
		/// </summary>
		public string Name
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_Name;
			}
		}
		#endregion
		#region Caption
		/// <summary>
		/// Заголовок
		/// </summary>
		public string Caption
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_Caption;
			}
		}
		#endregion
		#region Description
		/// <summary>
		/// Описание
		/// </summary>
		public string Description
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_Description;
			}
		}
		#endregion
		#region ContentVersion
		/// <summary>
		/// Версия содержимого. Основная версия для содержимого проекта. По ней же можно контролировать и обновление контента
		/// </summary>
		public string ContentVersion
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_ContentVersion;
			}
		}
		#endregion
		#endregion
	}
}
