/*
 * Shares one T per user context, stored in UserContext under a key made once per closed generic
 * type and fetched or created through Current.
 */
using System;
using ZalneZa.Common.Utils;

namespace ZalneZa.Common.Application
{
    public abstract class UserContextObject<T>
        : EasyDispose
        where T : new()
    {
        private static string _contextKey = ObjectId.NewId().ToString();
        /// <summary>
        /// For value types default(T) is returned, e.g. 0 for int; otherwise a new T is
        /// constructed.
        /// </summary>
        private static Func<T> t = () => default(T) != null
                                             ? default(T)
                                             : Activator.CreateInstance<T>();

        public static T Current
        {
            get
            {
                return UserContext.GetOrAddContextObject(_contextKey, t);
            }
        }
        
        public void Destroy()
        {
            Dispose();
            UserContext.RemoveContextObject(_contextKey);
        }
    }
}
