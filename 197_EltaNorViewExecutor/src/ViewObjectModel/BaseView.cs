/*
 * Base class for the view objects. It holds a version, locale, description, a list of typed
 * name/value presentation parameters and a ViewChanged event. Serialize picks an XmlSerializer for
 * the concrete runtime type (View, BISView or DataLinkView). Clone makes a deep copy by
 * serializing and passing the XML to that type's static Deserialize. The presentation parameter
 * getters and setters work on one list and use each parameter's Type tag (STRING, INT or BOOL) to
 * decide how its text Value is read and compared. ViewFireEvents raises ViewChanged through the
 * internal OnViewChanged.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using EltaNor.ViewExecutor.ViewObjectModel;

namespace EltaNor.ViewExecutor.ViewObjectModel
{
	//---------------------------------------------------------------
	/// <summary>
	/// Represents base view. All the views
	/// must be inherited from this class
	/// </summary>
	public class BaseView : IView
	{
		//---------------------------------------------------------------
		/// <summary>
		/// Initializes a new instance of BaseView class
		/// </summary>
		protected BaseView()
		{
			// Created here so the parameter getters and setters can iterate the list on a newly
			// built view. Derived constructors chain here, so XmlSerializer's construction of a
			// view runs this too.
			PresentationParameters = new PresentationParameterArray();
		}
		//---------------------------------------------------------------
		[XmlAttribute("Version")]
		/// <summary>
		/// Gets or sets the version of this view objects.
		/// </summary>
		public string Version
		{
			get
			{
				return _version;
			}
			set
			{
				_version = value;
			}
		}
		//---------------------------------------------------------------
		[XmlAttribute("LocaleIdentifier")]
		/// <summary>
		/// Gets or sets locale identifier 
		/// </summary>
		public string LocaleIdentifier
		{
			get
			{
				return _localeIdentifier;
			}
			set
			{
				_localeIdentifier = value;
			}
		}
		//---------------------------------------------------------------
		[XmlElement("Description")]
		/// <summary>
		/// Gets or sets the view description
		/// </summary>
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}
		//---------------------------------------------------------------
		[XmlArrayItem("PresentationParameter", typeof(PresentationParameter))]
		[XmlArray("PresentationParameters")]
		/// <summary>
		/// Gets or sets the presentation parameters
		/// </summary>
		/// <remarks>
		/// Presentation parameters stored as a key/value pairs
		/// </remarks>
		public PresentationParameterArray PresentationParameters
		{
			get
			{
				return _presentationParameters;
			}
			set
			{
				_presentationParameters = value;
			}
		}
		//---------------------------------------------------------------
		public class ViewChangedEventArgs: EventArgs
		{
			/// <summary>
			/// The object stored here is the sender handed to ViewFireEvents.FireEvent, not the
			/// view itself; the view arrives as the event's sender argument.
			/// </summary>
			public ViewChangedEventArgs(object @object, ActionType actionType)
			{
				this.@object = @object;
				this.actionType = actionType;
			}

			public object Object
			{
				get
				{
					return @object;
				}
			}

			public ActionType ActionType
			{
				get
				{
					return actionType;
				}
			}
			private object @object;
			/// <summary>
			/// The Modified default is always overwritten, because the constructor is the only
			/// place this private field is assigned.
			/// </summary>
			private ActionType actionType = ActionType.Modified;

		}
		//---------------------------------------------------------------
		public delegate void ViewChangedEventHandler(object sender, ViewChangedEventArgs e);
		//---------------------------------------------------------------
		public event ViewChangedEventHandler ViewChanged;
		//---------------------------------------------------------------
		internal virtual void OnViewChanged(ViewChangedEventArgs e)
		{
			// Raises ViewChanged with this view as sender, and does nothing when no handler is
			// attached.
			if(ViewChanged != null)
				ViewChanged(this, e);
		}
		//---------------------------------------------------------------
		// Serialize
		//---------------------------------------------------------------
		/// <summary>
		/// Creates an xml string representation of this View object.
		/// </summary>
		/// <returns>The xml representation of this View object</returns>
		public string Serialize()
		{
			// An XmlSerializer built for the exact runtime type writes the derived class's root
			// element and members. An instance of none of the three types writes nothing, so an
			// empty string is returned.
			TextWriter writer = new StringWriter();

			//serialize
			try
			{
				
				if(this is View)
				{
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(View));
					xmlSerializer.Serialize(writer, this);
				}
				else if (this is EltaNor.ViewExecutor.ViewObjectModel.BISView)
				{
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(BISView));
					xmlSerializer.Serialize(writer, this);
				}
				else if(this is EltaNor.ViewExecutor.ViewObjectModel.DataLinkView)
				{
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataLinkView));
					xmlSerializer.Serialize(writer, this);
				}
			}
			catch (Exception )
			{
				// A serialization failure gives null rather than an exception, and Clone passes
				// that result straight on to Deserialize.
				return null;
			}

			//return serialized view
			return writer.ToString();
		}
		//---------------------------------------------------------------
		// Clone
		//---------------------------------------------------------------
		/// <summary>
		/// Gets a deep copy of the current instance.
		/// </summary>
		/// <returns>A deep copy of the current.</returns>
		public object Clone()
		{
			// The deep copy is a round trip through Serialize and the matching static Deserialize,
			// so only what XmlSerializer writes survives. Event subscribers are not copied, and
			// View.IsAleaAccessCube, marked XmlIgnore, comes back false.
			if (this is View)
			{
				return View.Deserialize(this.Serialize());
			}
			else if (this is BISView)
			{
				return BISView.Deserialize(this.Serialize());
			}
            else if (this is DataLinkView)
            {
                return DataLinkView.Deserialize(this.Serialize());
            }
            
			// Any type other than the three handled above gets null.
			return null;
		}

		//===================================
		// Presentation parameter methods
		//
		//	CUSTOM 'SetPresentationParameter' & 'GetPresentationParameter'
		//
		//		We will permit the retrieval of association
		//		of name / value pair for presentation parameters.
		//===================================
		public bool GetPresentationParameter(string sName, out bool bValue)
		{
			// Finds the first parameter whose Name equals sName (case-sensitive) and whose Type is
			// BOOL. The result is true only when the text is "true" in any letter case: "TRUE"
			// gives true, while "yes" gives false and the method still returns true. Returns
			// false, with bValue false, when nothing matches.
			bool bRetOK = false;
			bValue = false;
			foreach(PresentationParameter pp in PresentationParameters)
				if(String.Compare(pp.Name, sName) == 0 && String.Compare(pp.Type, "BOOL")==0)
				{
					if(String.Compare(pp.Value, "true", true) == 0)
						bValue = true;
					else
						bValue = false;
					bRetOK = true;
					break;
				}
			return bRetOK;
		}

		public bool GetPresentationParameter(string sName, out int nValue)
		
		{
			// Same lookup for Type INT. nValue is -1 when nothing matches, so test the return
			// value rather than nValue. int.Parse throws on text that is not an integer, e.g.
			// "abc" raises FormatException out of this method.
			bool bRetOK = false;
			nValue = -1;
			foreach(PresentationParameter pp in PresentationParameters)
				if(String.Compare(pp.Name, sName) == 0 && String.Compare(pp.Type, "INT")==0)
				{
					nValue = int.Parse(pp.Value);
					bRetOK = true;
					break;
				}
			return bRetOK;
		}

		public bool GetPresentationParameter(string sName, out string sValue)
		{
			// Same lookup for Type STRING; sValue stays null when nothing matches.
			bool bRetOK = false;
			sValue = null;
			foreach(PresentationParameter pp in PresentationParameters)
				if(String.Compare(pp.Name, sName) == 0 && String.Compare(pp.Type, "STRING")==0)
				{
					sValue = pp.Value;
					bRetOK = true;
					break;
				}
			return bRetOK;
		}

		public bool GetPresentationParameter(string sName, out object value)
		{
			// Matches on Name only and ignores Type, returning the stored text as a string object,
			// not a converted bool or int.
			bool bRetOK = false;
			value = null;
			foreach(PresentationParameter pp in PresentationParameters)
				if(String.Compare(pp.Name, sName) == 0)
				{
					value = pp.Value;
					bRetOK=true;
					break;
				}
			return bRetOK;
		}

		public int SetPresentationParameter(string sName, bool bValue)
		{
			// The typed setters box their value and defer to the object overload, so they share
			// its return codes.
			return SetPresentationParameter(sName, (object)bValue);
		}

		public int SetPresentationParameter(string sName, int nValue)
		{
			return SetPresentationParameter(sName, (object)nValue);
		}

		public int SetPresentationParameter(string sName, string sValue)
		{
			return SetPresentationParameter(sName, (object)sValue);
		}

		public int SetPresentationParameter(string sName, object value)
		{
			// Return codes: 2 added a new parameter, 1 changed an existing one, 0 the existing
			// value was already equal, -1 the value does not fit the stored Type or the stored
			// Type is unknown, -3 a new parameter of an unsupported type (nothing added), -4 the
			// stored BOOL text could not be parsed.
			foreach (PresentationParameter pp in _presentationParameters)
			{
				// Only the first parameter with this name is considered, and its stored Type, not
				// the runtime type of value, decides how value is checked.
				if(String.Compare(pp.Name, sName)==0)
				{
					if(String.Compare(pp.Type, "STRING")==0)
					{
						string newValue = value as string;
						// A non-string value such as 5 against a STRING parameter is rejected with
						// -1 instead of being converted.
						if(newValue==null)
							return -1; 

						if(String.Compare(pp.Value, newValue)==0)
							return 0; 

						pp.Value = newValue;
						return 1; 
					}
					else if(String.Compare(pp.Type, "INT")==0)
					{
						int newValue = -1;
						try
						{
							// Unboxing needs an exact int, so a boxed long or the string "5"
							// throws here and returns -1.
							newValue = (int)value;
						}
						catch(Exception)
						{
							return -1;
						}

						// Example: stored "5" with value 5 returns 0; value 7 stores "7" and
						// returns 1. Stored text that is not an integer makes int.Parse throw out
						// of this method.
						int currentValue = int.Parse(pp.Value); 
						if(newValue == currentValue)
							return 0; 

						pp.Value = newValue.ToString();
						return 1; 
					}
					else if(String.Compare(pp.Type, "BOOL")==0)
					{
						bool newValue = false;
						try
						{
							newValue = (bool)value;
						}
						catch(Exception)
						{
							return -1;
						}

						try
						{
							// The stored text is lower-cased before conversion, and text that is
							// neither true nor false ends in the catch with -4.
							bool currentValue = Convert.ToBoolean(pp.Value.ToLower());
							if(currentValue == newValue)
								return 0; 

							// Written as "True" or "False"; the bool getter compares
							// case-insensitively, so it still reads back correctly.
							pp.Value = newValue.ToString();
							return 1; 
						}
						catch(Exception)
						{
							return -4; 
						}
					}
					// A stored Type other than STRING, INT or BOOL is never updated.
					return -1;
				}
			}

			// No parameter has this name, so a new one is built. value.ToString() runs before the
			// type check, so a null value throws NullReferenceException here.
			PresentationParameter par = new PresentationParameter();
			par.Name = sName;
			par.Value = value.ToString();

			// The type must match exactly: only int, string and bool are tagged. Anything else,
			// such as a long or a double, returns -3 and leaves the list unchanged.
			Type valueType = value.GetType();
			if(valueType == typeof(int))
			{
				par.Type = "INT";
			}
			else if(valueType == typeof(string))
			{
				par.Type = "STRING";
			}
			else if(valueType == typeof(bool))
			{
				par.Type = "BOOL";
			}
			else
			{
				return -3; 
			}

			_presentationParameters.Add(par);
			return 2;
		}
		//---------------------------------------------------------------

		//---------------------------------------------------------------
		// Fields
		//---------------------------------------------------------------
		private string _version;
		private string _localeIdentifier;
		private string _description;
		/// <summary>
		/// Backing list for PresentationParameters. The getters go through the property and
		/// SetPresentationParameter uses this field, so both see the same list.
		/// </summary>
		private PresentationParameterArray _presentationParameters;
		//---------------------------------------------------------------

	}
} // End namespace EltaNor.ViewExecutor.ViewObjectModel
//---------------------------------------------------------------
// End file ...\Logic\ViewDefinition\BaseView.cs
//---------------------------------------------------------------
