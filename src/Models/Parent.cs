/*
 * Models a parent record with an ID and a list of child records, each holding only its own ID.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace TelerikMvcApplication3.Models
{
    public class Parent
    {
        public int ParentID { get; set; }
        public IList<Child> Children { get; private set; }

        public Parent()
        {
            // Children starts as an empty list, so callers can add to it at once without a null
            // check.
            Children = new List<Child>();
        }
    }

    public class Child
    {
        public int ChildID { get; set; }
    }
}
