// Stand-in for the patterns & practices SharePoint Guidance library (Microsoft.Practices.SharePoint.Common,
// namespace Configuration): configuration kept in the farm's property bag.
using Microsoft.SharePoint.Administration;

namespace Microsoft.Practices.SharePoint.Common.Configuration
{
    public interface IConfigManager
    {
        T GetFromPropertyBag<T>(string key);

        void SetInPropertyBag(string key, object value);
    }

    public class ConfigManager : IConfigManager
    {
        public T GetFromPropertyBag<T>(string key)
        {
            object value = SPFarm.Local.Properties[key];
            return value is T ? (T)value : default(T);
        }

        public void SetInPropertyBag(string key, object value)
        {
            SPFarm.Local.Properties[key] = value;
            SPFarm.Local.Update();
        }
    }
}
