/*
 * Shows the embedded settings page for the index action.
 */
#region

using System.Web.Mvc;

#endregion

namespace obderio.Controllers
{
    public class SettingsController : Controller
    {
        public ActionResult Index()
        {
            return View("IndexEmbedded");
        }
    }
}
