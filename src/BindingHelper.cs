/*
 * Extension methods that filter, order, page and nest a queryable of rows, where each row is a
 * dictionary from a column name to its value and the rules come from Telerik grid descriptors.
 * Filtering, sorting and paging only add query operators and return the same kind of query, so
 * they can be chained. Grouping instead enumerates the query and returns nested
 * AggregateFunctionsGroup objects. GroupBy keeps groups in the order their keys first appear, so
 * groups come out ordered only if ApplySorting ran first with the same group descriptors.
 */
using System.ComponentModel;
using System.Linq.Expressions;

namespace TelerikMvcApplication3
{
    using System;
    using System.Web.Security;
    using System.Linq;
    using System.Collections.Generic;
    using Telerik.Web.Mvc;
    using System.Collections;
    using Telerik.Web.Mvc.Infrastructure;

    public static class BindingHelper
    {

       
        /// <summary>
        /// Each plain FilterDescriptor adds its own Where, so a row must pass every filter.
        /// Composite descriptors, and operators outside the five cases below, have no effect on the
        /// query.
        /// </summary>
        public static IQueryable<Dictionary<string, object>> ApplyFiltering(this IQueryable<Dictionary<string, object>> data, IList<IFilterDescriptor> filterDescriptors)
        {
            if (filterDescriptors.Any())
            {
                foreach (var filterDescriptor in filterDescriptors)
                {
					if (filterDescriptor is FilterDescriptor)
					{
						// filter is declared inside the loop, so each lambda keeps its own
						// descriptor rather than whichever one the loop ends on.
						var filter = (FilterDescriptor)filterDescriptor;
                    switch (filter.Operator)
                    {
                        case FilterOperator.EndsWith:
                                // Rules apply when the query is enumerated, not here. A missing
                                // key throws at that point; values of any type, such as Number
                                // and Date, are compared as their text.
                                data = data.Where(entry => Convert.ToString(entry[filter.Member]).EndsWith(Convert.ToString(filter.Value)));
                            break;
                        case FilterOperator.Contains:
                                // Convert.ToString turns a null cell into empty text, and all five
                                // tests are case-sensitive.
                                data = data.Where(entry => Convert.ToString(entry[filter.Member]).Contains(Convert.ToString(filter.Value)));
                            break;
                        case FilterOperator.IsEqualTo:
                                data = data.Where(entry => Convert.ToString(entry[filter.Member]).Equals(Convert.ToString(filter.Value)));
                            break;
                        case FilterOperator.StartsWith:
                                data = data.Where(entry => Convert.ToString(entry[filter.Member]).StartsWith(Convert.ToString(filter.Value)));
                            break;
                        case FilterOperator.IsNotEqualTo:
                                data = data.Where(entry => !Convert.ToString(entry[filter.Member]).Equals(Convert.ToString(filter.Value)));
                            break;
                    }
                }
            }
            }
            return data;
        }

        /// <summary>
        /// Builds the grouping function from the innermost level outward. With descriptors Country
        /// then City, the reversed loop first makes a City leaf level and then wraps it in a
        /// Country level. The result lists countries whose items are city groups holding the rows.
        /// At least one descriptor is needed, because the selector invoked at the end is only
        /// assigned inside the loop.
        /// </summary>
        public static IEnumerable ApplyGrouping(this IQueryable<Dictionary<string, object>> data, IList<GroupDescriptor> groupDescriptors)
        {
            Func<IEnumerable<Dictionary<string, object>>, IEnumerable<AggregateFunctionsGroup>> selector = null;
            foreach (var groupDescriptor in groupDescriptors.Reverse())
            {
                // A per-iteration copy, so each lambda reads its own descriptor's Member.
                var descriptor = groupDescriptor;
                if (selector == null)
                {
                    selector = (entries => BuildInnerGroup(entries, entry => entry[descriptor.Member]));
                }
                else
                {
                    selector = BuildGroup(entry => entry[descriptor.Member], selector);
                }
            }

            // The query runs here in memory. Rows share a group when their values for the member
            // are equal by the values' own Equals.
            return selector(data);
        }

        private static Func<IEnumerable<Dictionary<string, object>>, IEnumerable<AggregateFunctionsGroup>>
                              BuildGroup<T>(Func<Dictionary<string, object>, T> groupSelector,
                              Func<IEnumerable<Dictionary<string, object>>, IEnumerable<AggregateFunctionsGroup>> selectorBuilder)
        {
            // Outer levels set HasSubgroups and hold the next level's groups, built and listed
            // separately for each key.
            return group => group.GroupBy(groupSelector)
                .Select(c => new AggregateFunctionsGroup
                {
                    Key = c.Key,
                    HasSubgroups = true,
                    Items = selectorBuilder(c).ToList()
                });
        }

        /// <summary>
        /// Leaf level: its items are the rows themselves, and HasSubgroups keeps its default.
        /// </summary>
        private static IEnumerable<AggregateFunctionsGroup> BuildInnerGroup<T>(IEnumerable<Dictionary<string, object>> group,
                                                                               Func<Dictionary<string, object>, T> groupSelector)
        {
            return group.GroupBy(groupSelector)
                .Select(i => new AggregateFunctionsGroup
                 {
                     Key = i.Key,
                     Items = i.ToList()
                 });
        }

        /// <summary>
        /// currentPage counts from 1, so page 3 with a size of 10 skips 20 rows and takes the next
        /// 10. When either argument is not positive nothing is skipped, but Take still applies, so
        /// a pageSize of 0 yields no rows.
        /// </summary>
        public static IQueryable<Dictionary<string, object>> ApplyPaging(this IQueryable<Dictionary<string, object>> data, int currentPage, int pageSize)
        {
            if (pageSize > 0 && currentPage > 0)
            {
                data = data.Skip((currentPage - 1) * pageSize);
            }
            data = data.Take(pageSize);
            return data;
        }

        public static IQueryable<Dictionary<string, object>> ApplySorting(this IQueryable<Dictionary<string, object>> data, IList<GroupDescriptor> groupDescriptors, IList<SortDescriptor> sortDescriptors)
        {
            // Sort by GroupDescriptors
            if (groupDescriptors.Any())
            {
                // Group members are added first, in order, so the first group descriptor is the
                // main sort key and the sort descriptors only order the rows within the groups.
                foreach (var groupDescriptor in groupDescriptors)
                {
                    data = data.AddSortExpression(groupDescriptor.SortDirection, groupDescriptor.Member);
                }
            }

            // Sort by SortDescriptors
            if (sortDescriptors.Any())
            {
                // Sort descriptors are applied in list order, and each one ranks below the group
                // members and the descriptors before it.
                foreach (var sortDescriptor in sortDescriptors)
                {
                    data = data.AddSortExpression(sortDescriptor.SortDirection, sortDescriptor.Member);
                }
            }

            return data;
        }

        private static IQueryable<Dictionary<string, object>> AddSortExpression(this IQueryable<Dictionary<string, object>> data, ListSortDirection sortDirection, string memberName)
        {
            // Once the query is sorted, each further member only breaks the ties of the keys before it.
            var sorted = data.Expression.Type == typeof(IOrderedQueryable<Dictionary<string, object>>);
            if (sortDirection == ListSortDirection.Ascending)
            {
                data = sorted ? ((IOrderedQueryable<Dictionary<string, object>>)data).ThenBy(entry => entry[memberName]) : data.OrderBy(entry => entry[memberName]);
            }
            else
            {
                data = sorted ? ((IOrderedQueryable<Dictionary<string, object>>)data).ThenByDescending(entry => entry[memberName]) : data.OrderByDescending(entry => entry[memberName]);
            }

            return data;
        }


    }


}
