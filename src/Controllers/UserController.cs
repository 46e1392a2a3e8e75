/*
 * Renders the default view for the HomePage action, passing no model.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace CAS.Controllers
{
    public class UserController : Controller
    {
        public ActionResult HomePage()
        {
            return View();
        }
    }
}
