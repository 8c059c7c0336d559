/*
 * Runs the two controllers' actions directly and checks the models they return. The HomeController
 * tests rely on the rows that DataCache reads from Names.csv, so their expected numbers change if
 * that file does.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web.Mvc;
using Telerik.Web.Mvc;
using Telerik.Web.Mvc.Infrastructure;
using TelerikMvcApplication3.Controllers;
using TelerikMvcApplication3.Models;
using Xunit;

public class ControllerTests
{
    [Fact]
    public void IndexGivesTheEmptyTableAndTheFiveColumns()
    {
        // Index gives no rows and a total of 0, because the grid fetches its rows afterwards by
        // Ajax.
        var result = (ViewResult)new HomeController().Index();
        var model = (ViewModel)result.Model;

        Assert.Equal(0, result.ViewData["total"]);
        Assert.Equal(new[] { "Number", "Abr", "Country", "Date" }, model.Data.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        Assert.Empty(model.Data.Rows);
        Assert.Equal(new[] { "Number", "Number", "Abr", "Country", "Date" }, model.Columns.Select(c => c.Member));
        // The first of the five columns is a second Number column whose title is empty.
        Assert.Equal(new[] { "", "Number", "Abr", "Country", "Date" }, model.Columns.Select(c => c.Title));
    }

    [Fact]
    public void CustomBindingFiltersSortsPagesAndGroups()
    {
        var command = new GridCommand { Page = 2, PageSize = 5 };
        // StartsWith "1" on the int column matches the number's text, which is why 10 to 19 pass.
        command.FilterDescriptors.Add(new FilterDescriptor { Member = "Number", Operator = FilterOperator.StartsWith, Value = "1" });
        command.SortDescriptors.Add(new SortDescriptor { Member = "Number", SortDirection = ListSortDirection.Descending });
        command.GroupDescriptors.Add(new GroupDescriptor { Member = "Country" });

        var model = (GridModel)((ViewResult)new HomeController()._CustomBinding(command)).Model;

        // 1 and 10 to 19 pass; page 1 holds France's 13 to 10 and Germany's 1.
        Assert.Equal(11, model.Total);
        var groups = model.Data.Cast<AggregateFunctionsGroup>().ToList();
        // Groups are built from the paged rows only, so page 2 shows Italy's 16 to 14 and the
        // first two of USA's rows in descending order.
        Assert.Equal(new object[] { "Italy", "USA" }, groups.Select(g => g.Key));
        Assert.Equal(new object[] { 16, 15, 14, 19, 18 }, groups.SelectMany(g => g.Items.Cast<Dictionary<string, object>>()).Select(row => row["Number"]));
    }

    [Fact]
    public void DetailsShowsTheParentOfTheIdAndItsChildren()
    {
        var parent = (Parent)((ViewResult)new AdministratorController().Details(5)).Model;

        Assert.Equal(5, parent.ParentID);
        // The children are expected in ascending ChildID order.
        Assert.Equal(new[] { 2, 3, 4, 5 }, parent.Children.Select(c => c.ChildID));
    }
}
