using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
	/// <summary>
	/// The properties of a user of a third-party provider: the group dialog's name, description,
	/// account state and validity, and below them the provider's properties of the user (read only).
	/// </summary>
	public class frmCustomUser : frmCustomGroup
	{
		private ListView lvwProperties = new ListView();
		private SortedList<string, SsoProperty> m_Properties;

		public frmCustomUser(string title, FormMode formMode, ArrayList invalidNames, int nameMaxLength, int descriptionMaxLength, Icon dialogIcon)
			: base(title, formMode, invalidNames, nameMaxLength, descriptionMaxLength, dialogIcon)
		{
			lvwProperties.View = View.Details;
			lvwProperties.Dock = DockStyle.Bottom;
			lvwProperties.Height = 120;
			lvwProperties.Columns.Add(Resource.StringResource.Singleton.GetString("Cap_Name"), 150);
			lvwProperties.Columns.Add(String.Empty, 250);
			this.Controls.Add(lvwProperties);
			this.Height += lvwProperties.Height;
		}

		/// <summary>
		/// The provider's properties of the user, listed by name and value.
		/// </summary>
		public SortedList<string, SsoProperty> Properties
		{
			get { return m_Properties; }
			set
			{
				m_Properties = value;
				lvwProperties.Items.Clear();
				if (value != null)
				{
					foreach (KeyValuePair<string, SsoProperty> property in value)
					{
						lvwProperties.Items.Add(new ListViewItem(new string[] { property.Key, Convert.ToString(property.Value.Value) }));
					}
				}
			}
		}

		/// <summary>
		/// Set when the user shown is the logged-in SSO administrator.
		/// </summary>
		public bool SSOAdministrator { get; set; }
	}
}
