/*
 * Writes a calculated member definition in the form MEMBER name AS 'value'.
 */
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.CalculatedMembers
{
	internal class CalculatedMember : ICalculatedMember, IResult
	{
		private readonly IMember _member;

		private readonly string _value;

		public IMember Member
		{
			get
			{
				return this._member;
			}
		}

		public CalculatedMember(IMember member, string value)
		{
			this._member = member;
			this._value = value;
		}

		public void GenerateMDX(MdxCommand command)
		{
			// For member [Measures].[Total] and value 1+2 the output is MEMBER [Measures].[Total]
			// AS '1+2'. The value is placed between the quotes exactly as given.
			command.Append<string>("MEMBER ");
			this._member.GenerateMDX(command);
			command.Append<string>(" AS '");
			command.Append<string>(this._value);
			command.Append<string>("'");
		}
	}
}
