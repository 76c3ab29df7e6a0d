using System.Data.Common;
using System.Dynamic;
using System.Linq.Expressions;
using ZalneZa.Common.Threading;

namespace ZalneZa.Common.Xml
{
    /// <summary>
    /// A delegate that sets a member value of <typeparamref name="T" />.
    /// </summary>
    /// <typeparam name="T">Any type that has a member that can be set via this delegate.</typeparam>
    /// <param name="value">The value to which the underlying member will be assigned.</param>
    public delegate void SetValue<in T>(T value);
}
