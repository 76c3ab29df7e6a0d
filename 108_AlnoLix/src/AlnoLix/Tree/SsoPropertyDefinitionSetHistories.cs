/*
 * History collection whose CreateHistory asks the root's factory for an
 * SsoPropertyDefinitionSetHistory tied to the root and parent.
 */
namespace AlnoLix.Tree
{
    using System.Runtime.CompilerServices;

    public class SsoPropertyDefinitionSetHistories : HistoryCollectionBase<SsoPropertyDefinitionSetHistory>
    {
        protected override SsoPropertyDefinitionSetHistory CreateHistory() => 
            this.Root.Factory.CreateSsoPropertyDefinitionSetHistory(this.Root, this.Parent);
    }
}
