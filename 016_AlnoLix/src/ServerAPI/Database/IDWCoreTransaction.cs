/*
 * Declares transaction control shared by data objects and connectors: begin, optionally over named
 * objects, commit, rollback and state queries.
 */
namespace AlnoLix.ServerAPI.Database
{
    public interface IDWCoreTransaction
    {
	    void BeginTransaction();
	    void BeginTransaction(string[] ObjectNames);
	    void CommitTransaction();
	    void RollbackTransaction();
		bool InTransaction();
		bool InnerTransactionRollbacked();
    }
}
