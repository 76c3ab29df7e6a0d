/*
 * Implements IMemberDataReader around a native IMemberDataReaderCallback pointer with fixed
 * answers: no paging, no seeking, tuple members, and an ignored BreakHierarchy value. Disposing
 * the reader closes it.
 */
using System;
using EltaNor.DatabaseObjectModel;
using System.Runtime.InteropServices;

/// <summary>
/// Summary description for MTMemberDataReader.
/// </summary>
public partial class MemberDataReader : IMemberDataReader
{
	public unsafe MemberDataReader(IMemberDataReaderCallback* pCallback)
	{
			m_pCallback = pCallback;
	}

	#region IMemberDataReader Members

	/// <summary>
	/// PageSize and PageCount both return -1 whatever the state, and Seek returns false for any
	/// position.
	/// </summary>
	public virtual int PageSize
	{
		get { return -1; }
	}

	public virtual int PageCount
	{
		get
		{
			return -1;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool Seek(long position)
	{
			return false;
	}

	public virtual MemberType MEMBER_TYPE
	{
		get { return MemberType.MD_MEMBER_TUPLE; }
	}

	public virtual bool BreakHierarchy
	{
		[param: MarshalAs(UnmanagedType.U1)] set { }
	}

	#endregion

	#region IDisposable Members

	/// <summary>
	/// Close runs only when disposing is true.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			Close();
		}
	}

	public void Dispose()
	{
		Dispose(true);

		GC.SuppressFinalize(this);
	}

	#endregion

	#region Local members

	private unsafe IMemberDataReaderCallback* m_pCallback;

	#endregion
}
