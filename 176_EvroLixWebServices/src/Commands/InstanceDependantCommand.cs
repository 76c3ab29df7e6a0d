/*
 * Command base that writes its escaped instance id into the InstanceId attribute of the
 * session_key node in place of the base default -1; the id starts as 0 and can be changed through
 * InstanceId before the XML is built.
 */
using System.Security;
using System.Text;

namespace EvroLix.WebServices.Commands
{
	public abstract class InstanceDependantCommand : Command
	{
		#region C'tor / D'tor
		protected InstanceDependantCommand() : base()
		{
			m_sInstanceId = "0";
		}
		#endregion
		
		protected override void OnWriteInstanceIdAttribute(ref StringBuilder buffer)
		{
			buffer.Append(SecurityElement.Escape(m_sInstanceId));
		}

        #region Attributes

        // m_sInstanceId
        protected string m_sInstanceId;
        public string InstanceId
        {
            get
            {
                return m_sInstanceId;
            }
            set
            {
                m_sInstanceId = value;
            }
        }
        #endregion
    }
}
