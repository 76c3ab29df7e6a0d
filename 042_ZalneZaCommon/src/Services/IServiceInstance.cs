/*
 * One service instance: numeric identity, its farm and its id.
 */
namespace ZalneZa.Common.Services
{
  public interface IServiceInstance
  {
    int Identity { get; }
    IFarm Farm { get; }
    ObjectId Id { get; }
  }
}
