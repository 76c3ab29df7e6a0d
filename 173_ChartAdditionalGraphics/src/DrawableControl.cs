/*
 * Wraps a Windows Forms control together with its TypeOfControl. The constructor looks up
 * Control's non-public instance OnPaint through reflection and attaches the click, double-click,
 * mouse-click, mouse-double-click and key-down handlers. A native event receiver pointer can be
 * attached later through SetEventReceiver. Dispose(true) calls DeleteControl.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using QuateTo.Tools;
using EvroLix.Spreadsheet.Visual;

partial class DrawableControl: IDisposable
{
	private Control m_pControl;
	private MethodInfo m_pMethodInfo;
	private unsafe IEventReceiver* m_pEventReceiverCallback;
	private TypeOfControl t_Control;

	/// <summary>
	/// Runs once from the constructor; a second call would attach every handler again, since +=
	/// adds duplicate delegates.
	/// </summary>
	private void SubscripeAllEvents ()
	{
		m_pControl.Click += new System.EventHandler (OnClick);
		m_pControl.DoubleClick += new System.EventHandler (OnDoubleClick);
		m_pControl.MouseClick += new System.Windows.Forms.MouseEventHandler (OnMouseClick);
		m_pControl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler (OnMouseDoubleClick);
		m_pControl.KeyDown += new System.Windows.Forms.KeyEventHandler (OnKeyDown);
	}
	
	private void UnSubscripeAllEvents ()
	{
		// Each new delegate here equals the one added earlier, because delegate equality compares
		// target and method, so -= detaches the handlers SubscripeAllEvents attached.
		m_pControl.Click -= new System.EventHandler (OnClick);
		m_pControl.DoubleClick -= new System.EventHandler (OnDoubleClick);
		m_pControl.MouseClick -= new System.Windows.Forms.MouseEventHandler (OnMouseClick);
		m_pControl.MouseDoubleClick -= new System.Windows.Forms.MouseEventHandler (OnMouseDoubleClick);
		m_pControl.KeyDown -= new System.Windows.Forms.KeyEventHandler (OnKeyDown);
	}

	public unsafe void SetEventReceiver (IEventReceiver* eventReceiver)
	{
		m_pEventReceiverCallback = eventReceiver;
	}
	
    public DrawableControl (Control control, TypeOfControl tcontrol)
    {
		m_pControl = control;
		t_Control = tcontrol;
		Type type = typeof (System.Windows.Forms.Control);
		m_pMethodInfo = type.GetMethod ("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic);

		SubscripeAllEvents ();
    }

	public Control GetControl ()
	{
		return m_pControl;
	}

	public void OnPaint (PaintEventArgs pEvent)
	{
	}

	#region IDisposable Members

	protected virtual void Dispose (bool disposing)
	{
		if (disposing)
		{
			DeleteControl ();
		}
	}

	public void Dispose ()
	{
		Dispose (true);
		GC.SuppressFinalize (this);
	}
	#endregion
}
