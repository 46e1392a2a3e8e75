/*
 * Serves the public site pages, the login, and two registration flows backed by the
 * Database1Entities3 context. VerifyLogin looks up a user by exact username and password, stores
 * that user in session, and redirects by role. Submit_Result and Submit_Data each save a User row
 * first, then a profile row pointing at that user's Id, and send the visitor to the login page.
 * Both pass the requested role through RegistrationRole, so a signup cannot create an admin
 * account. CheckUserName answers a JSON lookup of whether a username is already taken.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using CAS.Models;

namespace CAS.Controllers
{
    public class HomeController : Controller
    {
        // GET: Home
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult AboutUs()
        {
            return View();
        }

        public ActionResult OurWork()
        {
            return View();
        }

        public ActionResult Contact()
        {
            return View();
        }

        public ActionResult GoToLogin()
        {
            return View();
        }
        /// <summary>
        /// Reads Username and Password from the request and matches both exactly against the Users
        /// table; the first matching row is used.
        /// </summary>
        [HttpPost]
        public ActionResult VerifyLogin()
        {
            Database1Entities3 DB = new Database1Entities3();
            String uName = Request["Username"];
            String pass = Request["Password"];
            User ad = DB.Users.Where(x => x.Username.Equals(uName) && x.Password.Equals(pass)).FirstOrDefault();
            if (ad != null)
            {
                // Only the spellings User/user and Admin/admin are recognised; any other Roll
                // value, such as USER, skips both branches and redisplays the login view with no
                // error message set.
                if (ad.Roll == "User" || ad.Roll == "user")
                {

                    // The whole User object, its Id and its Username are each stored under their
                    // own session key, the same way for both roles.
                    Session["u"] = ad;
                    Session["Id"] = ad.Id;
                    Session["Username"] = ad.Username;
                    return RedirectToAction("../User/HomePage");
                }
                else if (ad.Roll == "Admin" || ad.Roll == "admin")
                {
                    Session["u"] = ad;
                    Session["Id"] = ad.Id;
                    Session["Username"] = ad.Username;
                    return RedirectToAction("../Admin/Index");
                }
            }
            else
            {
                ViewBag.error = "Username and password is incorrect.";
            }
            return View();
        }

        public ActionResult GoToRegistration()
        {
            return View();
        }

        /// <summary>
        /// Saves nothing; it only sends the visitor back to Index.
        /// </summary>
        public ActionResult AddAdmin()
        {

            return RedirectToAction("Index");
        }

        /// <summary>
        /// Passes the chosen membership and today's date to the registration view through ViewBag.
        /// </summary>
        public ActionResult Business_Profile_Reg(String mem)
        {

            ViewBag.membership = mem;
            ViewBag.date = DateTime.Today;
            return View();
        }

        /// <summary>
        /// Registers a business account in two saves: the User row is saved first so the database
        /// assigns its Id, then a Business_Profile is saved carrying that Id as User_ID.
        /// </summary>
        [HttpPost]
        public ActionResult Submit_Result()
        {

            Database1Entities3 DB = new Database1Entities3();
            Business_Profile ad = new Business_Profile();

            String uName = Request["Username"];
            String fname = Request["FName"];
            String lname = Request["LName"];
            String email = Request["Email"];
            String password = Request["Password"];
            String Org_Name = Request["Org_Name"];
            String Address = Request["Address"];
            String Contact = Request["Contact"];
            String Country = Request["Country"];
            String Zip = Request["PostalCode"];
            String paymentMethod = Request["PaymentMethod"];
            String accountNo = Request["AccountNo"];
            String accountHolder = Request["AccountHolder"];
            String cardno = Request["CardNo"];
            String nameOnCard = Request["NameOnCard"];
            String expDate = Request["ExpirationDate"];
            // Roll comes from the form, but RegistrationRole turns any spelling of Admin into User
            // before it is stored on either row.
            String role = RegistrationRole(Request["Roll"]);

           
                User user = new User();
                user.Username = uName;
                user.Password = password;
                user.Roll = role;
                DB.Users.Add(user);
                DB.SaveChanges();
            
            ad.Username = uName;
            ad.FName = fname;
            ad.LName = lname;
            ad.Password = password;
            ad.Email = email;
            ad.Membership = Request["Membership"];
            ad.Org_Name = Org_Name;
            ad.CreationDate = Request["CreationDate"];
            ad.Address = Address;
            ad.Country = Country;
            ad.PostalCode = Zip;
            ad.Contact = Contact;
            ad.PaymentMethod = paymentMethod;
            ad.AccountNo = accountNo;
            ad.AccountHolder = accountHolder;
            ad.CardNo = cardno;
            ad.NameOnCard = nameOnCard;
            ad.ExpirationDate = expDate;
            ad.Roll = role;

            // Re-reads the user just saved, by the Id filled in by the first SaveChanges, to link
            // the profile to it.
            User u = DB.Users.Where(x => x.Id == user.Id).First();
            if (u != null)
            {
                ad.User_ID = u.Id;
            }

            DB.Business_Profile.Add(ad);
            DB.SaveChanges();
            return RedirectToAction("../Home/GoToLogin");
        }

        /// <summary>
        /// Returns true when the username already exists and false when it is free; AllowGet lets
        /// the JSON answer be served to GET requests.
        /// </summary>
        public JsonResult CheckUserName()
        {

            var userName = Request["Username"];

            Database1Entities3 DB = new Database1Entities3();
           
            var UserNameExist = DB.Users.Where(x => x.Username == userName).FirstOrDefault();

            if (UserNameExist != null)
            {
                return Json(true, JsonRequestBehavior.AllowGet);
            }
            else
            {
                return Json(false, JsonRequestBehavior.AllowGet);
            }
        }

        public ActionResult Public_Profile_Reg(String mem)
        {

            ViewBag.membership = mem;
            ViewBag.date = DateTime.Today;
            return View();
        }

        /// <summary>
        /// Same two-step save as Submit_Result, but for a Public_Profile, which has no organisation
        /// or payment fields.
        /// </summary>
        public ActionResult Submit_Data(String mem)
        {
            Database1Entities3 DB = new Database1Entities3();
            Public_Profile ad = new Public_Profile();

            String uName = Request["Username"];
            String fname = Request["FName"];
            String lname = Request["LName"];
            String email = Request["Email"];
            String password = Request["Password"];
            String Org_Name = Request["Org_Name"];
            String Address = Request["Address"];
            String Contact = Request["Contact"];
            String Country = Request["Country"];
            String Zip = Request["PostalCode"];
            String role = RegistrationRole(Request["Roll"]);

            User user = new User();
            user.Username = uName;
            user.Password = password;
            user.Roll = role;
            DB.Users.Add(user);
            DB.SaveChanges();

            ad.Username = uName;
            ad.FName = fname;
            ad.LName = lname;
            ad.Password = password;
            ad.Email = email;
            ad.Membership = Request["Membership"];
            ad.CreationDate = Request["CreationDate"];
            ad.Address = Address;
            ad.Country = Country;
            ad.PostalCode = Zip;
            ad.Contact = Contact;
            ad.Roll = role;

            User u = DB.Users.Where(x => x.Id == user.Id).First();
            if (u != null)
            {
                ad.User_ID = u.Id;
            }

            DB.Public_Profile.Add(ad);
            DB.SaveChanges();
            return RedirectToAction("../Home/GoToLogin");
        }

        /// <summary>
        /// For example, Admin, admin or ADMIN yield User, while User, any other value or null are
        /// returned unchanged, so only the admin role is blocked at signup.
        /// </summary>
        private static String RegistrationRole(String requested)
        {
            if (String.Equals(requested, "Admin", StringComparison.OrdinalIgnoreCase))
            {
                return "User";
            }
            return requested;
        }

        public ActionResult PostAd()
        {
            return View();
        }

        public ActionResult Upload()
        {
            return View();
        }

        public ActionResult ABC()
        {
            return View();
        }
    }
}
