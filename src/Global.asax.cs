using System.Web.Mvc;
using System.Web.Routing;

namespace sybevan
{
    public partial class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            // Areas are registered before the routes, so area routes are matched first.
            AreaRegistration.RegisterAllAreas();
            RegisterRoutes(RouteTable.Routes);
        }

        // The application has no MVC controllers: pages are served as files, so no route is mapped.
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.Ignore("{resource}.axd/{*pathInfo}");
        }
    }
}
