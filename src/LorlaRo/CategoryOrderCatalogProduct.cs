/*
 * Holds one catalog product read from category JSON: its name, first image name, currency, numeric
 * id and the labelled price options shown in the basket dialog.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace TalraFen
{
    public class CategoryOrderCatalogProduct
    {
        public CategoryOrderCatalogProduct()
        {
        }

        public string Name { get; set; }
        public string ImageName { get; set; }
        public List<OrderCatalogPriceEntry> PricesList = new List<OrderCatalogPriceEntry>();
        public string Currency { get; set; }
        public int ProductId { get; set; }
    }
}
