namespace EltaNor.DatabaseObjectModel.Relational
{
    /// <summary>
    /// A relational database: connects and disconnects through a relational driver connection.
    /// </summary>
    public interface IRelationalDatabase : IDatabase
    {
    }
}
