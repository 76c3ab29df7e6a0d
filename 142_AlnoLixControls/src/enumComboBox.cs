/*
 * Lists the fields of a type that carry EnumMemberAttribute, showing a localized name for each and
 * exchanging the selection as that attribute's SaveValue string. InitFromEnum collects the marked
 * fields, and FillCombo then adds one item per field in the same order. The item index therefore
 * equals the field's position in m_FieldInfo, which is how EnumValue maps between selection and
 * SaveValue.
 */
#region Using

using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using AlnoLix.Global;
using AlnoLix.Resource;


#endregion

namespace AlnoLix.Controls
{
	/// <summary>
	/// Zusammenfassung für enumComboBox.
	/// </summary>
	public class enumComboBox : ComboBox
	{
		StringResource			m_StringResource;
		System.Type				m_EnumType;
		ArrayList				m_FieldInfo;

		public enumComboBox() : base()
		{
		}

		/// <summary>
		/// Fill the combo box with all attributes of an enum
		/// </summary>
		/// <param name="enumType">A Type representing an enum</param>
		public void InitFromEnum( System.Type enumType, StringResource Res )
		{
			m_EnumType		= enumType;
			m_StringResource= Res;
			m_FieldInfo		= new ArrayList();

			// Fields without the attribute are skipped; order follows what GetFields returns.
			foreach( FieldInfo fi in m_EnumType.GetFields() )
			{
				if( HasEnumMemberAttribute( fi ) == true )
				{
					m_FieldInfo.Add( fi );
				}
			}
		}

		/// <summary>
		/// Füllt die ComboBox mit den Daten
		/// </summary>
		public void FillCombo()
		{
			// Appends without clearing Items, so indexes line up with m_FieldInfo only if the list
			// was empty beforehand.
			foreach( FieldInfo fi in m_FieldInfo )
			{
				Items.Add( GetLocalizedString( fi ) );
			}

			// With no marked fields the list is empty and setting index 0 throws
			// ArgumentOutOfRangeException.
			SelectedIndex = 0;
		}

		public string EnumValue
		{
			get
			{
				return GetSelectedValue();
			}
			set
			{
				SetSelectedValue( value );
			}
		}

		protected string GetLocalizedString( FieldInfo fi )
		{
			// Zuerst holen wir uns das EnumMemberAttribute
			EnumMemberAttribute emAttribute = GetEnumAttribute( fi );

			// An empty ResID falls back to the attribute's DisplayName instead of the string
			// resource.
			if( emAttribute.ResID  == string.Empty )
				return emAttribute.DisplayName;
			else
				return m_StringResource.GetString( emAttribute.ResID );

		}

		protected EnumMemberAttribute GetEnumAttribute( FieldInfo fi )
		{
			object[] ca = fi.GetCustomAttributes( typeof( EnumMemberAttribute ), false );
			// Takes the first match without a length check; callers pass only fields that passed
			// HasEnumMemberAttribute.
			EnumMemberAttribute emAttribute = (EnumMemberAttribute) ca[0];

			return emAttribute;

		}

		protected bool HasEnumMemberAttribute( FieldInfo fi )
		{
			object[] ca = fi.GetCustomAttributes( false );

			foreach( Attribute attr in ca )
			{
				if( attr is EnumMemberAttribute )
					return true;
			}

			return false;
		}

		protected string GetSelectedValue()
		{
			// Nothing selected gives index -1 and so an empty string.
			if( SelectedIndex >= 0 && SelectedIndex < m_FieldInfo.Count )
				return GetEnumAttribute( (FieldInfo) m_FieldInfo[ SelectedIndex ] ).SaveValue;

			return string.Empty;
		}

		protected void SetSelectedValue( string val )
		{
			for( int i = 0 ; i < m_FieldInfo.Count ; i++ )
			{
				string saveVal = GetEnumAttribute( (FieldInfo) m_FieldInfo[ i ] ).SaveValue;

				// Case-insensitive, so "yes" selects an item whose SaveValue is "YES"; with no
				// match the current selection stays as it was.
				if( String.Compare( saveVal, val, true ) == 0 )
				{
					SelectedIndex = i;
					return;
				}
			}
		}
	}
}
