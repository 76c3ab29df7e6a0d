/*
 * Describes a member element by its unique name and caption, both written as XML attributes.
 * Changing either value drops the typed string cached in the base class, and TypedDefinition
 * rebuilds it on its next read with the name as the value, the caption as the caption and the
 * Value type. Equality ignores letter case in both strings, and Clone copies both into a new
 * object.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using QuaneRa.Executor.ListObjectModel;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition {
	public class ElementDefinitionMember : ElementDefinition {
		/// <summary>
		/// Fixed seed that GetHashCode combines by XOR with the hashes of the two strings.
		/// </summary>
		private static readonly int _initialHashCde = 117440512;
		#region Properties

		private string _memberUniqueName;
		[XmlAttribute("memberUniqueName")]
		public string MemberUniqueName {
			get { return _memberUniqueName; }
			set {
				_memberUniqueName = value;
				base.typedString = null;
			}
		}

		private string _caption = string.Empty;
		[XmlAttribute("caption")]
		public string Caption {
			get { return _caption; }
			set {
				_caption = value;
				base.typedString = null;
			}
		}

		#endregion

		#region Ctors

		/// <summary>
		/// The default constructor leaves both the unique name and the caption as empty strings.
		/// </summary>
		public ElementDefinitionMember() : this(string.Empty) { }

		public ElementDefinitionMember(string memberUniqueName) {
			_memberUniqueName = memberUniqueName;
		}

		#endregion

		#region Overridable Properties; internal methods defined in base class ElementDefinition

		[XmlIgnore]
		public override string Definition {
			get { return _memberUniqueName; }
		}

		[XmlIgnore]
		public override string DisplayString {
			get { return _caption; }
		}

		/// <summary>
		/// TypedString, associated with ElementDefinition. For ElementDefinitionMember is TypedString with Value
		/// and Caption properties filled with _memberUniqueName and _caption and value type = ValueType.Value
		/// </summary>
		[XmlIgnore]
		public override TypedString TypedDefinition {
			get {
				if (base.typedString == null) {
					typedString = new TypedString();

					typedString.Value = _memberUniqueName;
					typedString.Caption = _caption;
					typedString.Type = QuaneRa.Executor.ListObjectModel.ValueType.Value;
				}

				return typedString;
			}
			// An assigned typed string is kept until either property is set again, which drops it.
			set { typedString = value; }
		}

		#endregion

		public override string ToString() {
			return _caption;
		}

		internal override ElementDefinition Clone() {
			return new ElementDefinitionMember(_memberUniqueName) {
				Caption = _caption
			};
		}

		#region << Operators: Equals, GetHashCode >>
		public override bool Equals(object obj) {
			var memberDef = obj as ElementDefinitionMember;

			return Equals(memberDef);
		}

		public bool Equals(ElementDefinitionMember memberDefinition) {
			// The same instance returns true at once; a null, or an object of another type that
			// the cast above turned into null, gives false.
			if (Object.ReferenceEquals(this, memberDefinition))
				return true;

			if (memberDefinition == null)
				return false;

			return string.Compare(_memberUniqueName, memberDefinition._memberUniqueName, true) == 0 &&
					string.Compare(_caption, memberDefinition._caption, true) == 0;
		}

		public override int GetHashCode() {
			return _initialHashCde ^
					_memberUniqueName.GetHashCode() ^
					_caption.GetHashCode();
		}
		#endregion
	}
}
