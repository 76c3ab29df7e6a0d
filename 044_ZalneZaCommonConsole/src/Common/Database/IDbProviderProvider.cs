using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Database;

namespace ZalneZa.Common.Console.Common.Database
{
    /// <summary>
    /// Source of the database provider a task runs for.
    /// </summary>
    public interface IDbProviderProvider
    {
        bool TryGet(out ProviderType provider);
    }

    /// <summary>
    /// Called by <see cref="DatabaseArgumentsAdjuster"/> after the arguments are adjusted for the chosen provider.
    /// </summary>
    public interface IDbProviderCallback
    {
        void OnSqlServer(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs);

        void OnOracle(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs);

        void OnPostgreSql(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs);
    }

    /// <summary>
    /// The provider sources: the job's provider argument, or a fixed provider.
    /// </summary>
    public static class KnownDbProviderProviders
    {
        public static IDbProviderProvider Create(IArgumentProvider jobArguments)
        {
            return new ArgumentProviderType(jobArguments);
        }

        public static IDbProviderProvider Create(ProviderType provider)
        {
            return new FixedProviderType(provider);
        }

        private sealed class ArgumentProviderType : IDbProviderProvider
        {
            private readonly IArgumentProvider _arguments;

            internal ArgumentProviderType(IArgumentProvider arguments)
            {
                _arguments = arguments;
            }

            public bool TryGet(out ProviderType provider)
            {
                DbProviderArg arg;
                bool found = _arguments.TryGetArgument(out arg);
                provider = found ? arg.FirstItem : default(ProviderType);
                return found;
            }
        }

        private sealed class FixedProviderType : IDbProviderProvider
        {
            private readonly ProviderType _provider;

            internal FixedProviderType(ProviderType provider)
            {
                _provider = provider;
            }

            public bool TryGet(out ProviderType provider)
            {
                provider = _provider;
                return true;
            }
        }
    }
}
