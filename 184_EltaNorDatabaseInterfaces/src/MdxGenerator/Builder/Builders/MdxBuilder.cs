/*
 * Creates the parts of an MDX query: sets, SELECT, WITH, FROM and calculated members. It owns a
 * MembersBuilder set up with the common decorator factory and an AxisBuilder. Both are held in
 * protected fields behind virtual properties, so a subclass can replace them.
 */
using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.CalculatedMembers;
using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators;
using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Set;
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;
using System.Collections.Generic;
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Builders
{
	internal class MdxBuilder : IMdxBuilder
	{
		protected MembersBuilder _membersBuilder;

		protected AxisBuilder _axisBuilder;

		public virtual IMembersBuilder MembersBuilder
		{
			get
			{
				return this._membersBuilder;
			}
		}

		public virtual IAxisBuilder AxisBuilder
		{
			get
			{
				return this._axisBuilder;
			}
		}

		public MdxBuilder()
		{
			this._membersBuilder = new MembersBuilder(new MemberDecoratorFactoryCommon());
			this._axisBuilder = new AxisBuilder();
		}

		/// <summary>
		/// Returns the shared Set.Empty instance rather than a new set, so every call gives the
		/// same object.
		/// </summary>
		public virtual ISet CreateSet()
		{
			return EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Set.Set.Empty;
		}

		public virtual ISet CreateSet(IMembers members)
		{
			return new EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Set.Set(members);
		}

		public virtual ISelect CreateSelect(IAxes axes)
		{
			return new EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Select(axes);
		}

		public virtual IWith CreateWith()
		{
			return new EltaNor.DatabaseInterfaces.MdxGenerator.Builder.With();
		}

		public IFrom CreateFrom(string cube)
		{
			return new EltaNor.DatabaseInterfaces.MdxGenerator.Builder.From(cube);
		}

		public IFrom CreateFrom(IList<string> cubes)
		{
			return new EltaNor.DatabaseInterfaces.MdxGenerator.Builder.From(cubes);
		}

		public ICalculatedMember CreateCalculatedMember(string memebrName, string memberValue)
		{
			// The name goes through the members builder, so the calculated member gets the same
			// IMember form as other members before the value is attached.
			IMember member = this._membersBuilder.CreateMember(memebrName);
			return new EltaNor.DatabaseInterfaces.MdxGenerator.Builder.CalculatedMembers.CalculatedMember(member, memberValue);
		}
	}
}
