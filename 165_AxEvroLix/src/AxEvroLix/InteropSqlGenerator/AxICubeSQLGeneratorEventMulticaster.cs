/*
 * Receives COM event callbacks from the SQL generator and forwards each to the owning
 * AxICubeSQLGenerator's matching Raise method, with the parent as sender. Callbacks with ref
 * parameters wrap their values in an event object, let handlers change it, then copy the fields
 * back to the caller.
 */
using System;
using System.Runtime.InteropServices;
using EvroLix.InteropSqlGenerator;

namespace AxEvroLix.InteropSqlGenerator
{
	/// <summary>
	/// With ClassInterfaceType.None no class interface is generated, so COM sees only the
	/// implemented event interface.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class AxICubeSQLGeneratorEventMulticaster : _DICubeSQLGeneratorEvents
	{
		private AxICubeSQLGenerator parent;
		public AxICubeSQLGeneratorEventMulticaster(AxICubeSQLGenerator parent)
		{
			this.parent = parent;
		}

		public virtual void Executing(ref string query, ref bool cancel)
		{
			_DICubeSQLGeneratorEvents_ExecutingEvent e = new _DICubeSQLGeneratorEvents_ExecutingEvent(query, cancel);
			parent.RaiseOnExecuting(parent, e);
			// Copying back after the raise returns handler edits to query and cancel to the COM
			// caller; otherwise they are lost.
			query = e.query;
			cancel = e.cancel;
		}

		public virtual void SqlStatementChanged()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnSqlStatementChanged(parent, e);
		}

		public virtual void ShowQuestionCancel(String text, ref bool resultYes)
		{
			_DICubeSQLGeneratorEvents_ShowQuestionCancelEvent e = new _DICubeSQLGeneratorEvents_ShowQuestionCancelEvent(text, resultYes);
			parent.RaiseOnShowQuestionCancel(parent, e);
			// The handlers' answer reaches the caller only through this copy back.
			resultYes = e.resultYes;
		}

		public virtual void SettingsChanged()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnSettingsChanged(parent, e);
		}

		public virtual void SqlStatementFocused()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnSqlStatementFocused(parent, e);
		}

		public virtual void BiggerOption()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnBiggerOption(parent, e);
		}
	}
}
