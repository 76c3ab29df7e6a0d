/*
 * Defines the kinds of member selection that make up a structure selection, all derived from the
 * abstract Selection. Each subclass reports a fixed SelectionType and exposes its principal name
 * through UniqueName. UniqueName reads the same backing field as the serialized name property, so
 * the value is written only once. The three range kinds return null there and instead carry From
 * and To endpoints as Member objects. Member copies the TypedString it is built from, and the
 * range classes and Member provide DeepCopy methods that rebuild their endpoints and names.
 * Computed properties are marked [XmlIgnore], so the element name chosen by the containing list
 * records which subclass an entry is.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;


namespace QuaneRa.Executor.ListObjectModel
{
	/// <remarks/>
	public abstract class Selection : IDeepCopyObject<Selection>
	{
		/// <summary>
		/// The kind is fixed per subclass and not stored, so it is excluded from XML;
		/// StructureSelection instead encodes it through the element name mapped to each subclass.
		/// </summary>
		[XmlIgnore]
		public virtual SelectionType SelectionType
		{
			get{ return SelectionType.None; }
		}

		/// <summary>
		/// The base answer is null. Subclasses with a single principal name return that name, while
		/// Range, RangeOnLevel and RangeOverLevels keep null because they have two endpoints.
		/// </summary>
		[XmlIgnore]
		public virtual TypedString UniqueName
		{
			get{ return null; }
		}

		#region IDeepCopyObject<Selection> Members

		/// <remarks/>
		public Selection DeepCopy()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion
	}


	/// <remarks/>
	public abstract class RangeBase : Selection
	{
		/// <remarks/>
		[XmlIgnore]
		public abstract Member From
		{
			// RangeBase only declares the two endpoints; each concrete range stores them in its
			// own fields and serializes them as From and To elements.
			get;
			set;
		}

		/// <remarks/>
		[XmlIgnore]
		public abstract Member To
		{
			get;
			set;
		}
	}//RangeBase


	/// <remarks/>
	public class MemberSelection : Selection
	{
		/// <summary>
		/// Backs both MemberUName, which is serialized, and UniqueName, which is get-only and
		/// [XmlIgnore], so the name is written once as MemberUName.
		/// </summary>
		private TypedString memberUName;

		/// <remarks/>
		[XmlIgnore]
		public override SelectionType SelectionType
		{
			get{ return SelectionType.Member; }
		}

		/// <remarks/>
		[XmlIgnore]
		[ListProperty(ListPropertyValueType.Ignore)]
		public override TypedString UniqueName
		{
			get{ return memberUName; }
		}

		/// <remarks/>
		[XmlElement("MemberUName")]
		[ListProperty(ListPropertyValueType.Member)]
		public TypedString MemberUName
		{
			get{ return memberUName; }
			set{ memberUName = value; }
		}

		/// <remarks/>
		public MemberSelection()
		{
			// The parameterless form, which XmlSerializer uses, starts with an empty TypedString
			// so UniqueName is not null on a fresh instance.
			this.memberUName = new TypedString();
		}

		/// <remarks/>
		public MemberSelection(TypedString member)
		{
			// Keeps the caller's instance rather than copying it, unlike Member(TypedString), so
			// later changes to that TypedString show through this selection.
			this.memberUName = member;
		}
	}//MemberSelection


	/// <remarks/>
	public class LevelSelection : Selection
	{
		/// <summary>
		/// Follows the same pattern as MemberSelection, with the level name serialized as
		/// LevelUName and returned by UniqueName.
		/// </summary>
		private TypedString levelUName;

		/// <remarks/>
		[XmlIgnore]
		public override SelectionType SelectionType
		{
			get{ return SelectionType.Level; }
		}

		/// <remarks/>
		[XmlIgnore]
		[ListProperty(ListPropertyValueType.Ignore)]
		public override TypedString UniqueName
		{
			get{ return levelUName; }
		}

		/// <remarks/>
		[XmlElement]
		[ListProperty(ListPropertyValueType.Level)]
		public TypedString LevelUName
		{
			get{ return levelUName; }
			set{ levelUName = value; }
		}

		/// <remarks/>
		public LevelSelection()
		{
			this.levelUName = new TypedString();
		}

		/// <remarks/>
		public LevelSelection(TypedString level)
		{
			this.levelUName = level;
		}
	}//LevelSelection


	/// <remarks/>
	public class SetSelection : Selection
	{
		/// <summary>
		/// Holds the set name, serialized as SetUName and returned by UniqueName. The constructors
		/// follow the same empty-default and keep-reference rules as MemberSelection.
		/// </summary>
		private TypedString setUName;

		/// <remarks/>
		[XmlIgnore]
		public override SelectionType SelectionType
		{
			get{ return SelectionType.Set; }
		}

		/// <remarks/>
		[XmlIgnore]
		[ListProperty(ListPropertyValueType.Ignore)]
		public override TypedString UniqueName
		{
			get{ return setUName; }
		}

		/// <remarks/>
		[XmlElement]
		public TypedString SetUName
		{
			get{ return setUName; }
			set{ setUName = value; }
		}
		/// <remarks/>
		public SetSelection()
		{
			this.setUName = new TypedString();
		}
		/// <remarks/>
		public SetSelection(TypedString set)
		{
			this.setUName = set;
		}
	}//SetSelection


	/// <remarks/>
	public class Children : Selection
	{
		/// <summary>
		/// Children, Parent and Siblings share MemberSelection's layout and differ only in
		/// SelectionType and in the element name StructureSelection maps to them.
		/// </summary>
		private TypedString memberUName;

		/// <remarks/>
		[XmlIgnore]
		public override SelectionType SelectionType
		{
			get{ return SelectionType.Children; }
		}

		/// <remarks/>
		[XmlIgnore]
		[ListProperty(ListPropertyValueType.Ignore)]
		public override TypedString UniqueName
		{
			get{ return memberUName; }
		}

		/// <remarks/>
		[XmlElement("MemberUName")]
		[ListProperty(ListPropertyValueType.Member)]
		public TypedString MemberUName
		{
			get{ return memberUName; }
			set{ memberUName = value; }
		}
		/// <remarks/>
		public Children()
		{
			this.memberUName = new TypedString();
		}

		/// <remarks/>
		public Children(TypedString member)
		{
			this.memberUName = member;
		}
	}//Children


	/// <remarks/>
	public class Parent : Selection
	{
		private TypedString memberUName;

		/// <remarks/>
		[XmlIgnore]
		public override SelectionType SelectionType
		{
			get{ return SelectionType.Parent; }
		}

		/// <remarks/>
		[XmlIgnore]
		[ListProperty(ListPropertyValueType.Ignore)]
		public override TypedString UniqueName
		{
			get{ return memberUName; }
		}

		/// <remarks/>
		[XmlElement("MemberUName")]
		[ListProperty(ListPropertyValueType.Member)]
		public TypedString MemberUName
		{
			get{ return memberUName; }
			set{ memberUName = value; }
		}
		/// <remarks/>
		public Parent()
		{
			this.memberUName = new TypedString();
		}

		/// <remarks/>
		public Parent(TypedString member)
		{
			this.memberUName = member;
		}
	}//Parent


	/// <remarks/>
	public class Siblings : Selection
	{
		private TypedString memberUName;

		/// <remarks/>
		[XmlIgnore]
		public override SelectionType SelectionType
		{
			get{ return SelectionType.Siblings; }
		}

		/// <remarks/>
		[XmlIgnore]
		[ListProperty(ListPropertyValueType.Ignore)]
		public override TypedString UniqueName
		{
			get{ return memberUName; }
		}

		/// <remarks/>
		[XmlElement("MemberUName")]
		[ListProperty(ListPropertyValueType.Member)]
		public TypedString MemberUName
		{
			get{ return memberUName; }
			set{ memberUName = value; }
		}
		/// <remarks/>
		public Siblings()
		{
			this.memberUName = new TypedString();
		}

		/// <remarks/>
		public Siblings(TypedString member)
		{
			this.memberUName = member;
		}
	}//Siblings


	/// <remarks/>
	public class Range : RangeBase, IDeepCopyObject<Range>
	{
		/// <summary>
		/// Both endpoints are null after the parameterless constructor, which XmlSerializer uses;
		/// they are filled from the From and To elements.
		/// </summary>
		private Member from;
		private Member to;

		/// <remarks/>
		[XmlIgnore]
		public override SelectionType SelectionType
		{
			get{ return SelectionType.Range; }
		}

		/// <remarks/>
		[XmlIgnore]
		public override TypedString UniqueName
		{
			get{ return null; }
		}
		/// <remarks/>
		[XmlElement("From")]
		public override Member From
		{
			get{ return from; }
			set{ from = value; }
		}
		/// <remarks/>
		[XmlElement("To")]
		public override Member To
		{
			get{ return to; }
			set{ to = value; }
		}
		/// <remarks/>
		public Range()
		{
		}
	
		/// <remarks/>
		public Range(string from, string to)
		{
			// Each endpoint is wrapped in a new Member, so this range does not share Member
			// objects with any other.
			this.from = new Member(from);
			this.to = new Member(to);
		}
		/// <remarks/>
		public Range(TypedString from, TypedString to)
		{
			// Member(TypedString) deep-copies its argument, so the range owns its names. Passing
			// null for either argument fails inside that constructor when it calls DeepCopy.
			this.from = new Member(from);
			this.to = new Member(to);
		}

		#region IDeepCopyObject<Range> Members

		/// <remarks/>
		public Range DeepCopy()
		{
			// Copies each endpoint through Member.DeepCopy and leaves a null endpoint null, so a
			// range built with the parameterless constructor copies to another empty range.
			Range result = new Range();

			if (this.from != null)
			{
				result.from = this.from.DeepCopy();
			}
			if (this.to != null)
			{
				result.to = this.to.DeepCopy();
			}

			return result;
		}

		#endregion
	}//Range


	/// <remarks/>
	public class RangeOnLevel : RangeBase, IDeepCopyObject<RangeOnLevel>
	{
		/// <summary>
		/// Uses the same storage, constructors and copying as Range; only SelectionType differs,
		/// and StructureSelection maps this class to the RangeOnLevel element.
		/// </summary>
		private Member from;
		private Member to;

		/// <remarks/>
		[XmlIgnore]
		public override SelectionType SelectionType
		{
			get{ return SelectionType.RangeOnLevel; }
		}

		/// <remarks/>
		[XmlIgnore]
		public override TypedString UniqueName
		{
			get{ return null; }
		}

		/// <remarks/>
		[XmlElement("From")]
		public override Member From
		{
			get{ return from; }
			set{ from = value; }
		}

		/// <remarks/>
		[XmlElement("To")]
		public override Member To
		{
			get{ return to; }
			set{ to = value; }
		}
		/// <remarks/>
		public RangeOnLevel()
		{
		}
	
		/// <remarks/>
		public RangeOnLevel(string from, string to)
		{
			this.from = new Member(from);
			this.to = new Member(to);
		}
		/// <remarks/>
		public RangeOnLevel(TypedString from, TypedString to)
		{
			this.from = new Member(from);
			this.to = new Member(to);
		}
		#region IDeepCopyObject<RangeOnLevel> Members

		/// <remarks/>
		public RangeOnLevel DeepCopy()
		{
			RangeOnLevel result = new RangeOnLevel();

			if (this.from != null)
			{
				result.from = this.from.DeepCopy();
			}
			if (this.to != null)
			{
				result.to = this.to.DeepCopy();
			}

			return result;
		}

		#endregion
	}//RangeOnLevel


	/// <remarks/>
	public class RangeOverLevels : RangeBase, IDeepCopyObject<RangeOverLevels>
	{
		/// <summary>
		/// Identical to Range apart from its SelectionType, RangeOverLevels.
		/// </summary>
		private Member from;
		private Member to;

		/// <remarks/>
		[XmlIgnore]
		public override SelectionType SelectionType
		{
			get{ return SelectionType.RangeOverLevels; }
		}

		/// <remarks/>
		[XmlIgnore]
		public override TypedString UniqueName
		{
			get { return null; }
		}

		/// <remarks/>
		[XmlElement("From")]
		public override Member From
		{
			get{ return from; }
			set{ from = value; }
		}

		/// <remarks/>
		[XmlElement("To")]
		public override Member To
		{
			get{ return to; }
			set{ to = value; }
		}
		/// <remarks/>
		public RangeOverLevels()
		{
		}
	
		/// <remarks/>
		public RangeOverLevels(string from, string to)
		{
			this.from = new Member(from);
			this.to = new Member(to);
		}
		/// <remarks/>
		public RangeOverLevels(TypedString from, TypedString to)
		{
			this.from = new Member(from);
			this.to = new Member(to);
		}
		#region IDeepCopyObject<RangeOverLevels> Members

		/// <remarks/>
		public RangeOverLevels DeepCopy()
		{
			RangeOverLevels result = new RangeOverLevels();

			if (this.from != null)
			{
				result.from = this.from.DeepCopy();
			}
			if (this.to != null)
			{
				result.to = this.to.DeepCopy();
			}

			return result;
		}

		#endregion
	}//RangeOverLevels


	/// <remarks/>
	public class Member : IDeepCopyObject<Member>
	{
		/// <summary>
		/// Endpoint of a range, holding one member name serialized as MemberUName.
		/// </summary>
		private TypedString memberUName;

		/// <remarks/>
		[XmlElement("MemberUName")]
		[ListProperty(ListPropertyValueType.Member)]
		public TypedString MemberUName
		{
			get{ return memberUName; }
			set{ memberUName = value; }
		}

		/// <remarks/>
		public Member()
		{
			this.memberUName = new TypedString();
		}

		/// <remarks/>
		public Member(TypedString member)
		{
			// Copies the argument, so the new Member never aliases the caller's TypedString. The
			// argument must not be null, since DeepCopy is called on it.
			this.memberUName = member.DeepCopy();
		}

		#region IDeepCopyObject<Member> Members

		/// <remarks/>
		public Member DeepCopy()
		{
			// Starts from the parameterless constructor, so a source whose name was set to null
			// yields a copy holding a fresh empty TypedString rather than null.
			Member result = new Member();

			if (this.memberUName != null)
			{
				result.memberUName = memberUName.DeepCopy();
			}

			return result;
		}

		#endregion
	}//Member


	/// <remarks/>
	public class Descendants : Selection
	{
		/// <summary>
		/// These fields describe one descendants request; only flag has a default supplied in code,
		/// through the Flag getter.
		/// </summary>
		private DescendantsType type;
		private TypedString memberUName;
		private TypedString levelUName;
		private TypedString levelDistance;
		private TypedDescendantsFlag flag;

		/// <remarks/>
		[XmlIgnore]
		public override SelectionType SelectionType
		{
			get{ return SelectionType.Descendants; }
		}

		/// <remarks/>
		[ListProperty(ListPropertyValueType.Ignore)]
		[XmlIgnore]
		public override TypedString UniqueName
		{
			get{ return memberUName; }
		}

		/// <remarks/>
		[XmlElement("Type")]
		[DefaultValue(DescendantsType.Descendants)]
		public DescendantsType Type
		{
			// [DefaultValue(DescendantsType.Descendants)] makes the serializer omit the Type
			// element when it holds that value. The field itself is not initialized to that value,
			// so XML without a Type element leaves the enum's zero value.
			get{ return type; }
			set{ type = value; }
		}

		/// <remarks/>
		[XmlElement("MemberUName")]
		[ListProperty(ListPropertyValueType.DescendantsMember)]
		public TypedString MemberUName
		{
			get{ return memberUName; }
			set{ memberUName = value; }
		}

		/// <remarks/>
		[XmlElement("LevelUName")]
		[ListProperty(ListPropertyValueType.DescendantsLevel)]
		public TypedString LevelUName
		{
			get{ return levelUName; }
			set{ levelUName = value; }
		}

		/// <remarks/>
		[XmlElement("LevelDistance")]
		public TypedString LevelDistance
		{
			get{ return levelDistance; }
			set{ levelDistance = value; }
		}

		/// <remarks/>
		[XmlIgnore]
		public TypedDescendantsFlag Flag
		{
			get
			{
				// Never returns null: a missing flag becomes Self on first read and is stored, so
				// later reads return the same instance.
				if (this.flag == null)
				{
					flag = new TypedDescendantsFlag(DescendantsFlag.Self); 
				}
				return flag;
			}
			set
			{
				flag = value;
			}
		}

		/// <remarks/>
		[XmlElement("Flag")]
		[ListProperty(ListPropertyValueType.Ignore)]
		public TypedDescendantsFlag XmlFlag
		{
			get
			{
				// Serialized view of the flag: a plain Self value returns null so no Flag element
				// is written, and any other flag is written as is. Reading XML without Flag leaves
				// the field null, which Flag then turns back into Self, so Self survives the round
				// trip without appearing in the document.
				if ((this.flag != null) && 
					(flag.Type == ValueType.Value) && 
					(((DescendantsFlag)flag.Value) == DescendantsFlag.Self))
				{
					return null;
				}
				return flag;
			}
			set{ flag = value; }
		}

		/// <remarks/>
		public Descendants()
		{
		}

		/// <remarks/>
		public Descendants(DescendantsType type, TypedString member, TypedString level, TypedDescendantsFlag flag)
		{
			this.type = type;
			this.memberUName = member;
			this.levelUName = level;
			// A null flag is accepted here and becomes Self the first time Flag is read.
			this.flag = flag;
		}
	}//Descendants


	/// <remarks/>
	public class PeriodsToDate : Selection
	{
		/// <summary>
		/// Unlike MemberSelection, the parameterless constructor leaves both names null, so
		/// UniqueName returns null until MemberUName is set or read from XML.
		/// </summary>
		private TypedString memberUName;
		private TypedString levelUName;

		/// <remarks/>
		[XmlIgnore]
		public override SelectionType SelectionType
		{
			get{ return SelectionType.PeriodsToDate; }
		}

		/// <remarks/>
		[ListProperty(ListPropertyValueType.Ignore)]
		[XmlIgnore]
		public override TypedString UniqueName
		{
			get{ return memberUName; }
		}

		/// <remarks/>
		[XmlElement("MemberUName")]
		[ListProperty(ListPropertyValueType.PeriodsToDateMember)]
		public TypedString MemberUName
		{
			get{ return memberUName; }
			set{ memberUName = value; }
		}

		/// <remarks/>
		[XmlElement("LevelUName")]
		[ListProperty(ListPropertyValueType.PeriodsToDateLevel)]
		public TypedString LevelUName
		{
			get{ return levelUName; }
			set{ levelUName = value; }
		}

		/// <remarks/>
		public PeriodsToDate()
		{
		}

		/// <remarks/>
		public PeriodsToDate(TypedString member, TypedString level)
		{
			this.memberUName = member;
			this.levelUName = level;
		}
	}//PeriodsToDate


	/// <remarks/>
	public class LastPeriods : Selection
	{
		private TypedString memberUName;
		/// <summary>
		/// index is stored as a TypedString and serialized as an Index element; both names start
		/// null, as in PeriodsToDate.
		/// </summary>
		private TypedString index;
		/// <remarks/>
		[XmlIgnore]
		public override SelectionType SelectionType
		{
			get{ return SelectionType.LastPeriods; }
		}

		/// <remarks/>
		[ListProperty(ListPropertyValueType.Ignore)]
		[XmlIgnore]
		public override TypedString UniqueName
		{
			get{ return memberUName; }
		}
		/// <remarks/>
		[XmlElement("MemberUName")]
		[ListProperty(ListPropertyValueType.Member)]
		public TypedString MemberUName
		{
			get{ return memberUName; }
			set{ memberUName = value; }
		}
		/// <remarks/>
		[XmlElement("Index")]
		public TypedString Index
		{
			get{ return index; }
			set{ index = value; }
		}
		/// <remarks/>
		public LastPeriods()
		{
		}
		/// <remarks/>
		public LastPeriods(TypedString member, TypedString index)
		{
			this.memberUName = member;
			this.index = index;
		}
	}//LastPeriods
}
