/*
 * Driver kinds with Unknown at -1, so a default-valued field reads as the first driver, value 0,
 * not Unknown.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	public enum AleaDriver
	{
		Unknown = -1,

		ODBO = 0,
		Native,
		XMLA
	}

	public enum DatalinkDriver
	{
		Unknown = -1,
		QueryAnalysis = 0,
		Evolve
	}

	public enum OlapDriver
	{
		Unknown = -1,
		ODBO = 0,
		XMLA
	}

	public enum RelationalDriver
	{
		Unknown = -1,
		ODBC = 0,
		OLEDB,
		ADONET,
		Custom,
		Olap
	}
}
