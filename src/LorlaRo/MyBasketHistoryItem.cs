/*
 * Carries one past order for the basket history list: number, description and time as display
 * text, plus order and catalog ids.
 */
namespace TalraFen
{
    public class MyBasketHistoryItem
    {
        public MyBasketHistoryItem()
        {
        }

        public string OrderNumber { get; set; }

        public string OrderDescription { get; set; }

        public string OrderTime  { get; set; }
        public int OrderId { get; set; }
        public int CatalogId { get; set; }
    }
}
