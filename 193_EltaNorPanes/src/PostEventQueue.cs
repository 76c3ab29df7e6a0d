using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32.SafeHandles;
using EltaNor.WindowsHooks;

namespace EltaNor.Panes
{
	/// <summary>
	/// PostEventQueue
	/// </summary>
	/// <remarks>
	/// Low-level class to which allow performing some tasks in asynchronous way
	/// </remarks>
	public class PostEventQueue : NativeWindow
	{	
		#region Private vars
		const int WM_LISTRENAMED = 0x0410; // WM_USER + 16
		const int WM_CALCADDED = 0x0411;
		Queue argsQueue;
		#endregion

		#region Constructors
		public PostEventQueue() : base()
		{
			argsQueue = new Queue();
			// An empty CreateParams yields a hidden window whose handle is the target of the
			// posted messages; Mono's window needs a caption that is not null.
			this.CreateHandle(new CreateParams { Caption = string.Empty });
		}
		#endregion

		#region Public Events
		public void PostListRenamed(object e)
		{
			// Enqueue before posting, so the handler always finds its argument waiting.
			this.argsQueue.Enqueue(e);
			User32.PostMessage(this.Handle, WM_LISTRENAMED, (IntPtr)0, (IntPtr)0);
		}

		public void PostCalculationAdded(object e)
		{
			this.argsQueue.Enqueue(e);
			User32.PostMessage(this.Handle, WM_CALCADDED, (IntPtr)0, (IntPtr)0);
		}
		#endregion

		#region Overrided Methods

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case WM_LISTRENAMED:
				{
					// Both message kinds share one FIFO queue and each message takes exactly one
					// entry, so arguments stay matched only while every post is paired with one
					// enqueue.
					this.OnListRenamed(argsQueue.Dequeue());
				}break;
				case WM_CALCADDED:
				{
					this.OnCalculationAdded(argsQueue.Dequeue());
				}break;
			}

			base.WndProc (ref m);
		}
		#endregion

		#region Protected events
		/// <summary>
		/// OnListRenamed
		/// </summary>
		/// <remarks>
		/// By default - doing nothing
		/// </remarks>
		protected virtual void OnListRenamed(object e)
		{
			// By default - doing nothing
		}
		/// <summary>
		/// OnCalculationAdded
		/// </summary>
		/// <remarks>
		/// By default - doing nothing
		/// </remarks>
		protected virtual void OnCalculationAdded(object e)
		{
			// By default - doing nothing

		}
		#endregion
	}
}
