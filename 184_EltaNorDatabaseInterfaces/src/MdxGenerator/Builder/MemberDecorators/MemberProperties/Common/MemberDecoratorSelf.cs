/*
 * A pass-through decorator that writes and returns the wrapped member unchanged, so
 * decorator-based code can leave a member as it is.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Common
{
	internal class MemberDecoratorSelf : MemberDecorator
	{
		/// <summary>
		/// Builds a fresh instance; the wrapped member is not copied.
		/// </summary>
		public override EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces.IMemberDecorator Clone()
		{
			return new EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Common.MemberDecoratorSelf();
		}

		public override void GenerateMDX(EltaNor.DatabaseInterfaces.MdxGenerator.MdxCommand command)
		{
			this._member.GenerateMDX(command);
		}

		public override string GetAsString()
		{
			return this._member.GetAsString();
		}
	}
}
