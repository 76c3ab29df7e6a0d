using System;
using System.Collections.Generic;
using System.Data;

using ZalneZa.Common;
using ZalneZa.Common.Application;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree{
/// <summary>
/// 代表的项目共享字符串集合。
/// </summary>
public class ProjectSharedStrings : DataCollectionBase<ProjectSharedString>
{
	protected internal ProjectSharedStrings(DataObjectBase Parent,bool ReadOnly): base(Parent, ReadOnly){}

	/// <summary>
	/// Creates a subset of ProjectSharedString which contains all the deleted members of this collection.
	/// Returns null, if there are no deleted members.
	/// </summary>
	public ProjectSharedStrings RummageTrashcan()
	{
		CheckTimeStamp();
		OnAccess();
		// The result is a read-only collection without a parent, with this collection's root and
		// filter, so that a refresh reads the same rows.
		ProjectSharedStrings result = new ProjectSharedStrings(null, true);	
		result.IsTrash = true;
		result.Root(Root());
		result.WhereClause = WhereClause;		
		foreach(KeyValuePair<Guid,ProjectSharedString> pair in TrashCan)
			if(pair.Value != null)
			{
				result.InnerDictionary.Add(pair.Value.Identification(),pair.Value);
			}
		// On the first call the deleted rows come from the database and are cached in the trash
		// can; a failure is logged and the method returns null.
		if(result.Count == 0)
		{
			try
			{
				result.Refresh(true);
				foreach(ProjectSharedString member in result)	
				{
					TrashCan[member.Identification()] = member;
				}
			}
			catch(Exception e)
			{
				ApplicationContext.Log.Error(GetType(), e, null);
			}
		}
		return result.Count == 0 ? null : result;
	}

	/// <summary>
	/// 通过分配的名索引一个项目共享字符串对象
	/// </summary>
	public ProjectSharedString this[string memberName]
	{
		get
		{
			CheckTimeStamp();
			OnAccess();
			ProjectSharedString ob = Name(memberName);
			// A missing name returns null unless the root is set to throw from indexers.
			if(ob == null && Root().IndexerThrowsException)
			{
				throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
			}
			return ob;
		}
	}

	/// <summary>
	/// Checks whether the collection contains a ProjectSharedString object with a specific name.
	/// </summary>
	/// <param name="name">The name of the ProjectSharedString, which is checked for containment.</param>	
	public bool ContainsName(string name)
	{
		return Name(name) != null;
	}

	/// <summary>
	/// The name match ignores case, for example "Title" matches "TITLE"; the first match wins, and
	/// a null name matches nothing.
	/// </summary>
	private ProjectSharedString Name(string membername)
	{
		if(membername == null)
			return null;
		foreach(ProjectSharedString member in this)
		{
			// A linear scan over every member, so each lookup costs O(n).
			if(member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
				return member;
		}
		return null;
	}
	
	public override string ObjectType()
	{
		return "ProjectSharedString";
	}
	
	internal override string IdentificationColumn()
	{
		return "ID";
	}
	
	internal override bool IsSsoMember()
	{
		return false;
	}

	internal override bool MultipleParentType()
	{
		return true;
	}

	internal override bool CheckoutEnabled()
	{
		return true;
	}
	
	internal Project Parent
	{
		get{return (Project)ParentObject;}
	}

	protected internal override ProjectSharedString CreateMember(DataRow dr)
	{
		Guid id = new Guid(dr[IdentificationColumn()].ToString());
		// The string type ID is read from the row and passed to the factory together with the ID.
		ProjectSharedString psharedstring = Root().Factory.CreateProjectSharedString(id, new Guid(dr["IDProjectSharedStringType"].ToString()), this, this.IsReadOnly);
		if(psharedstring != null && !psharedstring.IsValid && !psharedstring.IsCheckedout)
			psharedstring.Refresh(dr);

		try
		{
			// An unusable StampStatus value leaves the default status; the exception is swallowed.
			EObjectStatus stat = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
			psharedstring.InitStatus(stat, false);
			psharedstring.PostInitialize();
		}
		catch(Exception)
		{
		}
		
		return psharedstring;
	}

	/// <summary>
	/// Creates and adds a new ProjectSharedString with a new generated Identification to the collection.
	/// </summary>
	public ProjectSharedString Add(Guid idIDProjectSharedStringType)
	{
		return Add(Guid.NewGuid(), idIDProjectSharedStringType);
	}

	/// <summary>
	/// Creates and adds a new ProjectSharedString with a specific ID to the collection.
	/// </summary> 
	/// <exception cref="CollectionIsReadOnlyException"></exception>
	public ProjectSharedString Add(Guid id, Guid idIDProjectSharedStringType)
	{
		OnAccess();
		
		ProjectSharedString projectsharedstring = null;
		if(!IsReadOnly)
		{
			ProjectSharedString pss = this.Root().Factory.CreateProjectSharedString(id, idIDProjectSharedStringType, this , this.IsReadOnly);
			if(pss != null)
			{			
				pss.InitStatus(EObjectStatus.Inserted, true);						
				pss.ProjectSharedStringTypeID = idIDProjectSharedStringType;
				// The project ID is copied from the parent object, so the collection must have a
				// parent when Add is called.
				pss.IDProject = this.ParentObject.Identification();							
				
				pss.PostInitialize();
				AddMemberToCollection(pss);	
				projectsharedstring = pss;
			}
		}
		else
			throw new CollectionIsReadOnlyException(ObjectType());
		return projectsharedstring;
	}

}
}
