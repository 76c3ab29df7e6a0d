/*
 * Receives calls through the _DPovEvents interface and forwards each one, with its arguments
 * unchanged, to a matching public delegate field, so whoever holds an instance routes these
 * callbacks to its own handlers by assigning those fields. Each method checks its delegate for
 * null first, so a callback with no handler assigned simply returns. The constructor sets all nine
 * delegates to null and m_dwCookie to zero.
 */
namespace EvroLix.InteropPOV
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// FHidden hides the type in the type library, and ClassInterfaceType.None exposes only the
	/// implemented _DPovEvents interface to COM clients.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _DPovEvents_SinkHelper : _DPovEvents
	{
		public void UpdateSize(int param0, int param1)
		{
			// A null check keeps an event that nobody handles from throwing.
			if (m_UpdateSizeDelegate != null)
				m_UpdateSizeDelegate(param0, param1);
			return;
		}

		public void BeginLayout()
		{
			if (m_BeginLayoutDelegate != null)
				m_BeginLayoutDelegate();
			return;
		}

		public void EndLayout()
		{
			if (m_EndLayoutDelegate != null)
				m_EndLayoutDelegate();
			return;
		}

		public void MouseMove(short param0, short param1, int param2, int param3)
		{
			if (m_MouseMoveDelegate != null)
				m_MouseMoveDelegate(param0 , param1 , param2 , param3);
			return;
		}

		public void PovSelectionChange(short param0, string param1)
		{
			if (m_PovSelectionChangeDelegate != null)
				m_PovSelectionChangeDelegate(param0 , param1);
			return;
		}

		public void PasteOlapList(short param0, string param1, string param2)
		{
			if (m_PasteOlapListDelegate != null)
				m_PasteOlapListDelegate(param0 , param1 , param2);
			return;
		}

		public void DeleteDataPoint(short param0)
		{
			if (m_DeleteDataPointDelegate != null)
				m_DeleteDataPointDelegate(param0 );
			return;
		}

		public void PostSelectionChange(short param0, string param1)
		{
			if (m_PostSelectionChangeDelegate != null)
				m_PostSelectionChangeDelegate(param0 , param1);
			return;
		}

		public void Click()
		{
			if (m_ClickDelegate != null)
				m_ClickDelegate();
			return;
		}

		/// <summary>
		/// Assigning a field replaces the earlier handler rather than adding to it, though a
		/// multicast delegate still calls all of its targets.
		/// </summary>
		public _DPovEvents_UpdateSizeEventHandler m_UpdateSizeDelegate;
		public _DPovEvents_BeginLayoutEventHandler m_BeginLayoutDelegate;
		public _DPovEvents_EndLayoutEventHandler m_EndLayoutDelegate;
		public _DPovEvents_MouseMoveEventHandler m_MouseMoveDelegate;
		public _DPovEvents_PovSelectionChangeEventHandler m_PovSelectionChangeDelegate;
		public _DPovEvents_PasteOlapListEventHandler m_PasteOlapListDelegate;
		public _DPovEvents_DeleteDataPointEventHandler m_DeleteDataPointDelegate;
		public _DPovEvents_PostSelectionChangeEventHandler m_PostSelectionChangeDelegate;
		public _DPovEvents_ClickEventHandler m_ClickDelegate;
		/// <summary>
		/// No member of this class reads this value or writes it after construction.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// Being internal, only code in this assembly can create a helper.
		/// </summary>
		internal _DPovEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_UpdateSizeDelegate = null;
			m_BeginLayoutDelegate = null;
			m_EndLayoutDelegate = null;
			m_MouseMoveDelegate = null;
			m_PovSelectionChangeDelegate = null;
			m_PasteOlapListDelegate = null;
			m_DeleteDataPointDelegate = null;
			m_PostSelectionChangeDelegate = null;
			m_ClickDelegate = null;
		}
	}
}
