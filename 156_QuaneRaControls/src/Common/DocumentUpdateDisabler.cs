using System;

namespace QuaneRaControls.Common
{
	/// <summary>
	/// Turns a document's Update off while a batch of changes is made and restores the previous
	/// value on Dispose, so the views refresh once: <c>using (new DocumentUpdateDisabler(doc)) { ... }</c>.
	/// Nested disablers leave Update off until the outermost one ends.
	/// </summary>
	internal sealed class DocumentUpdateDisabler : IDisposable
	{
		private ListDocBase _document;
		private readonly bool _oldUpdate;

		public DocumentUpdateDisabler(ListDocBase document)
		{
			_document = document;
			_oldUpdate = document.Update;
			document.Update = false;
		}

		public void Dispose()
		{
			if (_document != null)
				_document.Update = _oldUpdate;
			_document = null;
		}
	}
}
