using System;
using System.Threading;
using AlnoLix.ObjectModel;

namespace QuateTo.ObjectModel {
	/// <summary>
	/// This class defines a callback implementation for a CommonSubSystem.
	/// </summary>
	internal sealed class CommonSubSystemCallback : ICommonSubSystemCallback {
		/// <summary>
		/// The callback reads its languages back through this sub system.
		/// </summary>
		private ICommonSubSystem													subSystem;
		
		#region Events
		private EventHandler<LanguageEventArgs> languageChanged																					= null;
		#endregion
		
		/// <summary>
		/// An instance of a CommonSubSystemCallback provides a default implementation 
		/// of the callback for an associated common sub system.
		/// </summary>
		public CommonSubSystemCallback (ICommonSubSystem _subSystem) {
			subSystem																														= _subSystem;
		}
		
		#region ICommonSubSystemCallback interface implementation
		/// <summary>
		/// Gets the current language for the project shared strings.
		/// </summary>
		public ILanguage Language {
			get {
				// Returns the first project language if there is one.
				if (subSystem.Languages.Count > 0)
					return subSystem.Languages[0];
				// An empty language list is not left empty. The getter adds a language named after
				// the thread's UI culture, such as "en-US", and returns it.
				return subSystem.Languages.Add(Thread.CurrentThread.CurrentUICulture.Name);
			}
		}
		/// <summary>
		/// Occurs just before the current language is to be changed.
		/// </summary>
		public event EventHandler<LanguageEventArgs> LanguageChanged {
			add { languageChanged += value; }
			remove { languageChanged -= value; }
		}
		#endregion
		
		// Make C# compiler happy
		private void MakeCompilerHappy () {
			if (languageChanged != null)
				languageChanged(null, null);
		}
	}
}
