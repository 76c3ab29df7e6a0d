/*
 * Event argument classes that pass a transaction to handlers of the transaction events, plus the
 * exception when one fails; values are fixed at construction since the setters are private.
 */
namespace ZalneZa.Repository.Connector
{
  using System;

  public class TransactionEventArgs : EventArgs
  {
    public TransactionEventArgs(IDbTransaction transaction)
    {
      this.Transaction = transaction;
    }

    public IDbTransaction Transaction { get; private set; }
  }

  public class TransactionFailedEventArgs : EventArgs
  {
    public TransactionFailedEventArgs(IDbTransaction transaction, Exception exception)
    {
      this.Transaction = transaction;
      this.Exception = exception;
    }

    public IDbTransaction Transaction { get; private set; }

    public Exception Exception { get; private set; }
  }
}
