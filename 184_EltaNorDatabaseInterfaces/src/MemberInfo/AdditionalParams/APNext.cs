/*
 * A parameter-free marker whose Type is NextMemebr, which asks for the next member.
 */
using System;
namespace EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams
{
	public class APNext : MemberAdditionalParam
	{
		public override AdditionalPramType Type
		{
			get
			{
				return AdditionalPramType.NextMemebr;
			}
		}

		public APNext()
		{
		}
	}
}
