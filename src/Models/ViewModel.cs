/*
 * Pairs a DataTable of rows with Telerik grid column settings in one object; both are plain
 * read-write properties with no validation, so either may be null until assigned.
 */
#region Using Directives
using System.Collections.Generic;
using System.Data;

using Telerik.Web.Mvc.UI;
#endregion Using Directives

namespace TelerikMvcApplication3.Models
{
    #region Class: ViewModel

    public class ViewModel
    {
        #region Private Instance Fields
        private DataTable dataTable;
        private IEnumerable<GridColumnSettings> gridColumns;
        #endregion Private Instance Fields

        #region Public Properties
        public DataTable Data
        {
            get { return dataTable; }
            set { dataTable = value; }
        }

        /// <summary>
        /// Nothing here checks that these settings match Data's columns, so whoever sets both must
        /// keep them consistent.
        /// </summary>
        public IEnumerable<GridColumnSettings> Columns
        {
            get { return gridColumns; }
            set { gridColumns = value; }
        }
        #endregion Public Properties
    }
    #endregion Class: ViewModel
}
