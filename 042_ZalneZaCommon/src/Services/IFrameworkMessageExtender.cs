/*
 * Adds custom headers to messages. AppliesTo decides whether an extender takes part with the given
 * parameters. Readers take XML through an XmlLoader. Writers receive an XmlDictionaryWriter plus a
 * context object of the type GetMessageContext returns.
 */
using System.Xml;
using ZalneZa.Common.Xml;

namespace ZalneZa.Common.Services
{
  public interface IFrameworkMessageExtender
  {
    bool AppliesTo(FrameworkBehaviorParameters parameters);
    object GetMessageContext(FrameworkBehaviorParameters parameters);

    void ReadRequestCustomHeader(XmlLoader loader, FrameworkBehaviorParameters parameters);
    void WriteResponseCustomHeader(XmlDictionaryWriter writer, FrameworkBehaviorParameters parameters, object messageContext);

    void ReadResponseCustomHeader(XmlLoader loader, FrameworkBehaviorParameters parameters);
    void WriteRequestCustomHeader(XmlDictionaryWriter writer, FrameworkBehaviorParameters parameters, object messageContext);
  }
}
