using System.Collections.Specialized;
using System.Configuration;

namespace CaldeDor
{
    public static class DraririxConfig
    {
        public static NameValueCollection AppSettings
        {
            get { return ConfigurationManager.AppSettings; }
        }
    }
}
