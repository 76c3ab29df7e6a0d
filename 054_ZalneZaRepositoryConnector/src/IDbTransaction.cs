/*
 * A transaction contract with only commit and rollback, separate from System.Data's
 * IDbTransaction.
 */
namespace ZalneZa.Repository.Connector
{
  public interface IDbTransaction
  {
    void CommitTransaction();

    void RollbackTransaction();
  }
}
