/*
 * Declares string lookups by name, with an optional culture argument or string parameters.
 */
using System;

namespace QuateTo.Resources
{
    public interface IUICultureResourceManager
    {
        String GetString(String Name);
        String GetString(String Name, String Culture);
        String GetStringWithReplace(String ID, params String[] strParameters);
    }
}
