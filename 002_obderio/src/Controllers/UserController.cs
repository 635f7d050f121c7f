/*
 * Serves the embedded home page. It also returns, as JSON allowed over GET, the result of a
 * product update check run with a fixed product name and version.
 */
#region

using System.Threading.Tasks;
using System.Web.Mvc;
using ixrinia.Utilities;

#endregion

namespace obderio.Controllers
{
    public class UserController : Controller
    {
        public ActionResult Home()
        {
            return View("HomeEmbedded");
        }
        public async Task<JsonResult> GetLatestProductUpdate()
        {
            var helper = new ProductUpdateHelper();
            var update = await helper.CheckForUpdatesAsync("NewobdeRio", "1.0.54952.54952");
            return Json(update, JsonRequestBehavior.AllowGet);
        } 
    }
}
