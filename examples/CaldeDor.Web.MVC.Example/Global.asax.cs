/*
 * On application start, this sets MvcHelper's title, landing page and landing controller, then
 * maps a single controller/action route with no defaults.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace CaldeDor.Web.MVC.Example
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            MvcHelper.ApplicationTitle = "CaldeDor Example";
            MvcHelper.LandingPage = "Index";
            MvcHelper.LandingController = "Home";
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}");
        }
    }
}
