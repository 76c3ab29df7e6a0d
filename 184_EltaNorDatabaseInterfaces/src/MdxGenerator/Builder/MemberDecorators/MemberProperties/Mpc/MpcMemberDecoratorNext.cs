/*
 * A decorator that writes an MDX expression selecting the member after the wrapped one on the same
 * level.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Mpc
{
	internal class MpcMemberDecoratorNext : MemberDecorator
	{
		public override EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces.IMemberDecorator Clone()
		{
			return new EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Mpc.MpcMemberDecoratorNext();
		}

		public override void GenerateMDX(EltaNor.DatabaseInterfaces.MdxGenerator.MdxCommand command)
		{
			// Rank is 1-based and Item is 0-based, so a member at rank 3 gives Item(3), the next
			// member. The text comes from the member's GetAsString, not its GenerateMDX.
			command.Append<string>(string.Format("{0}.Level.Members.Item(Rank({0},{0}.Level.Members))", this._member.GetAsString()));
		}

		public override string GetAsString()
		{
			return string.Format("{0}.Level.Members.Item(Rank({0},{0}.Level.Members))", this._member.GetAsString());
		}
	}
}
