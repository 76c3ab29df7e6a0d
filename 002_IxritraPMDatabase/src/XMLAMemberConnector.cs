/// <summary>
/// Declares three private string fields, all initialized empty, and a constructor that takes a
/// connection string.
/// </summary>
public class XMLAMemberConnector
{
		
	private string _adomdConnString = string.Empty;
	private string _serverName = string.Empty;
	private string _oledbConnString = string.Empty;
	
	public XMLAMemberConnector(string adomdConnectionString)
	{
	}	
}
