/*
 * Turns the UseHttps app setting into a flag; a missing or unparsable value gives false.
 */
using System.Collections.Specialized;

namespace CaldeDor.Web
{
    public static class WebAppSettings
    {
        public static bool UseHttps(NameValueCollection appSettings)
        {
            bool useHttps;
            return bool.TryParse(appSettings["UseHttps"], out useHttps) && useHttps;
        }
    }
}
