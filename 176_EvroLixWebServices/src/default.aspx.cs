namespace EvroLix.WebServices
{
}
