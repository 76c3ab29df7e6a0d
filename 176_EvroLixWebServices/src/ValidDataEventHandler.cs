/*
 * Declares the handler signature for events that pass a sender and a ValidDataEventArgs.
 */
namespace EvroLix.WebServices
{
    public delegate void HasValidDataEventHandler(object sender, ValidDataEventArgs e);
   
}
