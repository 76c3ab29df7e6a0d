/*
 * Shows a database alias as an expandable set of sub-properties in a Windows Forms property grid.
 * When the grid asks for the alias's properties, GetProperties caches the alias and the grid flags
 * taken from the context instance, then builds a list of nested property descriptors. Each
 * descriptor keeps a reference back to this converter and reads FullMode, AllowUpdate and
 * DialogMode from the cached flags. Those flags decide whether the property is read-only and
 * whether an edit is saved with Update. GetValue reads values from the alias, its Settings or its
 * CurrentUserSettings, and SetValue writes edits back the same way. Nested converters fill
 * drop-down lists (catalogs, servers, drivers, authentication types) and translate between display
 * text and the TAliasDriver and TAuthenticationType wrappers.
 */
namespace EltaNor.ObjectProperties
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using Torvodex.Olap.ObjectModel;
    using QuaneRa.Executor;
    using EltaNor.Common;
    using EltaNor.ObjectModel;
    using EltaNor.DatabaseInterfaces;
    using ObjectModel = Torvodex.Olap.ObjectModel;
    using DatabaseInterfaces = EltaNor.DatabaseInterfaces;
    /// <summary>
    /// Overrides none of TypeConverter's value-conversion methods; only the property-list hooks are
    /// used. One instance is the shared context for every descriptor it creates, so the alias and
    /// flags it caches in GetProperties are what those descriptors see until the next call.
    /// </summary>
    internal class DatabaseAliasTypeConverter : TypeConverter
    {
		#region private instance variables

		/// <summary>
		/// PasswordPropertyDescriptor.GetValue returns this fixed mask instead of any stored
		/// password, so the grid never receives the real value from this code.
		/// </summary>
		public const string PasswordStarsString = "**********";
		/// <summary>
		/// Replaced on every GetProperties call by the alias behind the grid's value. It stays null
		/// until the first call, so descriptors that read DatabaseAlias depend on GetProperties
		/// having run.
		/// </summary>
		private Torvodex.Olap.ObjectModel.IDatabaseAlias alias;
        private bool updating;
		/// <summary>
		/// Copied from the context instance in GetProperties. FullMode, AllowUpdate and DialogMode
		/// each test one bit of it when read, so they always reflect the latest copy.
		/// </summary>
		internal ObjectProperties.ObjectPropertiesFlags propertyGridFlags;
		public bool Updating 
        {
            get 
            {
				return this.updating;
            }
            set 
            {
                this.updating = value;
            }
        }
        /// <summary>
        /// Bit test on the cached flags. For example, flags of FullMode|AllowUpdate make this true
        /// and DialogMode false. Most descriptors become read-only when it is false.
        /// </summary>
        internal bool FullMode
        {
            get 
            {
                return (this.propertyGridFlags & ObjectProperties.ObjectPropertiesFlags.FullMode) == ObjectProperties.ObjectPropertiesFlags.FullMode;
            }
        }
        /// <summary>
        /// Most alias-level setters call Update only when this and FullMode are both set. The
        /// user-setting setters (Connect, UserName, RememberUserName, RememberPassword) and the
        /// KeepConnectionAlive and AcceptSelfSignedCertificate setters check this flag alone.
        /// </summary>
        internal bool AllowUpdate
        {
            get 
            {
                return (this.propertyGridFlags & ObjectProperties.ObjectPropertiesFlags.AllowUpdate) == ObjectProperties.ObjectPropertiesFlags.AllowUpdate;
            }
        }
        /// <summary>
        /// Only AliasNamePropertyDescriptor reads this. When the bit is set, the rename
        /// confirmation question is skipped.
        /// </summary>
        internal bool DialogMode
        {
			get
			{
				return (this.propertyGridFlags & ObjectProperties.ObjectPropertiesFlags.DialogMode) == ObjectProperties.ObjectPropertiesFlags.DialogMode;
			}
		}
        /// <summary>
        /// AliasName, both server-name descriptors, AuthenticationType, Password, the Remember and
        /// UserName read-only checks, and Driver read the alias through this cached reference
        /// rather than from the component handed to them.
        /// </summary>
        internal ObjectModel.IDatabaseAlias DatabaseAlias 
        {
			get 
            {
				return this.alias;
            }
        }
        #endregion
       /// <summary>
       /// Returning true lets the grid expand the alias into the sub-properties that GetProperties
       /// supplies.
       /// </summary>
       public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// Expects value to implement IDatabaseAliasPropertiesBase and context.Instance to be a
        /// DatabaseAliasDataSourceGroupBase. Both are reached through "as" casts, so any other type
        /// ends in a NullReferenceException instead of a partial list.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
            object value, Attribute[] attributes)
        {
			// Cached before any descriptor is created, because descriptors and the driver check
			// below read it through DatabaseAlias.
			this.alias = (value as IDatabaseAliasPropertiesBase).IDatabaseAlias;

            ArrayList propertyDescriptors = new ArrayList();
			// The flags are taken fresh on each call, so the same converter shows different
			// read-only and save behaviour depending on the group it is asked about.
			propertyGridFlags = (context.Instance as DatabaseAliasDataSourceGroupBase).Flags;
            propertyDescriptors.Add(new DescriptionPropertyDescriptor(this));
            propertyDescriptors.Add(new ConnectedPropertyDescriptor(this));
            propertyDescriptors.Add(new ConnectionStringPropertyDescriptor(this));
            propertyDescriptors.Add(new CustomPropertiesPropertyDescriptor(this)); 
            propertyDescriptors.Add(new ConnectionTimeOutPropertyDescriptor(this)); 
            propertyDescriptors.Add(new AliasNamePropertyDescriptor(this));
            // if xmla then show  ServerNameXmla property Descriptor
            // otherwise ServerName property Descriptor
            if (this.alias.Driver == ProviderDriver.Xmla)
            {
                // XMLA aliases get their own server-name descriptor. Both variants show and set
                // ServerName; only the non-XMLA path goes through the overridable factory.
                propertyDescriptors.Add(new ServerNameXmlaPropertyDescriptor(this));
            }
            else
            {
                // Goes through the virtual factory so a derived converter can substitute its own
                // ServerNamePropertyDescriptor subclass for non-XMLA drivers.
                propertyDescriptors.Add(this.CreateServerNameDescriptor());
            }

            // The 'Connect' option is not offered within the OLAP subsystem application.
            if (ObjectProperties.ApplicationConnection.Parent.ApplicationInfo.Type != ApplicationType.OlapSubsystem)
            {
                // Connect belongs to the user-settings category alongside the authentication and
                // credential descriptors added next.
                propertyDescriptors.Add(new ConnectPropertyDescriptor(this));
            }
            // The credential descriptors after this one make themselves read-only based on the
            // authentication type, by calling PasswordPropertyDescriptor.EnablePassword.
            propertyDescriptors.Add(new AuthenticationTypePropertyDescriptor(this));
            propertyDescriptors.Add(new UserNamePropertyDescriptor(this));
            propertyDescriptors.Add(new RememberUserNamePropertyDescriptor(this));
            propertyDescriptors.Add(new PasswordPropertyDescriptor(this));
            propertyDescriptors.Add(new RememberPasswordPropertyDescriptor(this));
			// Database Area
			propertyDescriptors.Add(new DatabaseProviderTypePropertyDescriptor(this));

            // ToArray with an element type produces a real PropertyDescriptor[], which the
            // PropertyDescriptorCollection constructor requires; a plain object[] could not be
            // cast this way.
            PropertyDescriptor[] propertyDescriptorArray = (PropertyDescriptor[])
                    propertyDescriptors.ToArray(typeof(PropertyDescriptor));
            return new PropertyDescriptorCollection(propertyDescriptorArray);            
        }

        /// <summary>
        /// Default factory for the non-XMLA server-name descriptor; overriding it changes only that
        /// one entry in GetProperties.
        /// </summary>
        protected virtual ServerNamePropertyDescriptor CreateServerNameDescriptor()
        {
            return new ServerNamePropertyDescriptor(this);
        }


        #region Create the customized property descriptors
        /// <summary>
        /// Offers the alias's catalog names as suggestions for a database-name field.
        /// </summary>
        protected sealed class DatabaseNameTypeConverter : StringConverter 
        {
			/// <summary>
			/// Non-exclusive, so the grid shows the catalog list as a drop-down but still accepts
			/// typed text that is not in it.
			/// </summary>
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return false;
            }
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Reads the catalog list on each drop-down open and shows a wait cursor while it does.
            /// The previous cursor is restored in finally even if enumeration throws.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
				// set the cursor
				Cursor currentCursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
                ArrayList values = new ArrayList();
                try
                {
                    ObjectModel.IDatabaseAlias clsAlias =
			            (context.Instance as DatabaseAliasDataSourceGroupBase).IDatabaseAlias;
                    // With no alias the list is simply empty, and the grid still opens an empty
                    // drop-down.
                    if (clsAlias != null)
                    {
                        foreach (EltaNor.DatabaseInterfaces.CatalogDescriptor catalogName in clsAlias.CatalogNames)
                        {
                            // Each catalog contributes its UniqueName string, so the value written
                            // back is that name.
                            values.Add(catalogName.UniqueName);
                        }
                    }
				}
				finally
				{
					// set the Cursor to the default
					Cursor.Current = currentCursor;
				}

				return new TypeConverter.StandardValuesCollection(values);
			}
        }
        /// <summary>
        /// Same pattern as DatabaseNameTypeConverter, but the suggestions are the alias's Servers
        /// strings and free text is still allowed.
        /// </summary>
        protected sealed class ServerNameTypeConverter : StringConverter
        {
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return false;
            }
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // set the cursor
                Cursor currentCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                ArrayList values = new ArrayList();
                try
                {
                    ObjectModel.IDatabaseAlias clsAlias =
                        (context.Instance as DatabaseAliasDataSourceGroupBase).IDatabaseAlias;
                    if (clsAlias != null)
                    {
                        // Servers already yields strings, so they are added unchanged.
                        foreach (string serverName in clsAlias.Servers)
                        {
                            values.Add(serverName);
                        }
                    }
                }
                finally
                {
                    // set the Cursor to the default
                    Cursor.Current = currentCursor;
                }
                return new TypeConverter.StandardValuesCollection(values);
            }
        }
        // the PropertyDescriptor class for the database provider type
        protected class DatabaseProviderTypePropertyDescriptor : SimplePropertyDescriptor
        {
			/// <summary>
			/// Back reference to the converter; this read-only descriptor shows the name of the
			/// provider registered for the alias's type.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public DatabaseProviderTypePropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
					EltaNor.ObjectProperties.Resources.Strings.Name_DatabaseProviderType, typeof(string)) 
            {
				this.typeConverter = typeConverter;
			}
            public override string Description
            {
                get { return EltaNor.ObjectProperties.Resources.Strings.Description_DatabaseProviderType; }
            }
			public override string Category
			{
                get { return EltaNor.ObjectProperties.Resources.Strings.SW_Category_Required; }
            }

            /// <summary>
            /// Always read-only, which is why SetValue below does nothing.
            /// </summary>
            public override bool IsReadOnly
            {
                get { return true; }
            }

            /// <summary>
            /// A new DatabaseNameTypeConverter is created on each request; no state is kept between
            /// reads.
            /// </summary>
            public override TypeConverter Converter 
            {
                get { return new DatabaseAliasTypeConverter.DatabaseNameTypeConverter(); }
            }

            public override object GetValue(object component)
            {
                DatabaseAliasType at = 
					((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias.Type;
                // Looks the provider up by the alias's DatabaseAliasType in the OLAP subsystem's
                // provider table.
                IDatabaseProvider provider = ObjectProperties.ApplicationConnection.OlapSubSystem.Providers[at];
                if (provider != null)
                {
                    return provider.Name;
                }
                // Shown when no provider is registered for the type, so the grid never displays an
                // empty value here.
                return "Unknown";
            }
            public override void SetValue(object component, object value)
            {
                // as we have set this to read only, we should never be setting
                // it anyway, hence the function below is empty
            }
		}
        // the PropertyDescriptor class for the description
        private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
        {
			/// <summary>
			/// Back reference used only for the mode flags; the description itself is read from and
			/// written to the component's alias.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public DescriptionPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
                    TheResources.GetString("Name_Description"), typeof(string)) 
            {
				this.typeConverter = typeConverter;
			}
            public override string Description
            {
                get { return TheResources.GetString("Description_Description"); }
            }
			public override string Category
			{
                get { return TheResources.GetString("Category_General"); }
            }
            /// <summary>
            /// Editable only in full mode; outside it the grid shows the description greyed out.
            /// </summary>
            public override bool IsReadOnly { get { return !this.typeConverter.FullMode; } }

			public override object GetValue(object component) 
            {
                return ((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias.Description;
			}
			public override void SetValue(object component, object value) 
            {
				Torvodex.Olap.ObjectModel.IDatabaseAlias alias = 
					((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias;
				// The new text is assigned to the alias at once. It is saved with Update only when
				// both FullMode and AllowUpdate are set; otherwise the change stays on the
				// in-memory alias.
				alias.Description = (string)value;
                if (this.typeConverter.FullMode && this.typeConverter.AllowUpdate)
                {
					alias.Update();
				}
			}
		}
        // the PropertyDescriptor class for the connected property
        private class ConnectedPropertyDescriptor : SimplePropertyDescriptor
        {
			/// <summary>
			/// Back reference kept for consistency; this descriptor is always read-only and never
			/// checks the flags.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public ConnectedPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase),
                TheResources.GetString("Name_DBConnected"), typeof(bool)) 
            {
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
                get { return TheResources.GetString("Description_DBConnected"); }
            }
            public override string Category
            {
                get { return TheResources.GetString("Category_General"); }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override TypeConverter Converter
            {
                get { return new BooleanTypeConverter(); }
            }
            public override object GetValue(object component)
            {
                // Wrapped in TBoolean so that the BooleanTypeConverter returned by Converter can
                // render the connection state.
                return new TBoolean(((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias.Connected);
            }
            public override void SetValue(object component, object value)
            {
                // read only, nothing to set
            }
        }
        // the PropertyDescriptor class for the connection string
        private class ConnectionStringPropertyDescriptor : SimplePropertyDescriptor
        {
			/// <summary>
			/// Back reference kept for consistency; the connection string is display-only.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public ConnectionStringPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
                TheResources.GetString("SW_Name_ConnectionString"), typeof(string)) 
            {
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
                get { return TheResources.GetString("SW_Description_ConnectionString"); }
            }
			public override string Category
			{
                get { return TheResources.GetString("Category_General"); }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
			public override object GetValue(object component)
			{
                ObjectModel.IDatabaseAlias alias =
                    ((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias;
                // Shows SecureConnectionString rather than a raw connection string.
                return alias.SecureConnectionString;
			}
            public override void SetValue(object component, object value)
            {
                // read only, nothing to set
            }
        }
        // the PropertyDescriptor class for the Custom properties
        private class CustomPropertiesPropertyDescriptor : SimplePropertyDescriptor
        {
			/// <summary>
			/// Back reference used for the FullMode and AllowUpdate checks on edits of the custom
			/// properties text.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public CustomPropertiesPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
                TheResources.GetString("SW_Name_CustomProperties"), typeof(string)) 
            {
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
                get { return TheResources.GetString("SW_Description_CustomProperties"); }
            }
			public override string Category
			{
                get { return TheResources.GetString("Category_General"); }
            }
            public override bool IsReadOnly
            {
                get { return !this.typeConverter.FullMode; }
            }
			public override object GetValue(object component)
			{
				// Reads from the alias's Settings object, not from the alias itself, so edits go
				// to the same Settings instance.
				return (((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias.Settings.CustomProperties);
			}
			public override void SetValue(object component, object value)
			{
				Torvodex.Olap.ObjectModel.IDatabaseAlias alias = 
					((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias;
				// The value arrives as a string because the descriptor was declared with
				// typeof(string). It is saved only in full mode with updates allowed.
				alias.Settings.CustomProperties = (string)value;
                if (this.typeConverter.FullMode && this.typeConverter.AllowUpdate)
                {
					alias.Update();
				}
			}
		}
        // the PropertyDescriptor class for the connection timeout
        private class ConnectionTimeOutPropertyDescriptor : SimplePropertyDescriptor
        {
			/// <summary>
			/// Back reference used for the mode checks on the timeout setting.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public ConnectionTimeOutPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
                TheResources.GetString("SW_Name_ConnectionTimeOut"), typeof(int)) 
            {
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
                get { return TheResources.GetString("SW_Description_ConnectionTimeOut"); }
            }
			public override string Category
			{
                get { return TheResources.GetString("Category_General"); }
            }
			public override bool IsReadOnly
			{
                get { return !this.typeConverter.FullMode; }
			}
			public override object GetValue(object component)
			{
				return (((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias.Settings.ConnectionTimeOut);
			}
			public override void SetValue(object component, object value)
			{
				Torvodex.Olap.ObjectModel.IDatabaseAlias alias = 
					((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias;
				// The property type is int, so the grid's default conversion delivers an int here
				// before the unboxing cast.
				alias.Settings.ConnectionTimeOut = (int)value;
                if (this.typeConverter.FullMode && this.typeConverter.AllowUpdate)
                {
					alias.Update();
				}
			}
		}
		// the PropertyDescriptor class for the Database alias name
		private class AliasNamePropertyDescriptor : SimplePropertyDescriptor
		{
			/// <summary>
			/// Back reference; this descriptor also reads the name through the converter's cached
			/// alias.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public AliasNamePropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
				TheResources.GetString("Name_Name"), typeof(string)) 
			{
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
                get { return TheResources.GetString("Description_Name"); }
			}
			public override string Category
			{
				get { return EltaNor.ObjectProperties.Resources.Strings.SW_Category_Required; }
			}
			public override bool IsReadOnly
			{
                get { return !this.typeConverter.FullMode; }
			}

			public override object GetValue(object component)
			{
                // Reads UniqueName from the alias cached by the last GetProperties call, not from
                // the component argument.
                return this.typeConverter.DatabaseAlias.UniqueName;
			}

			public override void SetValue(object component, object value)
			{
				Torvodex.Olap.ObjectModel.IDatabaseAlias alias =
					((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias;

				// Check if we show dialogs
				if (!this.typeConverter.DialogMode)
				{
					// is the user sure?
					if (ObjectProperties.ApplicationConnection.Parent.Messages.Question(TheResources.GetString("MB_Message_DBAliasRename"), 
						alias.UniqueName) == QuateTo.Controls.QuestionResult.No)
					{
						// no, so exit
						return;
					}
				}
                
				// Renames only if the validator accepts the text. It is given the application's
				// message service, the limit 50 and the alias-name kind. If the validator rejects
				// the text, nothing on the alias changes.
				if (UniqueNameValidator.IsValid(ObjectProperties.ApplicationConnection.Parent.Messages,
					(string)value, 50, UniqueNameType.AliasName))
				{
					// Assigned before the save decision; the same FullMode and AllowUpdate rule as
					// the other alias setters decides whether Update runs.
					alias.UniqueName = (string)value;
					if (this.typeConverter.FullMode && this.typeConverter.AllowUpdate)
					{
						alias.Update();
					}
				}
			}
		}
		// the PropertyDescriptor class for the server name
        protected class ServerNameXmlaPropertyDescriptor : SimplePropertyDescriptor
        {
			/// <summary>
			/// Back reference for the XMLA server-name descriptor, which is added only when the
			/// alias driver is Xmla.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public ServerNameXmlaPropertyDescriptor(DatabaseAliasTypeConverter typeConverter) : 
					base(typeof(IDatabaseAliasPropertiesBase),
					TheResources.GetString("Name_ServerName"), typeof(string)) 
            {
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
                get { return TheResources.GetString("Description_ServerName"); }
            }
            public override string Category
            {
                get { return EltaNor.ObjectProperties.Resources.Strings.SW_Category_Required; }
            }
            public override bool IsReadOnly
            {
                get { return !this.typeConverter.FullMode; }
            }
            public override object GetValue(object component)
            {
				// Reads from the cached alias, like the non-XMLA variant.
				return (this.typeConverter.DatabaseAlias.ServerName);
			}
			public override void SetValue(object component, object value)
			{
				Torvodex.Olap.ObjectModel.IDatabaseAlias alias = 
					((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias;
				// Writes to the component's alias; the grid passes the same group object
				// GetProperties saw, so both refer to one alias in normal use.
				alias.ServerName = (string)value;
				if (this.typeConverter.FullMode && this.typeConverter.AllowUpdate)
				{
					alias.Update();
				}
			}
		}
        // the PropertyDescriptor class for the server name
        protected class ServerNamePropertyDescriptor : SimplePropertyDescriptor
        {
			/// <summary>
			/// Back reference for the default server-name descriptor produced by
			/// CreateServerNameDescriptor.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public ServerNamePropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
                TheResources.GetString("Name_ServerName"), typeof(string)) 
            {
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
                get { return TheResources.GetString("Description_ServerName"); }
            }
            public override string Category
            {
                get { return EltaNor.ObjectProperties.Resources.Strings.SW_Category_Required; }
            }
            public override bool IsReadOnly
            {
                get { return !this.typeConverter.FullMode; }
            }

			public override object GetValue(object component)
			{
				return (this.typeConverter.DatabaseAlias.ServerName);
			}
			public override void SetValue(object component, object value)
			{
				ObjectModel.IDatabaseAlias alias =
					((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias;
				// The edit is kept on the alias and saved only when both FullMode and AllowUpdate
				// are set.
				alias.ServerName = (string)value;
                if (this.typeConverter.FullMode && this.typeConverter.AllowUpdate)
                {
					alias.Update();
				}
			}
		}
        // the PropertyDescriptor class for the connect property
        protected class ConnectPropertyDescriptor : SimplePropertyDescriptor
        {
			/// <summary>
			/// Back reference for the per-user connect setting, which exists only outside the OLAP
			/// subsystem application.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public ConnectPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
                TheResources.GetString("SW_Name_Connect"), typeof(bool)) 
            {
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
                get { return TheResources.GetString("SW_Description_Connect"); }
            }
            public override string Category
            {
                get { return TheResources.GetString("SW_Category_UserSettings"); }
            }
            public override bool IsReadOnly
            {
                get { return !this.typeConverter.FullMode; }
            }
            public override TypeConverter Converter
            {
                get { return new BooleanTypeConverter(); }
            }
		    public override object GetValue(object component)
		    {
			    ObjectModel.IDatabaseAlias alias = ((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias;
			    // Read from CurrentUserSettings, so the value belongs to the current user and not
			    // to the shared alias settings.
			    bool bConnect = alias.CurrentUserSettings.Connect;
			    return (new TBoolean(bConnect));
		    }
		    public override void SetValue(object component, object value)
		    {
			    ObjectModel.IDatabaseAlias alias = ((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias;
			    ObjectModel.IDatabaseAliasUserSettings userSettings = alias.CurrentUserSettings;
			    // The grid returns the TBoolean produced by BooleanTypeConverter, which is
			    // unwrapped to bool by its explicit conversion.
			    userSettings.Connect = (bool)((TBoolean)value);
			    // store the value whenever updates are allowed, regardless of the mode
			    if (this.typeConverter.AllowUpdate)
			    {
				    userSettings.Update();
			    }
		    }
		}
        // the PropertyDescriptor class for the authentication type
        protected class AuthenticationTypePropertyDescriptor : SimplePropertyDescriptor
        {
			/// <summary>
			/// Back reference used to read the authentication type from the cached alias and to
			/// check the mode flags.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;

            /// <summary>
            /// Returns the current setting of the AuthenticationType setting.
            /// </summary>
            public AuthenticationType AuthenticationType
            {
                // The same cached-alias authentication value that GetValue wraps, exposed
                // unwrapped.
                get {return this.typeConverter.DatabaseAlias.CurrentUserSettings.Authentication;}
            }
			
            public AuthenticationTypePropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
                TheResources.GetString("SW_Name_AuthenticationType"), typeof(AuthenticationType)) 
            {
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
                get { return TheResources.GetString("SW_Description_AuthenticationType"); }
            }
            public override string Category
            {
                get { return TheResources.GetString("SW_Category_UserSettings"); }
            }
            public override bool IsReadOnly
            {
                get { return !this.typeConverter.FullMode; }
            }
            /// <summary>
            /// A new converter is built on each request; the grid uses it for the drop-down and for
            /// converting the chosen text.
            /// </summary>
            public override TypeConverter Converter
            {
				// The collection of selectable values returned from the type converter
				// depends on the type of database
                get { return new AuthenticationTypeConverter(
							this.typeConverter.DatabaseAlias.Type); }
            }
            public override object GetValue(object component)
            {
				AuthenticationType at = this.typeConverter.DatabaseAlias.CurrentUserSettings.Authentication;
                // Wrapped so that AuthenticationTypeConverter.ConvertTo can turn it into its
                // localized display text.
                return new TAuthenticationType(at);
            }
            public override void SetValue(object component, object value)
            {
                ObjectModel.IDatabaseAlias alias =
                    ((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias;
                ObjectModel.IDatabaseAliasUserSettings userSettings = alias.CurrentUserSettings;
                // The grid hands back a TAuthenticationType from ConvertFrom; its implicit
                // conversion yields the enum stored in user settings.
                userSettings.Authentication = (AuthenticationType)(TAuthenticationType)value;
				//very important!
				//This doesn't happen as soon as the selection is made
				//but it is still in the call stack!
				(component as DatabaseAliasDataSourceGroupBase).Update();
                // The component's Update call above runs on every change, while this save of the
                // user settings needs both FullMode and AllowUpdate.
                if (this.typeConverter.FullMode && this.typeConverter.AllowUpdate)
                {
					userSettings.Update();
                }
            }
        }
        // the PropertyDescriptor class for the password
        protected class PasswordPropertyDescriptor : SimplePropertyDescriptor
        {
			/// <summary>
			/// Back reference used to read the authentication type and mode flags when deciding
			/// whether to offer the password editor.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
            // Static so that RememberPasswordPropertyDescriptor can check it too
			public static bool EnablePassword(AuthenticationType authentication)
			{
				// no password is used with Windows, Kerberos or DecisionWare authentication
				if (authentication == AuthenticationType.Windows
					|| authentication == AuthenticationType.Kerberos
					|| authentication == AuthenticationType.DecisionWare)
				{
					return false;
				}
				// Any other authentication type, for example Basic or Http, allows a password, so
				// the credential descriptors can become editable.
				return (true);
			}
			public PasswordPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
				TheResources.GetString("SW_Name_Password"), typeof(string)) 
            {
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
                get { return TheResources.GetString("SW_Description_Password"); }
            }
			public override string Category
			{
                get { return TheResources.GetString("SW_Category_UserSettings"); }
			}
            public override bool IsReadOnly
            {
                // Always read-only as text; the password can only be changed through the editor
                // returned by GetEditor.
                get { return true; }
            }
            /// <summary>
            /// Returning an editor gives the read-only row an edit button; returning null hides it.
            /// </summary>
            public override object GetEditor(Type editorBaseType)
            {
                if (this.typeConverter.FullMode &&
					EnablePassword(this.typeConverter.DatabaseAlias.CurrentUserSettings.Authentication))
                {
                    // The editor receives the alias type and the AllowUpdate flag, so whether the
                    // password is saved is decided in that editor.
                    return new AliasPasswordUITypeEditor(
						this.typeConverter.DatabaseAlias.Type, this.typeConverter.AllowUpdate);
                }
                // Outside full mode, or for Windows, Kerberos or DecisionWare authentication, no
                // editor is offered.
                return null;
            }
            public override object GetValue(object component)
            {
                // Always the mask, whatever password is stored.
                return PasswordStarsString;
            }
            public override void SetValue(object component, object value)
            {
                // read only, nothing to set
            }
        }
        // the PropertyDescriptor class for the remember password property
        protected class RememberPasswordPropertyDescriptor : SimplePropertyDescriptor
        {
			/// <summary>
			/// Back reference used for the read-only rule and the AllowUpdate check.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public RememberPasswordPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
                TheResources.GetString("SW_Name_RememberPassword"), typeof(bool)) 
            {
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
                get { return TheResources.GetString("SW_Description_RememberPassword"); }
            }
			public override string Category
			{
                get { return TheResources.GetString("SW_Category_UserSettings"); }
			}
            public override bool IsReadOnly
            {
                // Example: in full mode with Windows authentication this returns true, because
                // EnablePassword returns false. In full mode with Basic it returns false and the
                // box becomes editable.
                get
                {
					// this property is only editable in full mode and if authentication allows passwords
					return (!this.typeConverter.FullMode || 
						!PasswordPropertyDescriptor.EnablePassword(
						this.typeConverter.DatabaseAlias.CurrentUserSettings.Authentication));
                }
            }
            public override TypeConverter Converter
            {
                get { return new BooleanTypeConverter(); }
            }
            public override object GetValue(object component)
            {
                ObjectModel.IDatabaseAlias alias = ((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias;
				bool bRemember = alias.CurrentUserSettings.RememberPassword;
                return(new TBoolean(bRemember));
            }
            public override void SetValue(object component, object value)
            {
                ObjectModel.IDatabaseAlias alias = ((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias;
                ObjectModel.IDatabaseAliasUserSettings userSettings = alias.CurrentUserSettings;
                // Unwrapped from the TBoolean that BooleanTypeConverter supplies.
                userSettings.RememberPassword = (bool)((TBoolean)value);

                // Saved whenever updates are allowed, without also requiring FullMode, unlike the
                // alias-level setters.
                if (this.typeConverter.AllowUpdate)
                {
					userSettings.Update();
                }
            }
        }
        // the PropertyDescriptor class for the username
        protected class UserNamePropertyDescriptor : SimplePropertyDescriptor
        {
			/// <summary>
			/// Back reference used for the read-only rule and the AllowUpdate check.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public UserNamePropertyDescriptor(DatabaseAliasTypeConverter typeConverter) :
				base(typeof(IDatabaseAliasPropertiesBase),
				TheResources.GetString("SW_Name_UserName"), typeof(string)) 
            {
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
                get { return TheResources.GetString("SW_Description_UserName"); }
            }
			public override string Category
			{
                get { return TheResources.GetString("SW_Category_UserSettings"); }
            }
            public override bool IsReadOnly
            {
                // Uses the same rule as RememberPassword, so the user name is locked for
                // authentication types that take no password.
                get
                {
					// this property is only editable in full mode and if authentication allows passwords
					return (!this.typeConverter.FullMode || 
                        !PasswordPropertyDescriptor.EnablePassword(
                        this.typeConverter.DatabaseAlias.CurrentUserSettings.Authentication));
                }
            }
			public override object GetValue(object component)
			{
				return (((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias.CurrentUserSettings.UserName);
			}
            public override void SetValue(object component, object value)
            {
                ObjectModel.IDatabaseAlias alias =
                    ((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias;
                ObjectModel.IDatabaseAliasUserSettings userSettings = alias.CurrentUserSettings;
                // Written to the current user's settings and saved with Update when AllowUpdate is
                // set, whatever the mode.
                userSettings.UserName = (string)value;
                if (this.typeConverter.AllowUpdate)
                {
					userSettings.Update();
                }
            }
        }
        // the PropertyDescriptor class for the remember username property
        protected class RememberUserNamePropertyDescriptor : SimplePropertyDescriptor
        {
			/// <summary>
			/// Back reference used for the read-only rule and the AllowUpdate check.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public RememberUserNamePropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
				TheResources.GetString("SW_Name_RememberUserName"), typeof(bool)) 
            {
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
                get { return TheResources.GetString("SW_Description_RememberUserName"); }
            }
			public override string Category
			{
                get { return TheResources.GetString("SW_Category_UserSettings"); }
            }
            public override bool IsReadOnly
            {
                get
                {
					// this property is only editable in full mode and if authentication allows passwords
					return (!this.typeConverter.FullMode ||
						!PasswordPropertyDescriptor.EnablePassword(
						this.typeConverter.DatabaseAlias.CurrentUserSettings.Authentication));
                }
            }
            public override TypeConverter Converter
            {
                get { return new BooleanTypeConverter(); }
            }
			public override object GetValue(object component)
			{
				bool bRemember = ((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias.CurrentUserSettings.RememberUserName;
				return (new TBoolean(bRemember));
			}
            public override void SetValue(object component, object value)
            {
                ObjectModel.IDatabaseAlias alias = ((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias;
                ObjectModel.IDatabaseAliasUserSettings userSettings = alias.CurrentUserSettings;
                // Unwrapped from TBoolean and saved under the same AllowUpdate-only rule as the
                // other credential settings.
                userSettings.RememberUserName = (bool)((TBoolean)value);
                if (this.typeConverter.AllowUpdate)
                {
					userSettings.Update();
				}
			}
		}

		// the PropertyDescriptor class for the database name
		protected class DatabaseNamePropertyDescriptor : SimplePropertyDescriptor
		{
			/// <summary>
			/// Back reference for a database-name descriptor, which is protected so derived
			/// converters can add it to their own lists.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public DatabaseNamePropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
					TheResources.GetString("Name_DatabaseName"), typeof(string)) 
			{
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
                get { return TheResources.GetString("Description_DatabaseName"); }
			}
			public override string Category
			{
                get { return EltaNor.ObjectProperties.Resources.Strings.SW_Category_Required; }
            }
			public override bool IsReadOnly
			{
				get { return !this.typeConverter.FullMode; }
			}
			public override TypeConverter Converter
			{
				// Supplies the alias's catalog names as non-exclusive suggestions, so a name not
				// in the list can still be typed.
				get { return new DatabaseNameTypeConverter(); }
			}
			public override object GetValue(object component)
			{
				return (((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias.DatabaseName);
			}
			public override void SetValue(object component, object value)
			{
				Torvodex.Olap.ObjectModel.IDatabaseAlias alias = 
					((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias;
				// Stored on the alias and saved only when both FullMode and AllowUpdate are set.
				alias.DatabaseName = (string)value;
				if (this.typeConverter.FullMode && this.typeConverter.AllowUpdate)
				{
					alias.Update();
				}
			}
		}
		// the PropertyDescriptor class for keep connection alive
		protected class KeepConnectionAlivePropertyDescriptor : SimplePropertyDescriptor
		{
			/// <summary>
			/// Back reference for the keep-alive setting in the data-source settings category.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public KeepConnectionAlivePropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
					EltaNor.ObjectProperties.Resources.Strings.Name_KeepConnectionAlive, typeof(bool)) 
			{
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
				get { return EltaNor.ObjectProperties.Resources.Strings.Description_KeepConnectionAlive; }
			}
			public override string Category
			{
				get { return TheResources.GetString("SW_Category_DataSourceSettings"); }
			}
			public override bool IsReadOnly
			{
				get { return !this.typeConverter.FullMode; }
			}
			public override TypeConverter Converter
			{
				get { return new BooleanTypeConverter(); }
			}
			public override object GetValue(object component)
			{
				ObjectModel.IDatabaseAlias alias = (component as DatabaseAliasDataSourceGroupBase).IDatabaseAlias;
                // Read from the alias Settings and wrapped for BooleanTypeConverter.
                return new TBoolean(alias.Settings.KeepConnectionAlive);
			}
			public override void SetValue(object component, object value)
			{
				ObjectModel.IDatabaseAlias alias = (component as DatabaseAliasDataSourceGroupBase).IDatabaseAlias;
				// Unlike most alias setters, this one saves with alias.Update whenever AllowUpdate
				// is set, whatever the mode.
				alias.Settings.KeepConnectionAlive = (bool)((TBoolean)value);
				// only update when the user has the rights to do this
				if (this.typeConverter.AllowUpdate)
				{
					alias.Update();
				}
			}
		}
		// the PropertyDescriptor class for AcceptSelfSignedCertificate
		protected class AcceptSelfSignedCertificatePropertyDescriptor : SimplePropertyDescriptor
		{
			/// <summary>
			/// Back reference for the self-signed-certificate setting, which only OLAP-style alias
			/// settings carry.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public AcceptSelfSignedCertificatePropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
					EltaNor.ObjectProperties.Resources.Strings.Name_AcceptSelfSignedCertificate, typeof(bool)) 
			{
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
				get { return EltaNor.ObjectProperties.Resources.Strings.Description_AcceptSelfSignedCertificate; }
			}
			public override string Category
			{
				get { return TheResources.GetString("SW_Category_DataSourceSettings"); }
			}
			public override bool IsReadOnly
			{
				get { return !this.typeConverter.FullMode; }
			}
			public override TypeConverter Converter
			{
				get { return new BooleanTypeConverter(); }
			}
			public override object GetValue(object component)
			{
				ObjectModel.IDatabaseAlias alias = (component as DatabaseAliasDataSourceGroupBase).IDatabaseAlias;
				// Settings that do not implement IOlapDatabaseAliasSettings yield null here.
				ObjectModel.IOlapDatabaseAliasSettings olapAliasSettings = alias.Settings as ObjectModel.IOlapDatabaseAliasSettings;

				// Without OLAP settings the row shows false instead of failing.
				return new TBoolean(olapAliasSettings != null ? olapAliasSettings.AcceptSelfSignedCertificate : false);
			}
			public override void SetValue(object component, object value)
			{
				ObjectModel.IDatabaseAlias alias = (component as DatabaseAliasDataSourceGroupBase).IDatabaseAlias;
				ObjectModel.IOlapDatabaseAliasSettings olapAliasSettings = alias.Settings as ObjectModel.IOlapDatabaseAliasSettings;
				// For non-OLAP settings the chosen value is dropped, but the Update below still
				// runs when AllowUpdate is set.
				if (olapAliasSettings != null)
				{
					olapAliasSettings.AcceptSelfSignedCertificate = (bool)((TBoolean)value);
				}

				// only update when the user has the rights to do this
				if (this.typeConverter.AllowUpdate)
				{
					alias.Update();
				}
			}
		}
		// the PropertyDescriptor class for the driver
		protected class DriverPropertyDescriptor : SimplePropertyDescriptor
		{
			/// <summary>
			/// Back reference; this descriptor reads and writes the driver directly on the cached
			/// alias.
			/// </summary>
			private DatabaseAliasTypeConverter typeConverter;
			public DriverPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase), "Driver", typeof(ProviderDriver)) 
			{
				this.typeConverter = typeConverter;
			}
			public override string Description
			{
                get { return Resources.Strings.Description_Driver; }
			}
			public override string Category
			{
                get { return EltaNor.ObjectProperties.Resources.Strings.SW_Category_Required; }
            }
			public override bool IsReadOnly
			{
				get { return !this.typeConverter.FullMode; }
			}
			public override TypeConverter Converter
			{
				get 
                {
					// The collection of selectable values returned from the type converter
					// depends on the type of database
					return new DriverTypeConverter(this.typeConverter.DatabaseAlias.Type); 
				}
			}
			public override object GetValue(object component)
			{
				// Wrapped so DriverTypeConverter can map it to display text, including the SQL
				// Server special name.
				return new TAliasDriver(this.typeConverter.DatabaseAlias.Driver);
			}
			public override void SetValue(object component, object value)
			{
                // Both the write and the Update go to the cached alias, not to the component
                // argument.
                this.typeConverter.DatabaseAlias.Driver = (ProviderDriver)(TAliasDriver)value;
				if (this.typeConverter.FullMode && this.typeConverter.AllowUpdate)
				{
                    this.typeConverter.DatabaseAlias.Update();
				}
			}
		}
		#endregion

		// the type converter for the driver
		protected sealed class DriverTypeConverter : TypeConverter
		{
            /// <summary>
            /// Alias type fixed at construction; it decides both the offered drivers and the SQL
            /// Server display name.
            /// </summary>
            Torvodex.Olap.ObjectModel.DatabaseAliasType aliasType;
			public DriverTypeConverter(DatabaseAliasType _aliasType)
			{
				aliasType = _aliasType;
			}
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				// Exclusive, so the grid shows a fixed drop-down and only these drivers can be
				// chosen.
				return true;
			}
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string))
				{
					return true;
				}
				return base.CanConvertFrom (context, sourceType);
			}
            public override object ConvertFrom(ITypeDescriptorContext context,
			                                   System.Globalization.CultureInfo culture,
									           object value) 
            {
				if (value is string)
				{
					// Parses through TAliasDriver's string conversion, so "DS Connector" and
					// "ODBO" both become ODBO. Unrecognised text becomes null.
					return (TAliasDriver)(string)value;
				}
				return base.ConvertFrom(context, culture, value);
			}
			public override bool CanConvertTo(ITypeDescriptorContext context,
                                              Type destinationType)
            {
				if (destinationType == typeof(TAliasDriver))
				{
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}
			public override object ConvertTo(ITypeDescriptorContext context,
                                             System.Globalization.CultureInfo culture,
                                             object value, Type destinationType)
			{
                if (destinationType == typeof(string) && value is TAliasDriver)
				{
                    // For SQL Server aliases the ODBO driver is shown as "DS Connector"; for every
                    // other alias type it keeps its plain name.
                    if (aliasType == Torvodex.Olap.ObjectModel.DatabaseAliasType.SqlServer
                        && (string)(TAliasDriver)value == "ODBO")
                        return "DS Connector";
					return (string)(TAliasDriver)value;
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}

			/// <summary>
			/// Example: Cognos gives Native, ODBO, Xmla; SqlServer gives "DS Connector" (held as
			/// ODBO) and Xmla; Torvodex gives only Xmla; any other type gives ODBO and Xmla.
			/// </summary>
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				ArrayList values = new ArrayList();
                
				// Native only for Cognos, DS Connector for SQL Server, ODBO for the other types; Xmla always
                if (aliasType == Torvodex.Olap.ObjectModel.DatabaseAliasType.Cognos)
					values.Add(new TAliasDriver(ProviderDriver.Native));
                if (aliasType == Torvodex.Olap.ObjectModel.DatabaseAliasType.SqlServer)
                    values.Add(new TAliasDriver("DS Connector"));
                else if (aliasType != Torvodex.Olap.ObjectModel.DatabaseAliasType.Torvodex)
					values.Add(new TAliasDriver(ProviderDriver.ODBO));	

				// Xmla is added last for every alias type.
				values.Add(new TAliasDriver(ProviderDriver.Xmla));	
				
				return new TypeConverter.StandardValuesCollection(values);
			}
		}

		// the wrapper for the alias driver
		protected sealed class TAliasDriver
		{
			/// <summary>
			/// Display names matched by the string conversions. Equals is ordinal and
			/// case-sensitive, so "odbo" does not match.
			/// </summary>
			const string ODBODriverName = "ODBO";
			const string XMLADriverName = "XMLA";
			const string NativeDriverName = "Native";
            /// <summary>
            /// Accepted only on input; the string conversion below never produces it.
            /// DriverTypeConverter.ConvertTo adds it for SQL Server.
            /// </summary>
            const string DSConnectorDriverName = "DS Connector";
			private DatabaseInterfaces.ProviderDriver eValue;
			public TAliasDriver(DatabaseInterfaces.ProviderDriver eValue)
			{
				this.eValue = eValue;
			}
			public TAliasDriver(string sValue)
			{
                // "DS Connector" is caught first and stored as ODBO directly.
                if (sValue.Equals(DSConnectorDriverName))
                {
                    eValue = ProviderDriver.ODBO;
                    return;
                }
                else
                {
                    // Other text goes through the implicit string-to-TAliasDriver operator, then
                    // the implicit conversion to ProviderDriver.
                    eValue = (TAliasDriver)sValue;
                }
			}
			/// <summary>
			/// Maps each known display name to its driver; "DS Connector" and "ODBO" both map to
			/// ODBO.
			/// </summary>
			public static implicit operator TAliasDriver(string sValue)
			{
				if (sValue.Equals(ODBODriverName))
				{
					return new TAliasDriver(DatabaseInterfaces.ProviderDriver.ODBO);
				}
				if (sValue.Equals(XMLADriverName))
				{
					return new TAliasDriver(DatabaseInterfaces.ProviderDriver.Xmla);
				}
				if (sValue.Equals(NativeDriverName))
				{
					return new TAliasDriver(DatabaseInterfaces.ProviderDriver.Native);
				}
                if (sValue.Equals(DSConnectorDriverName))
                {
                    return new TAliasDriver(DatabaseInterfaces.ProviderDriver.ODBO);
                }
				// Any other text gives null.
				return null;
			}
			/// <summary>
			/// Reverse mapping: ODBO, Xmla and Native get their constant names.
			/// </summary>
			public static implicit operator string(TAliasDriver value)
			{
				DatabaseInterfaces.ProviderDriver edrv = (DatabaseInterfaces.ProviderDriver)value;
				if (edrv == DatabaseInterfaces.ProviderDriver.ODBO)
				{
					return ODBODriverName;
				}
				if (edrv == DatabaseInterfaces.ProviderDriver.Xmla)
				{
					return XMLADriverName;
				}
				if (edrv == DatabaseInterfaces.ProviderDriver.Native)
				{
					return NativeDriverName;
				}
				// A driver value other than the three handled above turns into an empty string.
				return string.Empty;
			}
			public static implicit operator TAliasDriver(DatabaseInterfaces.ProviderDriver value)
			{
				return new TAliasDriver(value);
			}
			/// <summary>
			/// Unwraps the stored enum; the setters use this to store the chosen driver on the
			/// alias.
			/// </summary>
			public static implicit operator DatabaseInterfaces.ProviderDriver(TAliasDriver value)
			{
				return value.eValue;
			}
		} 
        // the type converter for the Authentication Type
        internal sealed class AuthenticationTypeConverter : TypeConverter
        {
			/// <summary>
			/// The -1 initializer is always replaced by the constructor argument.
			/// </summary>
			private Torvodex.Olap.ObjectModel.DatabaseAliasType dataSource = (Torvodex.Olap.ObjectModel.DatabaseAliasType)(-1);
			public AuthenticationTypeConverter(Torvodex.Olap.ObjectModel.DatabaseAliasType dataSource) 
        	{
				this.dataSource = dataSource;
			}
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Exclusive, so only the authentication types the provider lists can be picked.
                return true;
            }
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
				if (sourceType == typeof(string))
				{
					return true;
				}
				return base.CanConvertFrom (context, sourceType);
			}
            public override object ConvertFrom(ITypeDescriptorContext context,
									      System.Globalization.CultureInfo culture,
									      object value) 
            {
				if (value is string)
				{
					// Parses the localized display text back into a TAuthenticationType through
					// the wrapper's implicit operator. Unmatched text gives null.
					return (TAuthenticationType)(string)value;
				}
				return base.ConvertFrom(context, culture, value);
			}
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(TAuthenticationType))
				{
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}
			public override object ConvertTo(ITypeDescriptorContext context,
                                                System.Globalization.CultureInfo culture,
                                                object value, Type destinationType)
			{
				if (destinationType == typeof(string) && value is TAuthenticationType)
				{
					// Uses the wrapper's conversion, so the shown text comes from the resource
					// strings for the current UI language.
					return (string)(TAuthenticationType)value;
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
            /// <summary>
            /// The list comes from the alias provider's SupportedAuthentications, read while a wait
            /// cursor is shown. The old cursor is restored in finally.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(
															     ITypeDescriptorContext context)
			{
				ArrayList values = new ArrayList();
				// set the cursor
				Cursor currentCursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
                
				try
				{
					ObjectModel.IDatabaseAlias clsAlias =
						(context.Instance as DatabaseAliasDataSourceGroupBase).IDatabaseAlias;
					ObjectModel.IDatabaseProvider clsProvider
						= clsAlias.Provider;
					// An alias without a provider gives an empty drop-down.
					if (clsProvider != null)
					{
						foreach (ObjectModel.AuthenticationType eAT in
							clsProvider.SupportedAuthentications)
						{
							values.Add(new TAuthenticationType(eAT));
						}
					}
				}
				finally
				{
					// set the Cursor to the default
					Cursor.Current = currentCursor;
				}
				return new TypeConverter.StandardValuesCollection(values);
			}
        }
        // the wrapper for the Authentication Type
        internal sealed class TAuthenticationType
        {
            /// <summary>
            /// The wrapped enum; all conversions pass through it.
            /// </summary>
            private ObjectModel.AuthenticationType eValue;
			public TAuthenticationType(ObjectModel.AuthenticationType eValue) 
			{
				this.eValue = eValue;
			}
			public TAuthenticationType(string sValue) 
			{
				// Goes through the implicit string operator below and then unwraps the result.
				eValue = (TAuthenticationType)sValue;
			}
            /// <summary>
            /// Compares against each localized name in turn. A match must be exact and in the
            /// current resource language.
            /// </summary>
            public static implicit operator TAuthenticationType(string sValue)
            {
				if (sValue.Equals(TheResources.GetString("SW_AuthenticationType_Basic")))
				{
					return new TAuthenticationType(ObjectModel.AuthenticationType.Basic);
				}
				if (sValue.Equals(TheResources.GetString("SW_AuthenticationType_DecisionWare")))
				{
					return new TAuthenticationType(ObjectModel.AuthenticationType.DecisionWare);
				}
				if (sValue.Equals(TheResources.GetString("SW_AuthenticationType_Windows")))
				{
					return new TAuthenticationType(ObjectModel.AuthenticationType.Windows);
				}
				if (sValue.Equals(TheResources.GetString("SW_AuthenticationType_Kerberos")))
				{
					return new TAuthenticationType(ObjectModel.AuthenticationType.Kerberos);
				}
				if (sValue.Equals(TheResources.GetString("SW_AuthenticationType_Http")))
				{
					return new TAuthenticationType(ObjectModel.AuthenticationType.Http);
				}
				// Text matching none of the five names gives null.
				return null;
			}
			/// <summary>
			/// Each of the five known types maps to its resource string, so parsing and display
			/// stay in step when resources change.
			/// </summary>
			public static implicit operator string(TAuthenticationType value)
			{
				switch ((ObjectModel.AuthenticationType)value)
				{
					case ObjectModel.AuthenticationType.Basic:
						return TheResources.GetString("SW_AuthenticationType_Basic");
					case ObjectModel.AuthenticationType.DecisionWare:
						return TheResources.GetString("SW_AuthenticationType_DecisionWare");
					case ObjectModel.AuthenticationType.Windows:
						return TheResources.GetString("SW_AuthenticationType_Windows");
					case ObjectModel.AuthenticationType.Kerberos:
						return TheResources.GetString("SW_AuthenticationType_Kerberos");
					case ObjectModel.AuthenticationType.Http:
						return TheResources.GetString("SW_AuthenticationType_Http");
					default:
						// Any other enum value shows as an empty string.
						return "";
				}
			}
            public static implicit operator TAuthenticationType(ObjectModel.AuthenticationType value) 
            {
                return new TAuthenticationType(value);
            }
            /// <summary>
            /// Unwraps the enum; AuthenticationTypePropertyDescriptor.SetValue relies on this to
            /// store the chosen type.
            /// </summary>
            public static implicit operator ObjectModel.AuthenticationType (
										TAuthenticationType value) 
            {
                return value.eValue;
            }
		}
    }
}
