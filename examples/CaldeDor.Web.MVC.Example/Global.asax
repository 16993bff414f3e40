<%@ Application Inherits="CaldeDor.Web.MVC.Example.MvcApplication" %>
