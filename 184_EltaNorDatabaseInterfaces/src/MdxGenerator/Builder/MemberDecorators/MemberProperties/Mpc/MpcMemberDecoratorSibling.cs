/*
 * A decorator that selects the member a fixed number of positions away from the wrapped one on the
 * same level.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Mpc
{
	internal class MpcMemberDecoratorSibling : MemberDecorator
	{
		/// <summary>
		/// The offset from the wrapped member: 0 is the member itself, 1 the next, -1 the previous.
		/// </summary>
		private readonly int _index;

		public MpcMemberDecoratorSibling(int index)
		{
			this._index = index;
		}

		public override EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces.IMemberDecorator Clone()
		{
			return new EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Mpc.MpcMemberDecoratorSibling(this._index);
		}

		public override void GenerateMDX(EltaNor.DatabaseInterfaces.MdxGenerator.MdxCommand command)
		{
			// Rank-1 is the member's own 0-based index. At rank 3 with index 2 this is Item(3-1+2)
			// = Item(4), the fifth member.
			command.Append<string>(string.Format("{0}.Level.Members.Item(Rank({0},{0}.Level.Members)-1+{1})", this._member.GetAsString(), this._index));
		}

		public override string GetAsString()
		{
			return string.Format("{0}.Level.Members.Item(Rank({0},{0}.Level.Members)-1+{1})", this._member.GetAsString(), this._index);
		}
	}
}
