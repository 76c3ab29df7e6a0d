/*
 * Pairs a value with its caption, and ToString returns the caption for display.
 */
namespace EltaNor.ObjectProperties.Common
{
    public class Item<T>
    {
        public T Value { get; set; }
        public string Caption { get; set; }

        public override string ToString()
        {
            return Caption;
        }
    }
}
