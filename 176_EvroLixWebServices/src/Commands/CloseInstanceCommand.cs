/*
 * Identifies the instance-closing command through its command id alone.
 */
namespace EvroLix.WebServices.Commands
{
    public class CloseInstanceCommand : InstanceDependantCommand
    {
        public CloseInstanceCommand()
        {
            m_sCommandId = "CloseInstance";
        }
    }
}
