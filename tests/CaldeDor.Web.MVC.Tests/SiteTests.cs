using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Hosting;
using Xunit;

namespace CaldeDor.Web.MVC.Tests
{
    public class Runner : MarshalByRefObject
    {
        /// <summary>
        /// The default loopback address gives the local case; the HTTPS form test passes another
        /// address so that https appears.
        /// </summary>
        public string Render(string page, string query = "", string remoteAddress = "127.0.0.1")
        {
            var writer = new StringWriter();
            HttpRuntime.ProcessRequest(new Request(page, query, writer, remoteAddress));
            return WebUtility.HtmlDecode(writer.ToString());
        }
    }

    class Request : SimpleWorkerRequest
    {
        private readonly string remoteAddress;

        public Request(string page, string query, TextWriter writer, string remoteAddress) : base(page, query, writer)
        {
            this.remoteAddress = remoteAddress;
        }

        public override string GetRemoteAddress()
        {
            return remoteAddress;
        }
    }

    public class SiteTests
    {
        /// <summary>
        /// Climbs five folders from the test output directory to the example project, so it breaks
        /// if the build output location changes.
        /// </summary>
        private static readonly string Site = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../examples/CaldeDor.Web.MVC.Example"));
        /// <summary>
        /// Static, so one hosted site serves every test.
        /// </summary>
        private static readonly Runner Runner = CreateRunner();

        private static Runner CreateRunner()
        {
            string assembly = typeof(Runner).Assembly.Location;
            // ApplicationHost loads Runner from the site's bin folder, so the test assembly is
            // copied there first, overwriting any earlier copy.
            File.Copy(assembly, Path.Combine(Site, "bin", Path.GetFileName(assembly)), true);
            return (Runner)ApplicationHost.CreateApplicationHost(typeof(Runner), "/", Site);
        }

        [Fact]
        public void TitleIsThePageTitleAndTheApplicationTitle()
        {
            Assert.Contains("<title>Hi - CaldeDor Example</title>", Runner.Render("Home/Index", "title=Hi"));
            Assert.Contains("<title>CaldeDor Example</title>", Runner.Render("Home/Index"));
        }

        [Fact]
        public void LandingLinkIsThePageDefaultElseTheLandingPage()
        {
            Assert.Contains("<a href=\"/Home/Index\">Home</a>", Runner.Render("Home/Index"));
            Assert.Contains("<a href=\"/Home/About\">Home</a>", Runner.Render("Home/About"));
        }

        [Fact]
        public void PartialViewsRenderTheirModelAndAreListedInOrder()
        {
            string html = Runner.Render("Home/Index");
            Assert.Contains("Partial: first", html);
            Assert.Contains("Partial: second", html);
            Assert.Contains("Partial views: _Item, ~/Views/Home/_Item.cshtml", html);
        }

        [Fact]
        public void LayoutAndViewNamesHaveNoFolderOrExtension()
        {
            Assert.Contains("Layout: _Layout, _Layout; view: Index, Index", Runner.Render("Home/Index"));
        }

        [Fact]
        public void RouteNamesAreTheCurrentControllerAndAction()
        {
            Assert.Contains("Route: Home/About, Home/About", Runner.Render("Home/About"));
        }

        [Fact]
        public void HttpsFormPostsToTheActionOverHttpsOnlyFromAnotherHost()
        {
            Assert.Contains("<form action=\"http://127.0.0.1/Home/Index\" method=\"post\">", Runner.Render("Home/About"));
            Assert.Contains("<form action=\"https://127.0.0.1/Home/Index\" method=\"post\">", Runner.Render("Home/About", "", "203.0.113.7"));
        }

        [Fact]
        public void CopyrightGivesVersionAndYears()
        {
            int year = DateTime.Now.Year;
            // The rendered text joins the version and the year range with non-breaking spaces,
            // running from 2019 to the current year.
            Assert.Contains("Version\u00A01.0.0.0\u00A0\u00A9\u00A02019-" + year + "\u00A0CaldeDor", Runner.Render("Home/Index"));
            // Passing the current year gives a single year, so the sign is followed directly by
            // that year.
            Assert.EndsWith("\u00A9\u00A0" + year + "\u00A0CaldeDor", MvcHelper.Copyright(year, typeof(MvcHelper), "CaldeDor"));
        }

        [Fact]
        public void UseHttpsOnlyWhenTheSettingReadsTrue()
        {
            Assert.True(WebAppSettings.UseHttps(new NameValueCollection { { "UseHttps", "true" } }));
            // "yes" does not parse as a bool and a missing key reads as null, so both give false.
            Assert.False(WebAppSettings.UseHttps(new NameValueCollection { { "UseHttps", "yes" } }));
            Assert.False(WebAppSettings.UseHttps(new NameValueCollection()));
        }
    }
}
