// Stand-in for Telerik Extensions for ASP.NET MVC, which no registry here serves: what the grid
// asks for and what the select action answers.
using System.Collections;
using System.Collections.Generic;

namespace Telerik.Web.Mvc
{
    public class GridCommand
    {
        public GridCommand()
        {
            FilterDescriptors = new List<IFilterDescriptor>();
            SortDescriptors = new List<SortDescriptor>();
            GroupDescriptors = new List<GroupDescriptor>();
        }

        public int Page { get; set; }
        public int PageSize { get; set; }
        public IList<IFilterDescriptor> FilterDescriptors { get; private set; }
        public IList<SortDescriptor> SortDescriptors { get; private set; }
        public IList<GroupDescriptor> GroupDescriptors { get; private set; }
    }

    public class GridModel
    {
        public IEnumerable Data { get; set; }
        public int Total { get; set; }
    }
}
