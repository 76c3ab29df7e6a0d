/*
 * Before and after hooks around operations, separate for the server and client sides, each given
 * FrameworkBehaviorParameters.
 */
namespace ZalneZa.Common.Services
{
  public interface IFrameworkOperationAspects
  {
    void BeforeServerOperation(FrameworkBehaviorParameters parameters);
    void AfterServerOperation(FrameworkBehaviorParameters parameters);

    void BeforeClientOperation(FrameworkBehaviorParameters parameters);
    void AfterClientOperation(FrameworkBehaviorParameters parameters);
  }
}
