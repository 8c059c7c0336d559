// Stand-in for Telerik Extensions for ASP.NET MVC, which no registry here serves: the grid's
// descriptors, with just the members that the application calls.
using System.Collections;
using System.ComponentModel;

namespace Telerik.Web.Mvc
{
    public interface IFilterDescriptor
    {
    }

    public enum FilterOperator
    {
        IsEqualTo,
        IsNotEqualTo,
        StartsWith,
        EndsWith,
        Contains
    }

    public class FilterDescriptor : IFilterDescriptor
    {
        public string Member { get; set; }
        public FilterOperator Operator { get; set; }
        public object Value { get; set; }
    }

    public class SortDescriptor
    {
        public string Member { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }

    public class GroupDescriptor : SortDescriptor
    {
    }
}

namespace Telerik.Web.Mvc.Infrastructure
{
    public class AggregateFunctionsGroup
    {
        public object Key { get; set; }
        public bool HasSubgroups { get; set; }
        public IEnumerable Items { get; set; }
    }
}
