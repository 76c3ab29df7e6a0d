/*
 * Contract for DeepCopy; FilterBase implements it returning FilterBase copies.
 */
namespace QuaneRa.Executor.ListObjectModel
{
    public interface IDeepCopyObject<T>
    {
        T DeepCopy();
    }
}
