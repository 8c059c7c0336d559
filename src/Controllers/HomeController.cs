/*
 * Serves a Telerik MVC grid: Index sends the view a model holding the name table and the grid's
 * column settings, and the grid then calls _CustomBinding for its rows. _CustomBinding builds
 * those rows through GetFormatedData, which filters, counts, sorts, pages and, when asked, groups
 * the rows that GetData copies out of the full table. The count field carries the filtered total
 * from GetFormatedData back to _CustomBinding, so GetFormatedData must run before count is read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Data;
using Telerik.Web.Mvc;
using Telerik.Web.Mvc.UI;
using System;
using System.Linq.Expressions;
using System.Web.UI;
using System.Web;
using TelerikMvcApplication3.Models;

namespace TelerikMvcApplication3.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// Set only by GetFormatedData; it holds the row total for the pager after filtering and
        /// before paging.
        /// </summary>
        private int count;
        public ActionResult Index()
        {
            // Index sets no rows through count, so the total starts at zero here.
            ViewData["total"] = 0;

            ViewModel model = new ViewModel();
            model.Data = DataCache.NameTable;
            model.Columns = columns();
            return View(model);
        }

        /// <summary>
        /// Custom binding means this action applies the grid's filter, sort, page and group
        /// commands itself.
        /// </summary>
        [GridAction(EnableCustomBinding = true)]
        public ActionResult _CustomBinding(GridCommand command)
        {
            var data = GetFormatedData(command);
            ViewData["total"] = count;

            return View(new GridModel
            {
                Data = data,
                Total = count
            });
        }

        private IEnumerable GetFormatedData(GridCommand command)
        {
            var data = GetData(command).AsQueryable();

            data = BindingHelper.ApplyFiltering(data, command.FilterDescriptors);
            // Counting before ApplyPaging keeps the total for all filtered rows, not just the rows
            // on one page.
            count = data.Count();  //The count variable stores the number of records that pass the filters, for the pager
            data = BindingHelper.ApplySorting(data, command.GroupDescriptors, command.SortDescriptors);
            data = BindingHelper.ApplyPaging(data, command.Page, command.PageSize);
            // ApplyGrouping gets rows that are already paged, so it groups only the current page.
            if (command.GroupDescriptors.Any())
            {
                return BindingHelper.ApplyGrouping(data, command.GroupDescriptors);
            }
            return data;
            
        }

        public ActionResult About()
        {
            return View();
        }

        /// <summary>
        /// Each call copies every row of FullTable into a new dictionary keyed by column name; an
        /// empty table gives an empty list.
        /// </summary>
        public static List<Dictionary<string, object>> GetData(GridCommand command)
        {
            DataTable dt = DataCache.FullTable;
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            Dictionary<string, object> row;
            foreach (DataRow dr in dt.Rows)
            {
                row = new Dictionary<string, object>();
                foreach (DataColumn col in dt.Columns)
                {
                    row[col.ColumnName] = dr[col.ColumnName];
                }
                rows.Add(row);
            }
            return rows;
        }

        public GridColumnSettings[] columns()
        {
            // Two columns bind to Number: the first shows a checkbox carrying that Number as its
            // value, with no title and with filtering and grouping turned off.
            GridColumnSettings[] columns = new GridColumnSettings[] {
                 new GridColumnSettings
                    {
                        Member = "Number",
                        ClientTemplate = "<input type='checkbox' name='checkedRecords' value='<#= Number #>' />",
                        Filterable = false,
                        Groupable = false,
                        Title = ""
                    },
                    new GridColumnSettings
                    {
                        Member = "Number",
                        Title = "Number"
                    },
                    new GridColumnSettings
                    {
                        Member = "Abr",
                        ClientTemplate = "<a href='SAMPLE/SAMPLE'><#= Abr #></a>",
                        Title = "Abr"
                    },
                    new GridColumnSettings
                    {
                        Member = "Country",
                        Title = "Country"
                    },
                    new GridColumnSettings
                    {
                        Member = "Date",
                        Title = "Date",
                        Format = "{0:MM/dd/yy}"
                    }
         };
            return columns;
        }
    }
}
