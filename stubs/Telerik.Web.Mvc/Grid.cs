// Stand-in for Telerik Extensions for ASP.NET MVC, which no registry here serves: the Ajax grid,
// with just the calls that the views make. It writes an empty table and grid.js, which fetches
// and draws the rows.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace Telerik.Web.Mvc.UI
{
    public static class HtmlHelperExtension
    {
        public static ViewComponentFactory Telerik(this HtmlHelper helper)
        {
            return new ViewComponentFactory { Html = helper };
        }
    }

    public class ViewComponentFactory
    {
        public HtmlHelper Html { get; set; }

        /// <summary>
        /// This stub ignores dataSource and always renders a table with no rows, unlike Telerik,
        /// whose grid takes the given model as its data.
        /// </summary>
        public GridBuilder Grid(DataTable dataSource)
        {
            return new GridBuilder { Url = new UrlHelper(Html.ViewContext.RequestContext) };
        }
    }

    public class GridColumnSettings
    {
        public GridColumnSettings()
        {
            Filterable = true;
            Groupable = true;
        }

        public string Member { get; set; }
        public string Title { get; set; }
        public string ClientTemplate { get; set; }
        public string Format { get; set; }
        public bool Filterable { get; set; }
        public bool Groupable { get; set; }
    }

    public class GridColumnFactory : List<GridColumnSettings>
    {
        public void LoadSettings(IEnumerable<GridColumnSettings> settings)
        {
            AddRange(settings);
        }
    }

    public class GridDataBindingFactory
    {
        public UrlHelper Url { get; set; }
        public string SelectUrl { get; private set; }

        public GridDataBindingFactory Ajax()
        {
            return this;
        }

        public void Select(string actionName, string controllerName)
        {
            SelectUrl = Url.Action(actionName, controllerName);
        }
    }

    public class GridBuilder : IHtmlString
    {
        private static readonly string Script = new StreamReader(typeof(GridBuilder).Assembly.GetManifestResourceStream("grid.js")).ReadToEnd();
        private readonly Dictionary<string, object> options = new Dictionary<string, object> { { "pageSize", 10 } };

        public UrlHelper Url { get; set; }

        public GridBuilder Name(string name) { return Set("name", name); }
        public GridBuilder Total(int total) { return Set("total", total); }
        public GridBuilder Pageable() { return Set("pageable", true); }
        public GridBuilder Sortable() { return Set("sortable", true); }
        public GridBuilder Filterable() { return Set("filterable", true); }
        public GridBuilder Groupable() { return Set("groupable", true); }

        public GridBuilder Columns(Action<GridColumnFactory> configurator)
        {
            var columns = new GridColumnFactory();
            configurator(columns);
            return Set("columns", columns);
        }

        public GridBuilder DataBinding(Action<GridDataBindingFactory> configurator)
        {
            var dataBinding = new GridDataBindingFactory { Url = Url };
            configurator(dataBinding);
            return Set("url", dataBinding.SelectUrl);
        }

        /// <summary>
        /// This stub writes only an empty table and a script that passes the options to grid.js as
        /// JSON, unlike Telerik, which renders the grid's header and pager markup itself.
        /// </summary>
        public string ToHtmlString()
        {
            return string.Format("<table id=\"{0}\" border=\"1\"></table>\n<script>{1}grid({2});</script>",
                options["name"], Script, new JavaScriptSerializer().Serialize(options));
        }

        private GridBuilder Set(string name, object value)
        {
            options[name] = value;
            return this;
        }
    }
}
