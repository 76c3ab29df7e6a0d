/*
 * Exception adding no message text of its own, so Message is whatever WSException provides.
 */
namespace EvroLix.WebServices
{
    public class CommandResultContainsErrorException:WSException
    {


        public CommandResultContainsErrorException()
            : base()
        {
        }
    }
}
