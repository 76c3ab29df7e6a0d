/*
 * Presents a member property in a property grid. The base class holds it for
 * IMemberPropertyTypeConverter, and MemberPropertyProperties relays its Refreshed event as Refresh
 * while attached, stopping when Detach removes the handler.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
	// class IMemberPropertyTypeConverter -------------------------------------------------
	//
	[TypeConverter(typeof(IMemberPropertyTypeConverter))]
	public class IMemberPropertyPropertiesBase
	{
		public IMemberProperty IMemberProperty;

		public IMemberPropertyPropertiesBase(IMemberProperty imemberproperty)
		{
			IMemberProperty = imemberproperty;
		}
	}

	// class IMemberPropertyProperties -------------------------------------------------
	//
	internal class MemberPropertyProperties : IMemberPropertyPropertiesBase, IObjectProperties
	{
		/// <summary>
		/// Makes Detach repeatable: only the first call unsubscribes.
		/// </summary>
		private bool _attached;

		#region IObjectProperties Members

		public event System.EventHandler Refresh;

		public string ObjectName
		{
			get { return IMemberProperty.DisplayName; }
		}

		public bool Attached
		{
			get { return _attached; }
		}

		#endregion

		public MemberPropertyProperties(IMemberProperty memberProperty)
			: base(memberProperty)
		{
			// The member property keeps a reference to this wrapper until Detach runs.
			IMemberProperty.Refreshed += OnEventMemberPropertiesRefreshed;
			_attached = true;
		}

		public void Detach()
		{
			if (_attached)
			{
				IMemberProperty.Refreshed -= OnEventMemberPropertiesRefreshed;

				_attached = false;
			}
		}

		private void OnEventMemberPropertiesRefreshed(object sender, System.EventArgs e)
		{
			OnRefresh(System.EventArgs.Empty);
		}

		protected virtual void OnRefresh(System.EventArgs e)
		{
			// With no subscribers the event is null and the call is skipped.
			if (Refresh != null)
			{
				Refresh(this, e);
			}
		}
	}

}
