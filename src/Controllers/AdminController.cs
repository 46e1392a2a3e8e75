/*
 * Serves admin-only pages that list, edit and delete business and public profiles together with
 * their linked User rows, delete advertisements, and add or remove subcategories under parent
 * categories. Before any action runs, OnActionExecuting checks the User kept in session and swaps
 * the result for a redirect to the login action unless its role is Admin or admin. Each action
 * builds its own Database1Entities3 context, so the session is the only state shared between
 * requests. Edits and deletes end by redirecting to the matching list action, and ViewCategories
 * forwards to ViewDetails.
 */
using CAS.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.SqlClient;
using System.Data;
using System.Data.Entity;

namespace CAS.Controllers
{
    public class AdminController : Controller
    {
        /// <summary>
        /// Runs before every action of this controller, and setting filterContext.Result stops the
        /// action from executing. The role match is exact apart from the two spellings, so a
        /// missing session user or a role of "ADMIN" is redirected.
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            User u = Session["u"] as User;
            if (u == null || !(u.Roll == "Admin" || u.Roll == "admin"))
            {
                filterContext.Result = RedirectToAction("../Home/GoToLogin");
            }
        }

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult AdminProfile()
        {
            return RedirectToAction("Index");
        }

        /// <summary>
        /// ToList loads every business profile before the view renders.
        /// </summary>
        public ActionResult ViewBusinessUsers()
        {
            Database1Entities3 db = new Database1Entities3();
            var list = db.Business_Profile.ToList();
            return View(list);
        }

        public ActionResult EditBusinessUser(int id)
        {
            Database1Entities3 db = new Database1Entities3();
            // First throws InvalidOperationException when no profile has this id.
            Business_Profile bp = db.Business_Profile.First(it=>it.Id==id);
            return View(bp);
        }
        /// <summary>
        /// Copies the posted username and password onto the User that the profile points to through
        /// User_ID, then attaches the posted profile as modified, so all its fields overwrite the
        /// stored row. Because there are two SaveChanges calls, the User change is already stored
        /// if the profile save throws.
        /// </summary>
        public ActionResult EditBUser(Business_Profile bp)
        {

            Database1Entities3 db = new Database1Entities3();
            User u = db.Users.First(x => x.Id == bp.User_ID);
            u.Username = bp.Username;
            u.Password = bp.Password;
            db.Entry(u).State = EntityState.Modified;
            db.SaveChanges();
            db.Entry(bp).State = EntityState.Modified;
            db.SaveChanges();
            return RedirectToAction("ViewBusinessUsers");
        }
        /// <summary>
        /// The profile is removed and saved before its User, so the row that refers to the user
        /// through User_ID is already gone when the user is deleted.
        /// </summary>
        public ActionResult DeleteBusinessUser(int id)
        {
            Database1Entities3 db = new Database1Entities3();
            Business_Profile bp = db.Business_Profile.First(x => x.Id == id);
            User u = db.Users.First(x => x.Id == bp.User_ID);
            db.Business_Profile.Remove(bp);
            db.SaveChanges();
            db.Users.Remove(u);
            db.SaveChanges();
            return RedirectToAction("ViewBusinessUsers");
        }
        public ActionResult ViewPublicUsers()
        {
            Database1Entities3 db = new Database1Entities3();
            var list = db.Public_Profile.ToList();
            return View(list);
        }
        public ActionResult EditPublicUser(int id)
        {
            Database1Entities3 db = new Database1Entities3();
            Public_Profile pp = db.Public_Profile.First(it => it.Id == id);
            return View(pp);
        }
        /// <summary>
        /// Same two-step update as EditBUser, applied to a public profile and its User.
        /// </summary>
        public ActionResult EditPUser(Public_Profile pp)
        {

            Database1Entities3 db = new Database1Entities3();
            User u = db.Users.First(x => x.Id == pp.User_ID);
            u.Username = pp.Username;
            u.Password = pp.Password;
            db.Entry(u).State = EntityState.Modified;
            db.SaveChanges();
            db.Entry(pp).State = EntityState.Modified;
            db.SaveChanges();
            return RedirectToAction("ViewPublicUsers");
        }
        /// <summary>
        /// Same delete order as DeleteBusinessUser: profile first, then its User.
        /// </summary>
        public ActionResult DeletePublicUser(int id)
        {
            Database1Entities3 db = new Database1Entities3();
            Public_Profile pp = db.Public_Profile.First(x => x.Id == id);
            User u = db.Users.First(x => x.Id == pp.User_ID);
            db.Public_Profile.Remove(pp);
            db.SaveChanges();
            db.Users.Remove(u);
            db.SaveChanges();
            return RedirectToAction("ViewPublicUsers");
        }
        public ActionResult ViewAllFeeds()
        {
            Database1Entities3 db = new Database1Entities3();
            var list = db.Advertisements.ToList();
            return View(list);
        }
        /// <summary>
        /// First throws when no advertisement has this id; otherwise it is removed and saved.
        /// </summary>
        public ActionResult DeleteAd(int id)
        {
            Database1Entities3 db = new Database1Entities3();
            Advertisement ad = db.Advertisements.First(x => x.Id == id);
            db.Advertisements.Remove(ad);
            db.SaveChanges();
            return RedirectToAction("ViewAllFeeds");
        }

        public ActionResult AccountSettings()
        {

            return View();
        }

        public ActionResult AddCategory()
        {
            
            return View();
        }

        /// <summary>
        /// A non-empty NewCategory field creates a new parent category with NewSub as its first
        /// subcategory; an empty one adds NewSub under the existing parent named in EditCategory.
        /// </summary>
        [HttpPost]
        public ActionResult ItemAdded() 
        {
            Database1Entities3 c = new Database1Entities3();
            Parent_Category p = new Parent_Category();
            Sub_Category s = new Sub_Category();
            var parent_id = 0;
            
            String parent_name = Request["NewCategory"];
            
            if (!parent_name.Equals("")) // adding a new category
            {
                var subName = Request["NewSub"];

                p.Name = parent_name;
                c.Parent_Category.Add(p);
                // Saving before reading p.Id gives the new subcategory the parent's key as written
                // back by this save.
                c.SaveChanges();
                parent_id = p.Id;

                s.SubName = subName;
                s.Parent_Category_ID = parent_id;
                c.Sub_Category.Add(s);
                c.SaveChanges();
                return RedirectToAction("ViewCategories");

            }
            else // adding to existing category
            {
                String Category = Request["EditCategory"];
                var subName = Request["NewSub"];
                var pc = from category in c.Parent_Category select category;
                
                // SingleOrDefault throws if two parents share the name, and returns null when none
                // matches, which makes the following pp.Id throw.
                var pp = pc.Where(m => m.Name.Equals(Category)).SingleOrDefault();
                parent_id = pp.Id;
                
                s.SubName = subName;
                s.Parent_Category_ID = parent_id;
                c.Sub_Category.Add(s);
                c.SaveChanges();
                return RedirectToAction("ViewCategories");
            }




        }
        public ActionResult ViewDetails()
        {
            Database1Entities3 c = new Database1Entities3();
            // The query is passed to the view unexecuted and is enumerated while the view renders.
            var q = c.Sub_Category.Select(x => x);
            return View(q);
        }

        public ActionResult ViewCategories()
        {
            return RedirectToAction("ViewDetails");
        }

        public ActionResult DeleteCategory()
        {
            Database1Entities3 c = new Database1Entities3();
            var q = c.Sub_Category.Select(x => x);
            return View(q);
        }


        /// <summary>
        /// id is the parent category id and the subCat form field is the subcategory id; int.Parse
        /// throws when subCat is missing or not numeric. Both ids must match the same row, so
        /// subCat=5 with id=2 deletes subcategory 5 only if its parent is 2, otherwise First
        /// throws.
        /// </summary>
        public ActionResult DeleteSelectedCat(int id)
        {
            Database1Entities3 c = new Database1Entities3();
            int s = int.Parse(Request["subCat"]);

            var p = c.Sub_Category.First(m => m.Id.Equals(s) && m.Parent_Category_ID.Equals(id));

            c.Sub_Category.Remove(p);
            c.SaveChanges();

            return RedirectToAction("DeleteCategory");
        }

    }
}
