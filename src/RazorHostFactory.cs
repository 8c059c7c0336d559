using System.Web.Mvc;
using System.Web.WebPages.Razor;

namespace TelerikMvcApplication3
{
    /// <summary>
    /// The Razor host of Views/Web.config. Razor imports System.Web.Helpers into every view, and
    /// Mono has no such assembly; the views use none of it.
    /// </summary>
    public class RazorHostFactory : MvcWebRazorHostFactory
    {
        public override WebPageRazorHost CreateHost(string virtualPath, string physicalPath)
        {
            var host = base.CreateHost(virtualPath, physicalPath);
            host.NamespaceImports.Remove("System.Web.Helpers");
            return host;
        }
    }
}
