using System;

namespace Ixritra.PM.Diagnostics
{
	/// <summary>
	/// Base of the writers a DetailedTraceListener sends its formatted lines to
	/// (file, console and memory). Each writer keeps its own settings as an XML
	/// section of the listener's settings text.
	/// </summary>
	public abstract class DetailedTraceWriter
	{
		private bool _enabled = false;

		/// <summary>
		/// Raised when a setting of the writer changes, so the listener can save its settings.
		/// </summary>
		public event EventHandler SettingsChanged;

		/// <summary>
		/// Gets or sets whether this writer writes anything.
		/// </summary>
		public bool Enabled
		{
			get
			{
				lock(this)
				{
					return _enabled;
				}
			}
			set
			{
				lock(this)
				{
					if(_enabled != value)
					{
						_enabled = value;
						OnSettingsChanged();
					}
				}
			}
		}

		protected virtual void OnSettingsChanged()
		{
			EventHandler temp = SettingsChanged;
			if(temp != null)
			{
				temp(this, EventArgs.Empty);
			}
		}

		public abstract void WriteLine(string message, DetailedTraceData detailedTraceData);

		public abstract void Flush();

		public abstract void Close();

		public abstract string GetSettings();

		public abstract void SetSettings(string settings);
	}
}
