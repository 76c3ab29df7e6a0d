/*
 * A member that writes its stored text unchanged into the MDX command. The nested MemberVolatile
 * adds a setter so one instance can be renamed in place, which lets volatile enumerations avoid an
 * allocation per name.
 */
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Lists
{
	internal class Member : IMember, IResult
	{
		protected string item;

		internal Member() : this(string.Empty)
		{
		}

		internal Member(string item)
		{
			this.item = item;
		}

		public void GenerateMDX(EltaNor.DatabaseInterfaces.MdxGenerator.MdxCommand command)
		{
			command.Append<string>(this.item);
		}

		public string GetAsString()
		{
			return this.item;
		}

		internal static IMemberVolatile CreateVolatileMember()
		{
			return new EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Lists.Member.MemberVolatile();
		}

		private class MemberVolatile : Member, IMemberVolatile, IMember, IResult
		{
			public string MemberName
			{
				set
				{
					this.item = value;
				}
			}

			public MemberVolatile()
			{
			}
		}
	}
}
