/*
 * Holds one day's optional hours and date, its number, and its cost lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace TelerikMvcApplication3.Models
{
    public class DayModel
    {
        public double? Hours { get; set; }

        [DataType(DataType.Date)]
        public DateTime? Date { get; set; }

        public int DayNumber { get; set; }

        /// <summary>
        /// Stays null until assigned; no list is created here.
        /// </summary>
        public IList<DayCostDetailsModel> CostDetails { get; set; }
    }
}
