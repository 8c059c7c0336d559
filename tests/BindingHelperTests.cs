/*
 * Checks the extension methods that filter, page, sort and group IQueryable rows of
 * column-name-to-value dictionaries, each on a few rows built from slash-separated strings.
 * Results are compared as the joined Abr values, so both which rows survive and their order are
 * asserted.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.Web.Mvc;
using Telerik.Web.Mvc.Infrastructure;
using TelerikMvcApplication3;
using Xunit;

public class BindingHelperTests
{
    /// <summary>
    /// A descriptor of another kind than FilterDescriptor, used to show that filtering passes it
    /// over instead of failing or dropping rows.
    /// </summary>
    private class OtherFilter : IFilterDescriptor
    {
    }

    /// <summary>
    /// Number is parsed to int so that sorting on it is numeric rather than textual.
    /// </summary>
    private static IQueryable<Dictionary<string, object>> Rows(params string[] rows)
    {
        // "Abr/Country/Number"
        return rows.Select(row => row.Split('/'))
            .Select(f => new Dictionary<string, object> { { "Abr", f[0] }, { "Country", f[1] }, { "Number", int.Parse(f[2]) } })
            .AsQueryable();
    }

    /// <summary>
    /// Joins the rows' Abr values with commas; no rows give the empty string.
    /// </summary>
    private static string Abrs(IEnumerable<Dictionary<string, object>> rows)
    {
        return string.Join(",", rows.Select(row => row["Abr"]));
    }

    /// <summary>
    /// Over AB, ABC, CAB and X: IsEqualTo is exact, so ABC does not match "AB", while Contains "B"
    /// keeps every row but X.
    /// </summary>
    [Theory]
    [InlineData(FilterOperator.IsEqualTo, "AB", "AB")]
    [InlineData(FilterOperator.IsNotEqualTo, "AB", "ABC,CAB,X")]
    [InlineData(FilterOperator.StartsWith, "AB", "AB,ABC")]
    [InlineData(FilterOperator.EndsWith, "AB", "AB,CAB")]
    [InlineData(FilterOperator.Contains, "B", "AB,ABC,CAB")]
    public void EachOperatorFiltersOnItsMember(FilterOperator op, string value, string expected)
    {
        var filters = new List<IFilterDescriptor> { new FilterDescriptor { Member = "Abr", Operator = op, Value = value } };
        Assert.Equal(expected, Abrs(Rows("AB/-/0", "ABC/-/0", "CAB/-/0", "X/-/0").ApplyFiltering(filters)));
    }

    [Fact]
    public void FiltersAllApplyAndOtherDescriptorsArePassedOver()
    {
        // StartsWith "A" keeps AB and ABC, then Country equal to DE leaves only ABC, so the
        // filters combine as a logical AND.
        var filters = new List<IFilterDescriptor>
        {
            new OtherFilter(),
            new FilterDescriptor { Member = "Abr", Operator = FilterOperator.StartsWith, Value = "A" },
            new FilterDescriptor { Member = "Country", Operator = FilterOperator.IsEqualTo, Value = "DE" }
        };
        Assert.Equal("ABC", Abrs(Rows("AB/FR/0", "ABC/DE/0", "CAB/DE/0").ApplyFiltering(filters)));
    }

    /// <summary>
    /// Of a to e, page 2 with size 2 skips two rows and gives c,d; page 0 gives the same rows as
    /// page 1; size 0 gives nothing.
    /// </summary>
    [Theory]
    [InlineData(2, 2, "c,d")]
    [InlineData(0, 2, "a,b")]
    [InlineData(1, 0, "")]
    public void PagesAreOneBasedAndSizeZeroGivesNoRows(int page, int size, string expected)
    {
        Assert.Equal(expected, Abrs(Rows("a/-/0", "b/-/0", "c/-/0", "d/-/0", "e/-/0").ApplyPaging(page, size)));
    }

    [Fact]
    public void GroupsLeadThenEachSortInItsOrder()
    {
        var groups = new List<GroupDescriptor> { new GroupDescriptor { Member = "Country" } };
        var sorts = new List<SortDescriptor>
        {
            new SortDescriptor { Member = "Abr", SortDirection = ListSortDirection.Descending },
            new SortDescriptor { Member = "Number" }
        };
        // Country A comes first; within it, Abr descending puts b before a, and Number ascending
        // orders b1 before b3, then a2; Country B then gives b2, a1.
        var sorted = Rows("a/B/1", "b/B/2", "a/A/2", "b/A/3", "b/A/1").ApplySorting(groups, sorts);
        Assert.Equal("b1,b3,a2,b2,a1", string.Join(",", sorted.Select(row => row["Abr"] + "" + row["Number"])));
    }

    [Fact]
    public void GroupsNestInDescriptorOrder()
    {
        var groups = new List<GroupDescriptor> { new GroupDescriptor { Member = "Country" }, new GroupDescriptor { Member = "Abr" } };
        // DE holds a/1, b/2 and a/4, so its inner Abr groups are a with rows 1 and 4 in input
        // order, and b with row 2.
        var outer = Rows("a/DE/1", "b/DE/2", "a/FR/3", "a/DE/4").ApplyGrouping(groups).Cast<AggregateFunctionsGroup>().ToList();

        Assert.Equal(new object[] { "DE", "FR" }, outer.Select(g => g.Key));
        Assert.True(outer[0].HasSubgroups);
        var inner = outer[0].Items.Cast<AggregateFunctionsGroup>().ToList();
        Assert.Equal(new object[] { "a", "b" }, inner.Select(g => g.Key));
        Assert.False(inner[0].HasSubgroups);
        Assert.Equal(new object[] { 1, 4 }, inner[0].Items.Cast<Dictionary<string, object>>().Select(row => row["Number"]));
    }
}
