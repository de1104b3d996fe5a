// Stand-in for System.Web.Hosting.HostingEnvironment with the two members CPService calls. Under Mono the
// framework's MapPath answers only from HttpContext.Current, which is null on the thread where WCF runs an
// operation, so MapPath returned null there; here a "~/..." path is mapped under the web root that
// HttpRuntime.AppDomainAppPath gives. Compiled into the service's assembly (see EltaNor.csproj).
using System.IO;

namespace System.Web.Hosting
{
    public static class HostingEnvironment
    {
        public static string ApplicationPhysicalPath
        {
            get { return HttpRuntime.AppDomainAppPath; }
        }

        public static string MapPath(string virtualPath)
        {
            return Path.Combine(ApplicationPhysicalPath, virtualPath.TrimStart('~', '/'));
        }
    }
}
