// Stands in for the Agora engine's user-interface library (Agora.CommonUI): the reference
// provider the DataLink driver (022) derives from, written from its calls.
namespace Agora.CommonUI
{
    /// <summary>A named reference whose value the query designer substitutes.</summary>
    public class CommonUIReference
    {
        public CommonUIReference(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public object Value { get; set; }
    }

    /// <summary>Resolves the references a query names.</summary>
    public abstract class CommonUIReferenceProvider
    {
        public abstract CommonUIReference GetReference(string name);
    }
}
