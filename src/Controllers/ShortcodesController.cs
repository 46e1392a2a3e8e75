/*
 * Serves the Shortcodes Index view without passing it any data.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace CAS.Controllers
{
    public class ShortcodesController : Controller
    {
        
        public ActionResult Index()
        {
            return View();
        }
    }
}
