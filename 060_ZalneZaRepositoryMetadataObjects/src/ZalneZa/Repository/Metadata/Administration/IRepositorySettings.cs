/*
 * Three settable repository timeouts covering inactivity, activation and transactions, plus a Save
 * method.
 */
using System;

namespace ZalneZa.Repository.Metadata.Administration
{
    public interface IRepositorySettings
    {
        TimeSpan InactiveRepositoryTimeout { get; set; }

        TimeSpan InactiveRepositoryActivationTimeout { get; set; }

        TimeSpan TransactionTimeout { get; set; }

        void Save();
    }
}
