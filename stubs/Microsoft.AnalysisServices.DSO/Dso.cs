// Stand-in for the DSO CLR wrapper (Decision Support Objects of Analysis Services 2000, a Windows COM
// library): the members the suite calls. There is no Analysis Services 2000 server here, so Connect
// fails as DSO does when the server cannot be reached.
using System.Runtime.InteropServices;

namespace DSO
{
	public class Server
	{
		public string Name { get; private set; }

		public void Connect(string serverName)
		{
			Name = serverName;
			throw new COMException("Cannot connect to the repository. Analysis server: " + serverName + ".", unchecked((int)0x80040014));
		}

		public void CloseServer() { }
	}
}
