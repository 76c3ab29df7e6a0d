/*
 * Code Contracts companion of IHelpProvider: any WriteHelp implementation requires a non-null
 * HelpBuilder argument.
 */
using System.Diagnostics.Contracts;

namespace QuateTo.Tools.CliTools.Help
{
  [ContractClassFor(typeof(IHelpProvider))]
  abstract class IHelpProviderContractClass : IHelpProvider
  {
    public string HelpDescription
    {
      [Pure]
      get
      {
        return null;
      }
    }

    public void WriteHelp(HelpBuilder hb)
    {
      Contract.Requires(hb != null);
    }
  }
}
