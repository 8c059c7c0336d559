// Stand-in for Telerik Extensions for ASP.NET MVC, which no registry here serves. Before the action
// it reads the grid's page, size, orderBy, groupBy and filter into the action's GridCommand; after
// it, a view of a GridModel goes back as JSON. Binding is always custom: the action does the work.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.Mvc;

namespace Telerik.Web.Mvc
{
    public class GridActionAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Only these five operators are mapped, so a filter with any other, such as gt, throws
        /// KeyNotFoundException below; Telerik's own grid also parses comparison operators.
        /// </summary>
        private static readonly Dictionary<string, FilterOperator> Operators = new Dictionary<string, FilterOperator>
        {
            { "eq", FilterOperator.IsEqualTo },
            { "ne", FilterOperator.IsNotEqualTo },
            { "startswith", FilterOperator.StartsWith },
            { "endswith", FilterOperator.EndsWith },
            { "contains", FilterOperator.Contains }
        };

        /// <summary>
        /// This stub never reads this flag; in Telerik, leaving it false makes the attribute page,
        /// sort and filter the model's data itself.
        /// </summary>
        public bool EnableCustomBinding { get; set; }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var request = filterContext.HttpContext.Request;
            var command = new GridCommand();
            int number;
            command.Page = int.TryParse(request["page"], out number) ? number : 1;
            command.PageSize = int.TryParse(request["size"], out number) ? number : 0;
            foreach (var sort in Split(request["orderBy"], "~"))
            {
                command.SortDescriptors.Add(Sort(new SortDescriptor(), sort));
            }
            foreach (var group in Split(request["groupBy"], "~"))
            {
                command.GroupDescriptors.Add(Sort(new GroupDescriptor(), group));
            }
            // "Member~op~'value'", joined by "~and~"; a quote inside the value is doubled.
            foreach (var filter in Split(request["filter"], "~and~"))
            {
                var parts = filter.Split(new[] { '~' }, 3);
                command.FilterDescriptors.Add(new FilterDescriptor
                {
                    Member = parts[0],
                    Operator = Operators[parts[1]],
                    Value = parts[2].Substring(1, parts[2].Length - 2).Replace("''", "'")
                });
            }
            foreach (var parameter in filterContext.ActionDescriptor.GetParameters())
            {
                if (parameter.ParameterType == typeof(GridCommand))
                {
                    filterContext.ActionParameters[parameter.ParameterName] = command;
                }
            }
        }

        public override void OnActionExecuted(ActionExecutedContext filterContext)
        {
            var view = filterContext.Result as ViewResultBase;
            if (view != null && view.ViewData.Model is GridModel)
            {
                filterContext.Result = new JsonResult { Data = view.ViewData.Model };
            }
        }

        private static string[] Split(string value, string separator)
        {
            return (value ?? "").Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        }

        // "Member-asc" or "Member-desc"
        private static T Sort<T>(T descriptor, string value) where T : SortDescriptor
        {
            var dash = value.LastIndexOf('-');
            descriptor.Member = value.Substring(0, dash);
            descriptor.SortDirection = value.Substring(dash + 1) == "desc" ? ListSortDirection.Descending : ListSortDirection.Ascending;
            return descriptor;
        }
    }
}
