using EltaNor.Common.Exceptions;
using AlnoLix.ObjectModel;

namespace EltaNor.Common
{
    // Represents the root of an object model cascade. It is used
    // to work with IDWLoader instances or to assign / get
    // default IDWLoader instance.
    public interface IObjectModelRoot : IReportingServiceProvider
    {
        // Returns the collection of all COSs
        ICommonObjectStores CommonObjectStores { get; }

        // Returns the info related to the engine's application info (name,
        // version, ...)
        IApplicationInfo ApplicationInfo { get; }

        // Returns the application's logging service
        IApplicationLog ApplicationLog { get; }

        // Returns the application-wide message stack instance
        IMessageStack MessageStack { get; }

        // Returns the formula evaluator instance
        IFormulaEvaluator FormulaEvaluator { get; }

        // Returns the formula parser instance
        IFormulaParser FormulaParser { get; }

        // Returns the version service instance
        IVersionService VersionService { get; }
    }
}
