using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;

namespace TelerikMvcApplication3.Models
{
    /// <summary>
    /// The grid's rows, read once from App_Data/Names.csv (Number,Abr,Country,Date); dates are UTC.
    /// </summary>
    public static class DataCache
    {
        public static readonly DataTable FullTable = Load();

        /// <summary>
        /// FullTable's columns with no rows: the grid starts empty and fetches its rows by Ajax.
        /// </summary>
        public static DataTable NameTable
        {
            get { return FullTable.Clone(); }
        }

        private static DataTable Load()
        {
            var table = new DataTable("Names");
            table.Columns.Add("Number", typeof(int));
            table.Columns.Add("Abr", typeof(string));
            table.Columns.Add("Country", typeof(string));
            table.Columns.Add("Date", typeof(DateTime));
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "Names.csv");
            foreach (var line in File.ReadAllLines(path).Skip(1))
            {
                var fields = line.Split(',');
                table.Rows.Add(int.Parse(fields[0]), fields[1], fields[2],
                    DateTime.Parse(fields[3], CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal));
            }
            return table;
        }
    }
}
