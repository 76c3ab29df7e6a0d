/*
 * A decorator that writes the wrapped member followed by .DefaultMember; for example, [Time]
 * becomes [Time].DefaultMember.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Common
{
	internal class MemberDecoratorDefaultMember : MemberDecorator
	{
		/// <summary>
		/// The clone is a fresh decorator; the wrapped member is not copied over, so the caller
		/// sets one on it.
		/// </summary>
		public override EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces.IMemberDecorator Clone()
		{
			return new EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Common.MemberDecoratorDefaultMember();
		}

		public override void GenerateMDX(EltaNor.DatabaseInterfaces.MdxGenerator.MdxCommand command)
		{
			this._member.GenerateMDX(command);
			command.Append<string>(".DefaultMember");
		}

		public override string GetAsString()
		{
			return string.Format("{0}.DefaultMember", this._member.GetAsString());
		}
	}
}
