/*
 * Runs database-specific work chosen by the configured provider. A subclass overrides the hooks it
 * needs, and Execute calls Before, then the single hook matching the provider, then After. If no
 * provider is available, only NoProvider runs. Execute returns the instance so a typed Cast can
 * follow.
 */
using System;
using ZalneZa.Common.Database;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Console.Common.Database
{
    public abstract class DbProviderTask
    {
        private readonly IDbProviderProvider _provider;

        /// <summary>
        /// Builds the provider from the job's arguments; both constructors reject null.
        /// </summary>
        protected DbProviderTask(IArgumentProvider jobArguments)
        {
            ArgumentValidator.IsNotNull(nameof(jobArguments), jobArguments);

            _provider = KnownDbProviderProviders.Create(jobArguments);
        }

        protected DbProviderTask(IDbProviderProvider provider)
        {
            ArgumentValidator.IsNotNull(nameof(provider), provider);

            _provider = provider;
        }

        /// <summary>
        /// Yields null, after a red console message, when this instance is not a T.
        /// </summary>
        public T Execute<T>() where T : DbProviderTask
        {
            return Execute().Cast<T>();
        }

        public DbProviderTask Execute()
        {
            ProviderType provider;

            // A failed TryGet skips Before, After and every provider hook.
            if (_provider.TryGet(out provider))
            {
                Before();

                switch (provider)
                {
                    case ProviderType.Oracle:
                        Oracle();
                        break;

                    case ProviderType.SqlServer:
                        SqlServer();
                        break;

                    case ProviderType.PostgreSql:
                        PostgreSql();
                        break;

                    // This throws after Before has run, so After is not called.
                    default:
                        throw new CommonConsoleException(GetType(),
                            "Unsupported value '{0}' of type {1}", provider, typeof(ProviderType).Name);
                }

                After();
            }
            else
            {
                NoProvider();
            }

            return this;
        }

        public T Cast<T>() where T : DbProviderTask
        {
            // A failed cast gives null rather than throwing; the caller receives that null and
            // must check it.
            var result = this as T;

            if (result == null)
            {
                System.Console.ForegroundColor = ConsoleColor.Red;
                System.Console.WriteLine("Failed to cast type '{0}' to '{1}'", GetType().Name, typeof(T).Name);
                System.Console.ResetColor();
            }

            return result;
        }

        protected virtual void Before()
        {
        }

        protected virtual void SqlServer()
        {
        }

        protected virtual void Oracle()
        {
        }

        protected virtual void PostgreSql()
        {
        }

        protected virtual void After()
        {
        }

        protected virtual void NoProvider()
        {
        }
    }
}
