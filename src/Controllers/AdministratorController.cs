using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;
using TelerikMvcApplication3.Models;

namespace TelerikMvcApplication3.Controllers
{
    public class AdministratorController : Controller
    {
        // GET: /Administrator/Details/5

        public ActionResult Details(int id)
        {
            // The collection initializer adds to the list the constructor creates, since Children
            // has a private setter.
            return View(new Parent
            {
                ParentID = id,
                Children =
                    {
                        new Child{ ChildID = 2 },
                        new Child{ ChildID = 3 },
                        new Child{ ChildID = 4 },
                        new Child{ ChildID = 5 }
                    }
            });
        }
    }
}
