/*
 * Code Contracts companion for ILogArgument. Its Id getter declares through Contract.Ensures that
 * implementations never return a null id, and Setup declares no conditions.
 */
using System.Diagnostics.Contracts;

using ZalneZa.Common.Console.Log.Internal;

namespace ZalneZa.Common.Console.Log.Arguments
{
	[ContractClassFor(typeof(ILogArgument))]
	internal abstract class ILogArgumentContractClass : ILogArgument
	{
		public ArgId Id
		{
			get
			{
				//----- Contract -----
				Contract.Ensures(Contract.Result<ArgId>() != null);

				return null;
			}
		}

		public void Setup(Settings settings)
		{
		}
	}
}
