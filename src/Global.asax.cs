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
    }
}
