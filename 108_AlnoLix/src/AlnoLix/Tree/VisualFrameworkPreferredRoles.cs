using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
	/// <summary>
	/// This collection should be used to group one or several PreferredModelRoleAuthorizationObject objects. This class is derived from the DataCollectionBase object and inherits all its member functions and properties.
	/// </summary>
	public class VisualFrameworkPreferredRoles : DataCollectionBase<VisualFrameworkPreferredRole>
	{

		#region Constructor
		protected internal VisualFrameworkPreferredRoles(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion
		/// <summary>
		/// This function returns the deleted objects of this collection. The trashcan is only queried if no deleted objects are cached.
		/// </summary>
		/// <returns></returns>
		public VisualFrameworkPreferredRoles RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			VisualFrameworkPreferredRoles obj = new VisualFrameworkPreferredRoles(null, true);
			obj.IsTrash = true;
			obj.Root(Root());
			obj.WhereClause = WhereClause;
			// Cached trash entries are copied first, and entries whose value is null are skipped.
			foreach ( System.Collections.Generic.KeyValuePair<Guid, VisualFrameworkPreferredRole> item in TrashCan )
			{
				if ( item.Value != null )
				{
					obj.InnerDictionary.Add(item.Value.Identification(), item.Value);
				}
			}

			// The trashcan is queried only when the cache gave nothing, and the loaded items are
			// written back into TrashCan so the next call skips the query.
			if ( obj.Count == 0 ) {
				try	{
					obj.Refresh(true);
					foreach ( VisualFrameworkPreferredRole itm in obj ) {
						TrashCan[itm.Identification()] = itm;
					}
				} catch ( Exception e ) {
					ApplicationContext.Log.Error(GetType(), e, null);
				}
			}

			// Callers get null, never an empty collection, when nothing is deleted.
			if ( obj.Count == 0 )
				return null;

			return obj;
		}
		/// <summary>
		/// This methods returns the database object type.
		/// </summary>
		/// <returns></returns>
		public override string ObjectType()
		{
			return "PreferredModelRoleAuthorizationObject";
		}
		/// <summary>
		/// This method returns the identification column.
		/// </summary>
		/// <returns></returns>
		internal override string IdentificationColumn()
		{
			return "ID";
		}
		/// <summary>
		/// This methods returns true if it is a single sign on object.
		/// </summary>
		/// <returns></returns>
		internal override bool IsSsoMember()
		{
			return false;
		}
		/// <summary>
		/// True if the object is a multiple parent type.
		/// </summary>
		/// <returns></returns>
		internal override bool MultipleParentType()
		{
			return true;
		}
		/// <summary>
		/// This method returns true if the checkout is enabled.
		/// </summary>
		/// <returns></returns>
		internal override bool CheckoutEnabled()
		{
			return true;
		}
		/// <summary>
		/// This methods creates a given member.
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		protected internal override VisualFrameworkPreferredRole CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			VisualFrameworkPreferredRole obj = Root().Factory.CreateVisualFrameworkPreferredRole(id, this, IsReadOnly);
			// A valid or checked-out instance from the factory keeps its state, so local edits are
			// not overwritten by the row.
			if ( obj != null && obj.IsValid == false && obj.IsCheckedout == false )
				obj.Refresh(dr);

			try
			{
				// A missing or non-numeric StampStatus column throws here and is ignored, which
				// leaves the member without InitStatus and PostInitialize.
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				obj.InitStatus(status, false);
				obj.PostInitialize();
			}
			catch(Exception)
			{
			}
			
			return obj;
		}
		/// <summary>
		/// This function creates a new PreferredModelRoleAuthorizationObject object and adds it to the collection.
		/// </summary>
		/// <returns></returns>
		public VisualFrameworkPreferredRole Add()
		{
			return Add(Guid.NewGuid());
		}
		/// <summary>
		/// This function creates a new PreferredModelRoleAuthorizationObject object and adds it to the collection.
		/// </summary>
		/// <returns></returns>
		public VisualFrameworkPreferredRole Add(Guid id)
		{
			OnAccess();
			VisualFrameworkPreferredRole ret = null;            
            // A read-only collection throws instead of returning null.
            if ( IsReadOnly == false  ) {
                VisualFrameworkPreferredRole obj = Root().Factory.CreateVisualFrameworkPreferredRole(id, this, IsReadOnly);
				if ( obj != null ) {
                    // The status is set before the parent link and PostInitialize, so the new
                    // member counts as inserted from the start.
                    obj.InitStatus(EObjectStatus.Inserted, true);
					// The VisualFramework link is set only when the owner is a VisualFramework;
					// any other owner leaves it unset.
					if ( ParentObject is VisualFramework )
						obj.VisualFramework = (VisualFramework)ParentObject;
					obj.PostInitialize();
			        AddMemberToCollection(obj);
			        ret = obj;
				}
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
			return ret;
		}
	}
}
