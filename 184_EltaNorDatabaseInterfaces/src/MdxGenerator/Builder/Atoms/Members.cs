/*
 * Turns a sequence of member name strings into IMember objects for MDX generation. GenerateMDX
 * writes them as a separated list through the volatile enumerator, which reuses one member object,
 * while GetEnumerator yields a new Member per name. Both walk the same stored enumerator and so
 * share its position.
 */
using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Lists;
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;
using System.Collections;
using System.Collections.Generic;
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Atoms
{
	internal class Members : IMembers, IEnumerable<IMember>, IEnumerable, IResult
	{
		private readonly IEnumerator<string> _membersEnumerator;

		/// <summary>
		/// With no input an empty list is used, so enumeration yields nothing.
		/// </summary>
		internal Members()
		{
			this._membersEnumerator = new List<string>().GetEnumerator();
		}

		internal Members(IEnumerator<string> membersEnumerator)
		{
			this._membersEnumerator = membersEnumerator;
		}

		internal Members(IList<string> items)
		{
			this._membersEnumerator = items.GetEnumerator();
		}

		public void GenerateMDX(MdxCommand command)
		{
			SeparatedListResultHelper.GenerateSeparatedList(command, this.GetVolatileMemberEnumerator());
		}

		/// <summary>
		/// Each yielded item is the same object, renamed on the next MoveNext, so callers must use
		/// it before advancing. As an iterator, this body and its Reset run only on the first
		/// MoveNext.
		/// </summary>
		public IEnumerator<IMember> GetVolatileMemberEnumerator()
		{
			// Reset lets the enumerator be walked again; an enumerator that does not support Reset
			// throws here.
			this._membersEnumerator.Reset();
			IMemberVolatile memberVolatile = EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Lists.Member.CreateVolatileMember();
			while (this._membersEnumerator.MoveNext())
			{
				memberVolatile.MemberName = this._membersEnumerator.Current;
				yield return memberVolatile;
			}
		}

		public IEnumerator<IMember> GetEnumerator()
		{
			this._membersEnumerator.Reset();
			while (this._membersEnumerator.MoveNext())
			{
				yield return new EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Lists.Member(this._membersEnumerator.Current);
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
