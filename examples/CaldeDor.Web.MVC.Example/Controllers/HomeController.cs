/*
 * Index stores the optional title in ViewBag and renders the Index view inside _Layout; About sets
 * a default page and controller, then reuses Index without a title.
 */
using System.Web.Mvc;

namespace CaldeDor.Web.MVC.Example.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index(string title)
        {
            ViewBag.Title = title;
            return View("Index", "_Layout");
        }

        public ActionResult About()
        {
            ViewBag.DefaultPage = "About";
            ViewBag.DefaultController = "Home";
            return Index(null);
        }
    }
}
