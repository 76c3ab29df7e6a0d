/*
 * Presents a level in a property grid: ILevelPropertiesBase holds it for ILevelTypeConverter, and
 * LevelProperties forwards the level's Refreshed event as Refresh from construction until Detach.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
	// class ILevelTypeConverter -------------------------------------------------
	//
	[TypeConverter(typeof(ILevelTypeConverter))]
	public class ILevelPropertiesBase
	{
		public ILevel ILevel;

		public ILevelPropertiesBase(ILevel ilevel)
		{
			ILevel = ilevel;
		}
	}

	// class ILevelProperties -------------------------------------------------
	//
	internal class LevelProperties : ILevelPropertiesBase, IObjectProperties
	{
		/// <summary>
		/// Cleared by the first Detach, so later calls skip the unsubscribe.
		/// </summary>
		private bool _attached;

		#region IObjectProperties Members

		public event System.EventHandler Refresh;

		public string ObjectName
		{
			get { return ILevel.DisplayName; }
		}

		public bool Attached
		{
			get { return _attached; }
		}

		#endregion

		public LevelProperties(ILevel level)
			: base(level)
		{
			ILevel.Refreshed += OnEventLevelRefreshed;
			_attached = true;
		}

		public void Detach()
		{
			if (_attached)
			{
				ILevel.Refreshed -= OnEventLevelRefreshed;

				_attached = false;
			}
		}

		private void OnEventLevelRefreshed(object sender, System.EventArgs e)
		{
			// The original sender and args are dropped; listeners receive this wrapper and
			// EventArgs.Empty.
			OnRefresh(System.EventArgs.Empty);
		}

		protected virtual void OnRefresh(System.EventArgs e)
		{
			if (Refresh != null)
			{
				Refresh(this, e);
			}
		}
	}

}
