/*
 * Factory for the MDX generator's member pieces: it builds a single member, member lists from one
 * name, a list or an enumerator, wrappers that separate or decorate an existing list, and a new
 * bundle. Property decorators come from the factory passed to the constructor, so a null factory
 * fails only when CreateMemberPropertyDecorator is called. Six of the eight creators are virtual,
 * so a subclass can substitute its own types.
 */
using System.Collections.Generic;

using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Lists;
using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Atoms;
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;
using EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Builders
{
	internal class MembersBuilder : IMembersBuilder
	{
		# region IMembersBuilder Members

		public virtual IMember CreateMember(string member)
		{
			return new Member(member);
		}

		public virtual IMembers CreateMembers(string member)
		{
			// The single name goes into a one-item list so that the list overload, which a
			// subclass may override, does the construction.
			IList<string> members = new List<string>(1);
			members.Add(member);
			return CreateMembers(members);
		}

		public virtual IMembers CreateMembers(IList<string> members)
		{
			return new Members(members);
		}

		public virtual IMembers CreateMembers(IEnumerator<string> membersEnumerator)
		{
			return new Members(membersEnumerator);
		}

		public virtual IMembers CreateSeparatedMembers(IMembers members, IMember memberSeparator)
		{
			return new SeparatedMembers(members, memberSeparator);
		}

		public IMembers CreateDecorableMembers(IMembers members, IMemberDecorator memberDecorator)
		{
			return new DecorableMembers(members, memberDecorator);
		}

		public virtual IMembersBundle CreateMembersBundle()
		{
			return new MembersBundle();
		}

		public IMemberDecorator CreateMemberPropertyDecorator(MemberAdditionalParam memberAdditionalParam)
		{
			return _membersPropertyDecoratorFactory.GetMemberPropertyDecorator(memberAdditionalParam);
		}

		# endregion

		public MembersBuilder(IMemberDecoratorFactory membersPropertyDecoratorFactory)
		{
			_membersPropertyDecoratorFactory = membersPropertyDecoratorFactory;
		}

		/// <summary>
		/// Protected so subclasses can reach the decorator factory.
		/// </summary>
		protected IMemberDecoratorFactory _membersPropertyDecoratorFactory;
	}
}
