using System;
using System.ComponentModel;
using AlnoLix.ObjectModel;
using EltaNor.ObjectModel.bridaLor;

namespace EltaNor.ObjectProperties
{
    /// <summary>
	/// Property page object for onVision report objects.
	/// Raises Refresh when the report is refreshed or updated.
	/// </summary>
    [TypeConverter(typeof(OnVisionReportBaseTypeConverter))]
    class OnVisionReportBaseProperties : IObjectProperties
    {
        /// <summary>
        /// True while this page is subscribed to the report's events; Detach clears it so the
        /// handlers are removed only once.
        /// </summary>
        private bool _attached;
        public IReportBase Report;

        public OnVisionReportBaseProperties(IReportBase report)
        {
            // Set before subscribing so Attached reports true as soon as the handlers are wired.
            _attached = true;

            Report = report;
            Report.Refreshed += new EventHandler<EventArgs>(OnReportRefreshed);
            // Updated uses the same handler as Refreshed, so both a reload and a local save make
            // the grid redraw.
            Report.Updated += new EventHandler<EventArgs>(OnReportRefreshed);
        }

        private void OnReportRefreshed(object sender, EventArgs e)
        {
            // Passes the report's event args through unchanged to Refresh listeners.
            OnRefresh(e);
        }

        #region IObjectProperties members

        public string ObjectName
        {
            get
            {
                // Used as the page title, so it follows the report's current localized name.
                return Report.LocalizedName;
            }
        }

        public event EventHandler Refresh;  

        public bool Attached
        {
            get
            {
                return _attached;
            }
        }

        /// <summary>
        /// Call this when the page is dropped; otherwise the report keeps a reference to this page
        /// through its events.
        /// </summary>
        public void Detach()
        {
            if (_attached)
            {
                // A new delegate over the same target and method compares equal, so this removes
                // the handler added in the constructor.
                Report.Refreshed -= new EventHandler<EventArgs>(OnReportRefreshed);
                Report.Updated -= new EventHandler<EventArgs>(OnReportRefreshed);
                _attached = false;
            }
        }

        #endregion

        #region Refresh

        public void OnRefresh(EventArgs e)
        {
            // Nobody may be listening, so the null check keeps raising the event from throwing.
            if (Refresh != null)
            {
                Refresh(this, e);
            }
        }

        #endregion
    }

    /// <summary>
    /// TypeConverter that displays the report's properties
    /// </summary>
    class OnVisionReportBaseTypeConverter : TypeConverter
    {
        /// <summary>
        /// Set on each GetProperties call and read by derived converters and by CachedPermission.
        /// </summary>
        protected IReportBase _report;
        /// <summary>
        /// Held as object so that null can mean "not read yet"; the enum itself has no such value.
        /// </summary>
        private object _cachedPermission;
        /// <summary>
        /// The report that _cachedPermission was read from.
        /// </summary>
        private IReportBase _cachedPermissionReport;

        /// <summary>
        /// Turns the escaped text from the grid editor into stored text: a backslash followed by n
        /// becomes CRLF, two backslashes become one, and any other escaped character keeps its
        /// backslash. Example: the characters a, backslash, n, b become "a\r\nb".
        /// </summary>
        static public string ConvertToMultiLine(string text)
        {
            // Null and empty strings are returned as they are.
            if (!string.IsNullOrEmpty(text))
            {
				// bug 29667: Encoding of line breaks messed up between platforms
				//			  Incorrect support for escaping in the multi-line string design
				//			  editor.

                System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length + text.Length / 4);

                bool escaped = false;
				for (int i = 0; i < text.Length; i++)
				{
					char c = text[i];
					// The character after a backslash is decided here, and the escape state always
					// ends after it.
					if (escaped)
					{
						if (c == 'n')
						{
							sb.Append("\r\n");
						}
						else if (c == '\\')
						{
							sb.Append('\\');
						}
						else
						{
							sb.Append('\\');
							sb.Append(c);
						}
						escaped = false;
					}
					else if (c == '\\' && ((i + 1) < text.Length))
					{
						escaped = true;
					}
					else
					{
						sb.Append(c);
					}
				}
                text = sb.ToString();
            }
            return text;
        }

        /// <summary>
        /// Turns stored text into the escaped single-line form the grid editor shows. Example:
        /// "a\r\nb" becomes the characters a, backslash, n, b.
        /// </summary>
        static public string ConvertFromMultiLine(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // CRLF is first reduced to LF so each line break gives one escape, not a stray CR
                // plus an escape.
                text = text.Replace("\r\n", "\n");	// in case the text was entered on multiple platforms
                System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length + text.Length / 4);

                bool escaped = false;
				for (int i = 0; i < text.Length; i++)
                {
					char c = text[i];
					// The character after a stored backslash is handled here, and the escape state
					// always ends after it.
					if (escaped)
					{
						if (c == '\\')
						{
							sb.Append("\\\\\\\\");
						}
						else if (c == 'n')
						{
							sb.Append("\\\\n");
						}
						else if (c == '\n')
						{
							sb.Append("\\\\\\n");
						}
						else
						{
							sb.Append('\\');
							sb.Append(c);
						}
						escaped = false;
					}
					else if (c == '\n')
					{
						sb.Append("\\n");
					}
					else if (c == '\\' && ((i + 1) < text.Length))
					{
						escaped = true;
					}
					else
					{
						sb.Append(c);
					}
				}
                text = sb.ToString();
            }
            return text;
        }

        internal ObjectPermissionAccess CachedPermission
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Permission is read from the report once per report; it is read again when
                // _report changes.
                if (_cachedPermission == null || !object.ReferenceEquals(_cachedPermissionReport, _report))
                {
                    _cachedPermission = _report.Permission;
                    _cachedPermissionReport = _report;
                }
                return (ObjectPermissionAccess)_cachedPermission;
            }
        }

        /// <summary>
        /// Method that's a hint to the property browser about what needs to be displayed.
        /// In this case, the property collection, if any, of the report object instance.
        /// <para>
        /// We need to return true in order for GetProperties to be called
        /// </para>
        /// <param name="context">Property browser context</param>
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }		

		/// <summary>
		/// Returns the name, description and checked-out-by properties of the report.
		/// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // kept in a field so that derived converters can use it
            _report = (((OnVisionReportBaseProperties)context.Instance).Report);
            // The grid shows the properties in the order of this array unless it sorts them.
            PropertyDescriptor[] Name = new PropertyDescriptor[] {
				new NamePropertyDescriptor(this, _report),
				new DescriptionPropertyDescriptor(this, _report),
				new CheckedOutPropertyDescriptor(this, _report)
			};
            return new PropertyDescriptorCollection(Name);
        }

        #region PropertyDescriptor classes

        /// <summary>
        /// Property description class
        /// </summary>
        private class NamePropertyDescriptor : SimplePropertyDescriptor
        {
            OnVisionReportBaseTypeConverter _parent;
            IReportBase _type;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="_parent">OnVisionReportBaseTypeConverter</param>
            /// <param name="_type">IReportBase</param>
            public NamePropertyDescriptor(
                OnVisionReportBaseTypeConverter _parent,
                IReportBase _type) :
                base(typeof(OnVisionReportBaseProperties),
                TheResources.GetString("Name_Name"),
                typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Get the description
            /// </summary>
            public override string Description
            {
                get { return TheResources.GetString("Description_Name"); }
            }

            /// <summary>
            /// Get the Category
            /// </summary>
            public override string Category
            {
                get { return TheResources.GetString("Category_General"); }
            }

            /// <summary>
            /// Determines whether property is editable
            /// </summary>
            public override bool IsReadOnly
            {
                get 
                {
                    // Editable only with Write permission and while this user has the object
                    // checked out; either one missing makes it read-only.
                    return !(((_parent.CachedPermission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify) && (_type.CheckStatus == CheckStatus.CheckedOutByMe));
                }
            }

            /// <summary>
            /// Get the value
            /// </summary>
            public override object GetValue(object component)
            {
                return _type.LocalizedName;
            }

            /// <summary>
            /// Set the value
            /// </summary>
            public override void SetValue(object component, object value)
            {
                // Update is called right away, so each edit in the grid is saved on its own.
                _type.LocalizedName = (string)value;
                _type.Update();
            }
        }

        /// <summary>
        /// Property description class
        /// </summary>
        private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
        {
            OnVisionReportBaseTypeConverter _parent;
            IReportBase _type;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="_parent">OnVisionReportBaseTypeConverter</param>
            /// <param name="_type">IReportBase</param>
            public DescriptionPropertyDescriptor(
                OnVisionReportBaseTypeConverter _parent,
                IReportBase _type) :
                base(typeof(OnVisionReportBaseProperties),
                TheResources.GetString("Name_Description"),
                typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Get the description
            /// </summary>
            public override string Description
            {
                get { return TheResources.GetString("Description_Description"); }
            }

            /// <summary>
            /// Get the Category
            /// </summary>
            public override string Category
            {
                get { return TheResources.GetString("Category_General"); }
            }

            /// <summary>
            /// Determines whether property is editable
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    // Uses the same rule as the name: Write permission and a check-out are both
                    // required.
                    return !(((_parent.CachedPermission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify) && (_type.CheckStatus == CheckStatus.CheckedOutByMe));
                }
            }

            /// <summary>
            /// Get the value
            /// </summary>
            public override object GetValue(object component)
            {
                // Stored line breaks are shown as escapes so the text fits on one grid row.
                return ConvertFromMultiLine(_type.Description);
            }

            /// <summary>
            /// Set the value
            /// </summary>
            public override void SetValue(object component, object value)
            {
                // Escapes typed in the grid are turned back into real line breaks before the value
                // is saved.
                _type.Description = ConvertToMultiLine((string)value);
                _type.Update();
            }
        }

        /// <summary>
        /// Property description class
        /// </summary>
        private class CheckedOutPropertyDescriptor : SimplePropertyDescriptor
        {
            OnVisionReportBaseTypeConverter _parent;
            IReportBase _type;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="_parent">OnVisionReportBaseTypeConverter</param>
            /// <param name="_type">IReportBase</param>
            public CheckedOutPropertyDescriptor(
                OnVisionReportBaseTypeConverter _parent,
                IReportBase _type) :
                base(typeof(OnVisionReportBaseProperties),
                EltaNor.ObjectProperties.Resources.Strings.CheckOutBy_Name,
                typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Get the description
            /// </summary>
            public override string Description
            {
                get { return EltaNor.ObjectProperties.Resources.Strings.CheckOutBy_Description; }
            }

            /// <summary>
            /// Get the Category
            /// </summary>
            public override string Category
            {
                get { return TheResources.GetString("Category_General"); }
            }

            /// <summary>
            /// Determines whether property is editable
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    // Check-out is owned by the repository, so it is shown and cannot be edited
                    // here.
                    return true;
                }
            }

            /// <summary>
            /// Get the value
            /// </summary>
            public override object GetValue(object component)
            {
                return _type.CheckedOutBy;
            }

            /// <summary>
            /// Set the value
            /// </summary>
            public override void SetValue(object component, object value)
            {
            }
        }

        #endregion
    }
}
