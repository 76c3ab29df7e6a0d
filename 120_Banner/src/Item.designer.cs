#pragma warning disable 1591

using Dorveren.WebParts.Banner;

[Microsoft.SharePoint.Linq.DerivedEntityClassAttribute(Type = typeof(BannerList))]
[Microsoft.SharePoint.Linq.ContentTypeAttribute(Name="Item", Id="0x01")]
internal class Item : Microsoft.SharePoint.Linq.ITrackEntityState, Microsoft.SharePoint.Linq.ITrackOriginalValues, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.INotifyPropertyChanging {
	
	private global::System.Nullable<int> _id;
	
	private global::System.Nullable<int> _version;
	
	private string _path;
	
	private Microsoft.SharePoint.Linq.EntityState _entityState;
	
	private System.Collections.Generic.IDictionary<string, object> _originalValues;
	
	private string _title;
	
	Microsoft.SharePoint.Linq.EntityState Microsoft.SharePoint.Linq.ITrackEntityState.EntityState {
		get {
			return this._entityState;
		}
		set {
			if ((value != this._entityState)) {
				this._entityState = value;
			}
		}
	}
	
	System.Collections.Generic.IDictionary<string, object> Microsoft.SharePoint.Linq.ITrackOriginalValues.OriginalValues {
		get {
			if ((this._originalValues == null)) {
				this._originalValues = new System.Collections.Generic.Dictionary<string, object>();
			}
			return this._originalValues;
		}
	}
	
	#region Extensibility Method Declarations
	/// <summary>
	/// There are no comments for Id in the schema.
	/// </summary>
	[Microsoft.SharePoint.Linq.ColumnAttribute(Name="ID", Storage="_id", ReadOnly=true, FieldType="Counter")]
	public global::System.Nullable<int> Id
	{
		get
		{
			return this._id;
		}
		set
		{
			global::System.Nullable<int> id = this._id;
			if ((id.GetValueOrDefault() != value.GetValueOrDefault() || (id.HasValue != value.HasValue)))
			{
				this.OnPropertyChanging("Id", this._id);
				this._id = value;
				this.OnPropertyChanged("Id");
			}
		}
	}
	
	/// <summary>
	/// There are no comments for Version in the schema.
	/// </summary>
	[Microsoft.SharePoint.Linq.ColumnAttribute(Name="owshiddenversion", Storage="_version", ReadOnly=true, FieldType="Integer")]
	public global::System.Nullable<int> Version
	{
		get
		{
			return this._version;
		}
		set
		{
			global::System.Nullable<int> version = this._version;
			if ((version.GetValueOrDefault() != value.GetValueOrDefault() || (version.HasValue != value.HasValue)))
			{
				this.OnPropertyChanging("Version", this._version);
				this._version = value;
				this.OnPropertyChanged("Version");
			}
		}
	}
	
	/// <summary>
	/// There are no comments for Path in the schema.
	/// </summary>
	[Microsoft.SharePoint.Linq.ColumnAttribute(Name="FileDirRef", Storage="_path", ReadOnly=true, FieldType="Lookup", IsLookupValue=true)]
	public string Path
	{
		get
		{
			return this._path;
		}
		set
		{
			if ((value != this._path))
			{
				this.OnPropertyChanging("Path", this._path);
				this._path = value;
				this.OnPropertyChanged("Path");
			}
		}
	}

    /// <summary>
    /// There are no comments for Title in the schema.
    /// </summary>
    [global::Microsoft.SharePoint.Linq.ColumnAttribute(Name = "Title", Storage = "_title", Required = true, FieldType = "Text")]
    public virtual string Title
    {
        get
        {
            return this._title;
        }
        set
        {
            if ((value != this._title))
            {
                this.OnPropertyChanging("Title", this._title);
                this._title = value;
                this.OnPropertyChanged("Title");
            }
        }
    }
	#endregion
	
	#region INotifyPropertyChanged, INotifyPropertyChanging Members
	
	private System.ComponentModel.PropertyChangedEventHandler _propertyChangedEvent;
	
	private System.ComponentModel.PropertyChangingEventHandler _propertyChangingEvent;
	
	public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
		add {
			System.ComponentModel.PropertyChangedEventHandler h1 = _propertyChangedEvent;
			System.ComponentModel.PropertyChangedEventHandler h2;
			do {
				h2 = h1;
				System.ComponentModel.PropertyChangedEventHandler h3 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(h2, value);
				h1 = System.Threading.Interlocked.CompareExchange(ref _propertyChangedEvent, h3, h2);
			}
			while ((h1 != h2));
		}
		remove {
			System.ComponentModel.PropertyChangedEventHandler h1 = _propertyChangedEvent;
			System.ComponentModel.PropertyChangedEventHandler h2;
			do {
				h2 = h1;
				System.ComponentModel.PropertyChangedEventHandler h3 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(h2, value);
				h1 = System.Threading.Interlocked.CompareExchange(ref _propertyChangedEvent, h3, h2);
			}
			while ((h1 != h2));
		}
	}
			
	public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging {
		add {
			System.ComponentModel.PropertyChangingEventHandler h1 = _propertyChangingEvent;
			System.ComponentModel.PropertyChangingEventHandler h2;
			do {
				h2 = h1;
				System.ComponentModel.PropertyChangingEventHandler h3 = (System.ComponentModel.PropertyChangingEventHandler)System.Delegate.Combine(h2, value);
				h1 = System.Threading.Interlocked.CompareExchange(ref _propertyChangingEvent, h3, h2);
			}
			while ((h1 != h2));
		}
		remove {
			System.ComponentModel.PropertyChangingEventHandler h1 = _propertyChangingEvent;
			System.ComponentModel.PropertyChangingEventHandler h2;
			do {
				h2 = h1;
				System.ComponentModel.PropertyChangingEventHandler h3 = (System.ComponentModel.PropertyChangingEventHandler)System.Delegate.Remove(h2, value);
				h1 = System.Threading.Interlocked.CompareExchange(ref _propertyChangingEvent, h3, h2);
			}
			while ((h1 != h2));
		}
	}
	
	protected virtual void OnPropertyChanged(string propertyName) {
		if ((this._propertyChangedEvent != null)) {
			this._propertyChangedEvent(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}
	}

	protected virtual void OnPropertyChanging(string propertyName, object value) {
		if ((this._originalValues == null)) {
			this._originalValues = new System.Collections.Generic.Dictionary<string, object>();
		}
		if (!this._originalValues.ContainsKey(propertyName)) {
			this._originalValues.Add(propertyName, value);
		}
		if ((this._propertyChangingEvent != null)) {
			this._propertyChangingEvent(this, new System.ComponentModel.PropertyChangingEventArgs(propertyName));
		}
	}
	#endregion
}
#pragma warning restore 1591
