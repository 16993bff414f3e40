using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.WebPages;
using CaldeDor;
using CaldeDor.Extensions;

namespace CaldeDor.Web.MVC
{
    public static class MvcHelper
    {

        public static string ApplicationTitle { get; set; }
        public static string LandingPage { get; set; }
        public static string LandingController { get; set; }
        public static string GetDefaultUrl(this WebViewPage view)
        {
            // The ViewBag pair is used only when both values are set; otherwise the static landing
            // page and controller apply.
            if (view.ViewBag.DefaultPage != null && view.ViewBag.DefaultController != null)
            {
                return view.Url.Action(view.ViewBag.DefaultPage, view.ViewBag.DefaultController);
            }
            return view.Url.Action(LandingPage, LandingController);
        }
        public static System.Collections.Generic.List<string> GetPartialViewList(this ViewDataDictionary viewData)
        {
            object list;
            // The list is stored in ViewData, so later calls on the same ViewData get the same
            // instance; a non-list value under this key yields null.
            if (!viewData.TryGetValue("PartialViewList", out list))
            {
                list = new System.Collections.Generic.List<string>();
                viewData.Add("PartialViewList", list);
            }
            return list as System.Collections.Generic.List<string>;
        }
        public static string GetFileNameByPath(string webPath)
        {
            if (!webPath.IsNotNullOrEmpty())
            {
                return "";
            }
            // For "/Views/Shared/_Layout.cshtml", Substring keeps "/_Layout.cshtml" and the result
            // is "_Layout".
            return Path.GetFileNameWithoutExtension(webPath.Substring(webPath.LastIndexOf('/')));
        }
        public static string GetCompiledViewName(this IView view)
        {
            BuildManagerCompiledView compiledView = view as BuildManagerCompiledView;
            // Only views compiled through BuildManager expose a ViewPath; any other IView gives an
            // empty name.
            if (compiledView == null)
            {
                return "";
            }
            return GetFileNameByPath(compiledView.ViewPath);
        }
        public static string GetViewMasterName(this HtmlHelper helper)
        {
            string masterName = GetViewMasterName(helper.ViewContext.View);
            if (!string.IsNullOrEmpty(masterName))
            {
                return masterName;
            }
            var webPage = helper.ViewDataContainer as WebPageRenderingBase;
            if (webPage == null)
            {
                return "";
            }
            masterName = GetFileNameByPath(webPage.Layout);
            if (!string.IsNullOrEmpty(masterName))
            {
                return masterName;
            }
            string viewName = GetFileNameByPath(webPage.TemplateInfo.VirtualPath);
            // When the template path names the rendered view itself, it is not a layout, so an
            // empty name is returned.
            if (GetCompiledViewName(helper.ViewContext.View) == viewName)
            {
                return "";
            }
            return viewName;
        }
        public static string GetViewMasterName(this IView view)
        {
            string masterPath = "";
            // Only Razor and WebForms views carry a layout or master path; any other view leaves
            // the path empty, so the result is empty.
            if (view is RazorView)
            {
                masterPath = ((RazorView)view).LayoutPath;
            }
            else if (view is WebFormView)
            {
                masterPath = ((WebFormView)view).MasterPath;
            }
            return GetFileNameByPath(masterPath);
        }
        public static System.Web.HtmlString InputPartialView(this HtmlHelper helper, string viewName, object model = null)
        {
            // The name is recorded before rendering, and a repeated call adds the same name again.
            GetPartialViewList(helper.ViewContext.ViewData).Add(viewName);
            return helper.Partial(viewName, model);
        }

        public static string GetControllerName()
        {
            // The parameterless overloads read HttpContext.Current, so they need an active
            // request; a missing or non-string route value gives an empty string.
            object controllerName = System.Web.HttpContext.Current.Request.RequestContext.RouteData.Values["controller"];
            return controllerName as string ?? "";
        }
        public static string GetControllerName(this WebViewPage page)
        {
            object controllerName = page.ViewContext.RouteData.Values["controller"];
            return controllerName as string ?? "";
        }
        public static string GetActionName()
        {
            object actionName = System.Web.HttpContext.Current.Request.RequestContext.RouteData.Values["action"];
            return actionName as string ?? "";
        }
        public static string GetActionName(this WebViewPage page)
        {
            object actionName = page.ViewContext.RouteData.Values["action"];
            return actionName as string ?? "";
        }

        public static MvcForm BeginFormHttps(this HtmlHelper htmlHelper, string actionName, string controllerName)
        {
            var tagBuilder = new TagBuilder("form");
            var urlHelper = new UrlHelper(htmlHelper.ViewContext.RequestContext);
            // Local requests, and settings where UseHttps reports false, keep plain http. Giving a
            // protocol makes Action return an absolute URL, and the current route values are
            // carried into it.
            string protocol = htmlHelper.ViewContext.HttpContext.Request.IsLocal || !WebAppSettings.UseHttps(ConfigurationManager.AppSettings) ? "http" : "https";
            string url = urlHelper.Action(actionName, controllerName, htmlHelper.ViewContext.RouteData.Values, protocol);
            tagBuilder.MergeAttribute("action", url);
            tagBuilder.MergeAttribute("method", HtmlHelper.GetFormMethodString(FormMethod.Post), true);
            // Only the opening tag is written here; the returned MvcForm writes the closing tag
            // when it is disposed, so callers wrap it in a using block.
            htmlHelper.ViewContext.Writer.Write(tagBuilder.ToString(TagRenderMode.StartTag));
            return new MvcForm(htmlHelper.ViewContext);
        }

        public static string Copyright(int startYear, Type assemblyType, string companyName)
        {
            // A range "start-current" appears only when the current year is later than startYear;
            // otherwise startYear stands alone.
            int year = DateTime.Now.Year;
            string copyright = SpecialSymbols.CopyrightSign + SpecialSymbols.NBSP +
                (year > startYear
                    ? startYear + "-" + year
                    : startYear.ToString(CultureInfo.InvariantCulture)) + SpecialSymbols.NBSP + companyName;
            string version = "Version" + SpecialSymbols.NBSP + System.Reflection.Assembly.GetAssembly(assemblyType).GetName().Version;
            return version + SpecialSymbols.NBSP + copyright;

        }

        public static string GetTitle(this WebViewPage page, string separator = "-")
        {
            // With Title "Home", the default separator and ApplicationTitle "Shop", the result is
            // "Home - Shop"; a null Title gives ApplicationTitle alone.
            return page.ViewBag.Title == null ? ApplicationTitle : page.ViewBag.Title + (" " + separator + " ") + ApplicationTitle;
        }
    }
}
