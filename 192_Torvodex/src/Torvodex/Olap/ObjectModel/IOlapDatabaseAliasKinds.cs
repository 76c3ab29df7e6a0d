namespace Torvodex.Olap.ObjectModel
{
	/// <summary>
	/// OLAP connections to Analysis Services, TM1 and MPC servers: an OLAP alias each.
	/// </summary>
	public interface IASDatabaseAlias : IOlapDatabaseAlias { }
	public interface ITM1DatabaseAlias : IOlapDatabaseAlias { }
	public interface IMPCDatabaseAlias : IOlapDatabaseAlias { }
}
