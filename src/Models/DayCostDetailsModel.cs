/*
 * Models one cost line; each instance gets a new GUID, and its total is computed on read from
 * quantity and rate.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace TelerikMvcApplication3.Models
{
    public class DayCostDetailsModel
    {
        public DayCostDetailsModel()
        {
            Id = Guid.NewGuid();
        }
        public Guid Id { get; set; }
        public int DetailsId { get; set; }
        public double? Quantity { get; set; }
        public double? Rate { get; set; }
        public double? Total
        {
            get
            {
                // Null when either input is missing; 3 × 2.5 gives 7.5.
                return Quantity != null &&
                       Rate != null
                           ? Quantity*Rate
                           : null;
            }
        }
        public bool PayOut { get; set; }
    }
}
