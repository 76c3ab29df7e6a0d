/*
 * Holds one project content history row as read-only values. RefreshMember copies the columns of a
 * DataRow into private fields. Each public getter first calls GetMembers when Loaded is false and
 * then returns its field. The class has no setters, so within it the fields change only through
 * RefreshMember. The constructor only forwards the parent to HistoryBase.
 */
using System;
using System.Data;

using ZalneZa.Common;
using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.Tools;
using System.Transactions;

namespace AlnoLix.Tree
{
   /// <summary>
   /// Die ProjectContentHistory repräsentiert ein Objekt der Tabelle ProjectContentHistory.
   /// </summary>
   public class ProjectContentHistory : HistoryBase
   {
      internal ProjectContentHistory(DataObjectBase Parent)
         :base(Parent)
      {
      }

      internal override void RefreshMember(System.Data.DataRow dr)
      {
         // Both Guid columns go through DWConvertion.ToGuid. The text columns below are cast
         // directly.
         m_ID = DWConvertion.ToGuid(dr["ID"]);
         m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
         // Name, Caption and ContentVersion are cast straight to string, so a DBNull in any of
         // them throws InvalidCastException. Description is the one column allowed to be DBNull.
         m_Name = (string)dr["Name"];
         m_Caption = (string)dr["Caption"];
         if (!(dr["Description"] is System.DBNull))
         {
            m_Description = (string)dr["Description"];
         }
         else
         {
            // A DBNull Description is kept as null, so callers see null rather than an empty
            // string.
            m_Description = null;
         }
         m_ContentVersion = (string)dr["ContentVersion"];
      }

      #region private member

      private Guid m_ID;
      private Guid m_IDProject;
      private string m_Name;
      private string m_Caption;
      private string m_Description;
      private string m_ContentVersion;

      #endregion

      #region public member access

      public Guid ID
      {
         get
         {
            // Every getter follows this pattern: GetMembers is called only while Loaded is false,
            // and the field is returned either way.
            if (!Loaded)
            {
               GetMembers();
            }

            return m_ID;
         }
      }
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
   }
}
