using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Xml;
using System.Linq;

namespace ZalneZa.Common.Content.Tasks
{
	/// <summary>
	/// Represents a configuration task used to send a reminder on tasks that are to be performed after delivery.
	/// </summary>
	public sealed class InformationTask : ConfigurationTask, IEnumerable<InformationTask.Information>
	{
		/// <summary>
		/// Holds at most one text per culture, enforced by Add.
		/// </summary>
		private List<Information> _texts;

		/// <summary>
		/// Constructs a new instance of <see cref="InformationTask"/> class with the specified parameters.
		/// </summary>
		/// <param name="name">Name of the task (as defined in the delivery).</param>
		/// <param name="kind">Kind of the task.</param>
		public InformationTask(string name, ConfigurationTaskKind kind)
			: base(ConfigurationTaskTypes.Information, kind)
		{
			ArgumentValidator.IsNotNullOrEmpty("name", name);
			this.TargetUniqueName = name;

			_texts = new List<Information>();
		}
		/// <summary>
		/// Constructs a new instance of <see cref="InformationTask"/> class with the specified parameters.
		/// This constructor is used in the loading process.
		/// </summary>
		/// <param name="name">Name of the task (as defined in the delivery).</param>
		/// <param name="kind">Kind of the task.</param>
		/// <param name="definition">XML definition of the task - task specific XML.</param>
		public InformationTask(string name, ConfigurationTaskKind kind, string definition)
			: base(ConfigurationTaskTypes.Information, kind, definition)
		{
			ArgumentValidator.IsNotNullOrEmpty("name", name);			
			this.TargetUniqueName = name;
			// LoadDefinition creates this list only for a non-empty definition, so it is created
			// here when it is still missing.
			_texts = _texts ?? new List<Information>();
		}

		/// <summary>
		/// Constructs a new instance of <see cref="InformationTask"/> class.
		/// This constructor is used in the loading process.
		/// </summary>
		/// <param name="type">Type of the task (should equal ConfigurationTaskTypes.Information).</param>
		internal InformationTask(ConfigurationTaskType type)
			: base(ConfigurationTaskTypes.Information)
		{
			ArgumentValidator.IsSame("type", type, ConfigurationTaskTypes.Information, "Invalid task type");
			_texts = new List<Information>();
		}

		/// <summary>
		/// Gets an <see cref="Information"/> value associated with the specified culture. If the specified value is not available null is returned.
		/// </summary>
		/// <param name="culture">Culture value.</param>
		/// <returns>Information value or null.</returns>
		public Information this[CultureInfo culture]
		{
			get 
			{
				ArgumentValidator.IsNotNull("culture", culture);
				// Compares cultures by equality. Since GetCultureInfo returns cached read-only
				// instances, cultures looked up by the same name match.
				return _texts.FirstOrDefault(t => t.Culture.Equals(culture)); 
			}
		}

		/// <summary>
		/// Associates the new culture with the specified information text. If the culture was already added, an exception is thrown.
		/// </summary>
		/// <param name="culture">Culture value.</param>
		/// <param name="text">Text message in the specified culture.</param>
		/// <returns>Information instance.</returns>
		public Information Add(CultureInfo culture, string text)
		{
			// A culture added twice raises an argument error instead of overwriting the first
			// text.
			ArgumentValidator.IsTrue("culture", this[culture] == null, "Culture is already added.");
			var info = new Information(culture, text);
			_texts.Add(info);
			return info;
		}

		/// <summary>
		/// Removes the culture, if it was added.
		/// </summary>
		/// <param name="culture">Culture value.</param>
		public void Remove(CultureInfo culture)
		{
			var text = this[culture];
			if(text != null)
			{
				_texts.Remove(text);
			}
		}
		/// <summary>
		/// Removes all of cultures.
		/// </summary>
		public void RemoveAll()
		{
			_texts.Clear();
		}

		public IEnumerator<Information> GetEnumerator()
		{
			return _texts.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#region Information Type
		/// <summary>
		/// Represents a culture-specific message to be displayed.
		/// </summary>
		public class Information
		{
			internal Information(CultureInfo culture, string text)
			{
				ArgumentValidator.IsNotNull("culture", culture);
				ArgumentValidator.IsNotNullOrEmpty("text", text);

				this.Culture = culture;
				this.Text = text;
			}

			/// <summary>
			/// Gets the culture associated with this text information.
			/// </summary>
			public CultureInfo Culture { get; private set; }
			/// <summary>
			/// Gets or sets the text.
			/// </summary>
			public string Text { get; set; }
		}
		#endregion

		#region ConfigurationTask Implementation

		protected override void LoadDefinition(XmlLoader loader)
		{
			// This runs from the base constructor before the derived constructor body, so the list
			// may not exist yet.
			if (_texts == null)
			{
				_texts = new List<Information>();
			}

			loader.ForEachChildElement(() =>
			                           	{
											string language;
											loader.ReadAttribute("Language", out language);
			                           		string text;
											loader.ReadElement(out text);

											// An invalid or missing language, an empty text, or a
											// duplicate culture throws here, and that entry is
											// silently skipped while the rest load.
											try
											{
												var culture = CultureInfo.GetCultureInfo(language);
												Add(culture, text);
											}
											catch
											{
												//CultureInfo.GetCultureInfo throws exception when culture is not valid
											}
			                           	});
		}

		protected override void SaveDefinition(XmlBuilder builder)
		{
			foreach (var text in _texts)
			{
				// Each text is written as a Text element with a Language attribute holding the
				// culture name, for example "de-DE". This is the same form that LoadDefinition
				// parses back.
				builder.AddElement("Text", "Language", text.Text, text.Culture.Name);
			}
		}

		#endregion
	}
}
