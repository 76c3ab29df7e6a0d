/*
 * Holds the snap-in's interface options as a keyed table of SnapinOptionsProperty entries, stores
 * them per user as a binary value in the registry, and builds a control to edit them. The single
 * instance loads from the registry on first access and falls back to three boolean defaults when
 * nothing valid is stored. GetUserControl creates one check box or text box per entry and records
 * it. SaveSnapinOptions copies those control values back into the entries and writes the table, so
 * it needs GetUserControl to have run first. The stored value holds a version string followed by
 * the table.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Admin.SnapIn
{
	#region SnapinOptionsProperty
	/// <summary>
	/// A single option: its value, the resource key for its caption, and the kind of control that
	/// edits it. It is serializable so it can be written out inside the table.
	/// </summary>
	[Serializable]
	public class SnapinOptionsProperty
	{
		/// <summary>
		/// Holds a bool when edited by a check box and a string when edited by a text box.
		/// </summary>
		private object m_Value;
		/// <summary>
		/// CreateCheckBox looks this key up in StringResource, while CreateTextBox shows it
		/// unchanged.
		/// </summary>
		private string m_DisplayName;
		private OptionControlEnum m_OptionControlEnum = OptionControlEnum.CheckBox;
		public SnapinOptionsProperty(object oValue , string sDisplayName , OptionControlEnum eOptionControlEnum)
		{
			m_Value = oValue;
			m_DisplayName = sDisplayName;
			m_OptionControlEnum = eOptionControlEnum;
		}

		public object Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
			}
		}

		public string DisplayName
		{
			get
			{
				return m_DisplayName;
			}
		}

		public OptionControlEnum OptionControlEnum
		{
			get
			{
				return m_OptionControlEnum;
			}
		}
	}
	#endregion

	#region SnapinOptions
	public class SnapinOptions
	{
		#region private constants
		private const string Const_RegistryPath = @"Software\TORVODEX AG\DecisionWare Common Object Store Administration";

		private const string Const_SimpleMode = "SimpleMode";
		private const string Const_ShowCosAdministration = "ShowCosAdministration";
		private const string Const_ShowSystemUser = "ShowSystemUser";
		/// <summary>
		/// Written ahead of the table; a stored value with a different version string is ignored
		/// and the defaults are used instead.
		/// </summary>
		private const string Const_Version = "10.1.0";
		#endregion

		#region private Members
		
		/// <summary>
		/// Maps each option key to its SnapinOptionsProperty; a successful restore replaces the
		/// whole table.
		/// </summary>
		private Hashtable m_PropertyCollection = new Hashtable();
		/// <summary>
		/// Maps each option key to the control built for it; it is null until GetUserControl runs.
		/// </summary>
		private Hashtable m_OptionsCollection = null;

		/// <summary>
		/// The defaults are used when no valid table was restored and when a getter finds its key
		/// missing.
		/// </summary>
		private bool m_SimpleModeDefault = false;
		private bool m_ShowCosAdministrationDefault = true;
		private bool m_ShowSystemUserDefault = true;

		/// <summary>
		/// Built once and cached; later calls return the same control.
		/// </summary>
		private UserControl m_UserControl = null;

		/// <summary>
		/// Top-left position for the next generated control; each control moves it down to its own
		/// bottom plus 5 pixels.
		/// </summary>
		private System.Drawing.Point  m_LastControlLocation = new System.Drawing.Point(5,5);
		private static SnapinOptions m_refSnapinOptions = null;
		#endregion

		#region private Constructor
		private SnapinOptions()
		{
			// The defaults are added only when restore fails; a restored table is kept exactly as
			// stored.
			if (!RestoreSnapinOptions())
			{
				m_PropertyCollection.Add(Const_SimpleMode , new SnapinOptionsProperty( m_SimpleModeDefault , "SnapinOptionProperties_SimpleMode" , OptionControlEnum.CheckBox));
				m_PropertyCollection.Add(Const_ShowCosAdministration , new SnapinOptionsProperty( m_ShowCosAdministrationDefault , "SnapinOptionProperties_ShowCosAdministration" , OptionControlEnum.CheckBox));
				m_PropertyCollection.Add(Const_ShowSystemUser , new SnapinOptionsProperty( m_ShowSystemUserDefault , "SnapinOptionProperties_ShowSystemUser" , OptionControlEnum.CheckBox));
			}
		}
		#endregion

		#region public Properties
		public bool SimpleMode
		{
			get
			{
				// A missing key returns the default instead of throwing; Convert.ToBoolean accepts
				// a stored bool or the text "True"/"False".
				if (m_PropertyCollection.ContainsKey(Const_SimpleMode))
				{
					return Convert.ToBoolean(((SnapinOptionsProperty)m_PropertyCollection[Const_SimpleMode]).Value);
				}
				return m_SimpleModeDefault;
			}
			set
			{
				// Adds the entry if it is missing, so the option reappears even when a restored
				// table lacked it.
				if (m_PropertyCollection.ContainsKey(Const_SimpleMode))
				{
					((SnapinOptionsProperty)m_PropertyCollection[Const_SimpleMode]).Value = value;
				}
				else
				{
					m_PropertyCollection.Add(Const_SimpleMode , new SnapinOptionsProperty( value , "SnapinOptionProperties_SimpleMode" , OptionControlEnum.CheckBox));
				}
			}
		}

		public bool ShowCosAdministration
		{
			get
			{
				if (m_PropertyCollection.ContainsKey(Const_ShowCosAdministration))
				{
					return Convert.ToBoolean(((SnapinOptionsProperty)m_PropertyCollection[Const_ShowCosAdministration]).Value);
				}
				return m_ShowCosAdministrationDefault;
			}
			set
			{
				if (m_PropertyCollection.ContainsKey(Const_ShowCosAdministration))
				{
					((SnapinOptionsProperty)m_PropertyCollection[Const_ShowCosAdministration]).Value = value;
				}
				else
				{
					m_PropertyCollection.Add(Const_ShowCosAdministration, new SnapinOptionsProperty( value , "SnapinOptionProperties_ShowCosAdministration" , OptionControlEnum.CheckBox));
				}
			}
		}

		public bool ShowSystemUser
		{
			get
			{
				if (m_PropertyCollection.ContainsKey(Const_ShowSystemUser))
				{
					return Convert.ToBoolean(((SnapinOptionsProperty)m_PropertyCollection[Const_ShowSystemUser]).Value);
				}
				return m_ShowSystemUserDefault;
			}
			set
			{
				if (m_PropertyCollection.ContainsKey(Const_ShowSystemUser))
				{
					((SnapinOptionsProperty)m_PropertyCollection[Const_ShowSystemUser]).Value = value;
				}
				else
				{
					m_PropertyCollection.Add(Const_ShowSystemUser , new SnapinOptionsProperty( value , "SnapinOptionProperties_ShowSystemUser" , OptionControlEnum.CheckBox));
				}
			}
		}

		
		public Hashtable PropertyCollection
		{
			get
			{
				return m_PropertyCollection;
			}

		}

		/// <summary>
		/// The first access creates the instance, which reads the registry.
		/// </summary>
		public static SnapinOptions Singelton
		{
			get
			{
				if (m_refSnapinOptions == null)
				{
					m_refSnapinOptions = new SnapinOptions();
				}
				return m_refSnapinOptions;
			}
		}
		#endregion

		#region public methods
		public System.Windows.Forms.UserControl GetUserControl()
		{
			// The controls are built on the first call only, starting again at (5,5) with an empty
			// control map.
			if (m_UserControl == null)
			{
				this.m_UserControl = new System.Windows.Forms.UserControl();
				this.m_OptionsCollection = new System.Collections.Hashtable();
				this.m_LastControlLocation = new System.Drawing.Point(5,5);

				SnapinOptionsProperty prop;

				// Hashtable order is not defined, so the controls may appear in a different order
				// than the entries were added.
				foreach (string key in m_PropertyCollection.Keys)
				{
					prop = (SnapinOptionsProperty)m_PropertyCollection[key];
					// Entries of any other control kind get no control and are never updated from
					// the interface.
					if (prop.OptionControlEnum == OptionControlEnum.CheckBox)
					{
						CreateCheckBox(key , prop);
					}
					else if (prop.OptionControlEnum == OptionControlEnum.TextBox)
					{
						CreateTextBox(key , prop);
					}

				}
			}
			
			return m_UserControl;
		}

		public void SaveSnapinOptions()
		{
			//Den Wert jedes Controls ins richtige Property einsetzen
			System.Windows.Forms.Control ctrl;
			// m_OptionsCollection is null until GetUserControl has run, so this method must come
			// after it.
			foreach (string key in m_OptionsCollection.Keys)
			{
				ctrl = m_OptionsCollection[key] as System.Windows.Forms.Control;
				if (ctrl is System.Windows.Forms.CheckBox)
				{
					(m_PropertyCollection[key] as SnapinOptionsProperty).Value = (ctrl as System.Windows.Forms.CheckBox).Checked;
				}
				else if (ctrl is System.Windows.Forms.TextBox)
				{
					this.PropertyCollection[key] = (ctrl as System.Windows.Forms.TextBox).Text;
					(m_PropertyCollection[key] as SnapinOptionsProperty).Value = (ctrl as System.Windows.Forms.TextBox).Text;
				}
			}
			//Registry nachziehen
			StoreSnapinOptions();
		}

		public void LoadSnapinOptions()
		{
			//Registratur prüfen ob ich Options-Eintäge finde.wenn ja aufrufen und ausfüllen...
			RestoreSnapinOptions();
		}
		#endregion

		#region Private Methods
		private void CreateCheckBox(string sKey , SnapinOptionsProperty oProperty)
		{
			object val = oProperty.Value;
			// An entry with a null value gets no control, so saving leaves it unchanged.
			if (val != null)
			{
				bool bValue = Convert.ToBoolean(val);
				
				//Def. Values mit pointer to ctrl.tag
				System.Windows.Forms.CheckBox chk = new System.Windows.Forms.CheckBox();
				chk.Text = StringResource.Singleton .GetString(oProperty.DisplayName);
				chk.Tag = oProperty;
				chk.Checked = bValue;
				chk.Location = m_LastControlLocation;
				chk.AutoSize = true ;
				
				// For example, a check box at y 5 with Bottom 22 moves the next control to y 27.
				m_LastControlLocation = new System.Drawing.Point(chk.Left , chk.Bottom + 5);
				this.m_UserControl.Controls.Add(chk);
				
				this.m_OptionsCollection.Add(sKey , chk);
			}
		}

		private void CreateTextBox(string sKey , SnapinOptionsProperty oProperty)
		{
			object val = oProperty.Value;
			if (val != null)
			{
				string strValue = val.ToString();
				
				//Label
				System.Windows.Forms.Label lbl = new System.Windows.Forms.Label();
				// This caption is the raw display name plus a colon, without a resource lookup.
				lbl.Text = oProperty.DisplayName + ":";
				lbl.AutoSize = true;
				lbl.Location = m_LastControlLocation;
				this.m_UserControl.Controls.Add(lbl);
				
				System.Windows.Forms.TextBox txt = new System.Windows.Forms.TextBox();
				txt.Tag = oProperty;
				txt.Left = lbl.Left;
				// The text box sits one pixel below its label and shares its left edge.
				txt.Top = lbl.Bottom + 1;
				txt.Text = strValue;
				txt.Width = 200;
				txt.AutoSize = true;
				
				m_LastControlLocation = new System.Drawing.Point(txt.Left , txt.Bottom + 5);
				this.m_UserControl.Controls.Add(txt);
				this.m_OptionsCollection.Add(sKey , txt);
			}
		}

		/// <summary>
		/// Returns false on any exception instead of throwing. If Serialize returns null, the
		/// registry value is left unchanged and the method still returns true.
		/// </summary>
		private bool StoreSnapinOptions()
		{
			bool bReturn = true;
			byte[] bByte = null;
			try
			{
				using(RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Const_RegistryPath))
				{
					bByte = this.Serialize();
					if (bByte != null)
					{
						oKey.SetValue("UIOptions" , bByte , Microsoft.Win32.RegistryValueKind.Binary);
					}
				}
			}
			catch (Exception)
			{
				bReturn = false;
			}
			return bReturn;
		}

		/// <summary>
		/// Returns true only when a stored value starts with the current version string and yields
		/// a non-null table. On any failure, including a type refused by the binder, it returns
		/// false and m_PropertyCollection stays as it was.
		/// </summary>
		private bool RestoreSnapinOptions()
		{
			bool bReturn = false;
			Hashtable ht = null;
			MemoryStream ms = new MemoryStream();
			IFormatter fmt = new BinaryFormatter();
			// The binder limits deserialization to the option types.
			fmt.Binder = new OptionsSerializationBinder();
			try
			{
				using(RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Const_RegistryPath))
				{
					if (oKey != null)
					{
						byte[] bByte = (byte[])oKey.GetValue("UIOptions");
						if (bByte != null && bByte.Length > 0)
						{
							ms.Write(bByte ,0 ,bByte.Length);
							ms.Seek(0 , SeekOrigin.Begin);
							//Serializationversion abfangen
							if (((string)fmt.Deserialize(ms)) == Const_Version)
							{
								ht = (Hashtable)fmt.Deserialize(ms);
								if (ht != null)
								{
									m_PropertyCollection = ht;
									bReturn = true;
								}
							}
						}
					}
				}
			}
			catch
			{
				bReturn = false;
			}
			finally
			{
				if (ms != null)
				{
					ms.Close();
				}
			}
			return bReturn;
		}

		/// <summary>
		/// Writes the version first and the table second, the order RestoreSnapinOptions reads them
		/// in; returns null on any failure.
		/// </summary>
		private byte[] Serialize()
		{
			BinaryFormatter oBinaryFormatter = new BinaryFormatter();
			byte[] bByte = null; 
			try
			{
				using (MemoryStream ms = new MemoryStream())
				{
					oBinaryFormatter.Serialize(ms , Const_Version);
					oBinaryFormatter.Serialize(ms , this.m_PropertyCollection);
					ms.Flush();

					bByte = new byte[ms.Length];
					ms.Position = 0;
					ms.Read(bByte, 0, bByte.Length);
				}
			}
			catch
			{
				bByte = null;
			}
			finally
			{
				oBinaryFormatter = null;
			}
			return bByte;
		}

		/// <summary>
		/// Reads a single table from the bytes through the same type filter and passes any failure
		/// on to the caller.
		/// </summary>
		private Hashtable DeSerialize(byte[] bByte)
		{
			BinaryFormatter oBinaryFormatter = new BinaryFormatter();
			oBinaryFormatter.Binder = new OptionsSerializationBinder();
			Hashtable oRhashtable = null; 
			try
			{
				using (MemoryStream ms = new MemoryStream())
				{
					ms.Position = 0;
					ms.Write(bByte, 0, bByte.Length);
					ms.Seek(0, SeekOrigin.Begin);
					oRhashtable = (Hashtable)oBinaryFormatter.Deserialize(ms);
				}
			}
			catch (Exception ex)
			{
				oRhashtable = null;
				throw ex;
			}
			finally
			{
				oBinaryFormatter = null;
			}
			return oRhashtable;
		}
		#endregion

		#region OptionsSerializationBinder
		/// <summary>
		/// Lässt beim Deserialisieren nur die Typen der Optionen zu.
		/// </summary>
		private sealed class OptionsSerializationBinder : SerializationBinder
		{
			/// <summary>
			/// object[] is listed because Hashtable writes its keys and values as arrays when
			/// serialized.
			/// </summary>
			private static readonly Type[] s_AllowedTypes = new Type[]
			{
				typeof(Hashtable),
				typeof(object[]),
				typeof(string),
				typeof(bool),
				typeof(int),
				typeof(float),
				typeof(SnapinOptionsProperty),
				typeof(OptionControlEnum)
			};

			/// <summary>
			/// Matches on the full type name only and ignores the assembly name; any other type
			/// throws SerializationException, which RestoreSnapinOptions treats as no stored
			/// options.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				foreach (Type allowed in s_AllowedTypes)
				{
					if (allowed.FullName == typeName)
					{
						return allowed;
					}
				}
				throw new SerializationException("Type not allowed: " + typeName);
			}
		}
		#endregion
	}
	#endregion
}
