/*
 * Writes a metadata response; IMetaDataRequest.GetResponseCreator hands out instances.
 */
namespace EvroLix.WebServices.Handlers
{
  internal interface IMetaDataResponseWriter
  {
    void Write();
    string ResponseParameterName { get; }
  }
}
