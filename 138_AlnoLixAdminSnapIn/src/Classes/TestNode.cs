/*
 * Holds a reference to the RootNode passed to its constructor; it defines no other members or
 * behaviour.
 */
using Ironring.Management.MMC;
using AlnoLix.Resource;
using QuateTo.Resources;
using QuateTo.Tools;
using System.Windows.Forms;
using AlnoLix.Tools;


namespace AlnoLix.Admin.SnapIn.Classes
{
	public class TestNode
	{
        private RootNode m_refRootNode;

		public TestNode(RootNode rootNode)
		{
			m_refRootNode = rootNode;
        }
    }
}
