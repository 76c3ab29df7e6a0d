/*
 * Wraps an IMembers source and presents each member through a decorator, so the decorator's form
 * of the member is what gets written.
 */
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;
using System.Collections;
using System.Collections.Generic;
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Lists
{
	internal class DecorableMembers : IMembers, IEnumerable<IMember>, IEnumerable, IResult
	{
		private readonly IMembers _members;

		private readonly IMemberDecorator _decorator;

		public DecorableMembers(IMembers members, IMemberDecorator decorator)
		{
			this._members = members;
			this._decorator = decorator;
		}

		/// <summary>
		/// One decorator instance is re-pointed at each member, so a yielded item changes when the
		/// enumeration advances. GenerateMDX consumes each item at once.
		/// </summary>
		public IEnumerator<IMember> GetVolatileMemberEnumerator()
		{
			IEnumerator<IMember> itemsEnumerator = this._members.GetVolatileMemberEnumerator();
			while (itemsEnumerator.MoveNext())
			{
				this._decorator.SetMember(itemsEnumerator.Current);
				yield return this._decorator;
			}
		}

		/// <summary>
		/// Each item gets its own clone of the decorator, so yielded items stay valid after the
		/// enumeration moves on.
		/// </summary>
		public IEnumerator<IMember> GetEnumerator()
		{
			IEnumerator<IMember> itemsEnumerator = this._members.GetEnumerator();
			IMemberDecorator decoratorClone = this._decorator.Clone();
			while (itemsEnumerator.MoveNext())
			{
				decoratorClone = this._decorator.Clone();
				decoratorClone.SetMember(itemsEnumerator.Current);
				yield return decoratorClone;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable<IMember>)this).GetEnumerator();
		}

		public void GenerateMDX(MdxCommand command)
		{
			SeparatedListResultHelper.GenerateSeparatedList(command, this.GetVolatileMemberEnumerator());
		}
	}
}
