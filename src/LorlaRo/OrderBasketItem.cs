/*
 * Stores one pending basket line: a product, which of its price options was chosen, that option's
 * numeric price, currency, display title and quantity.
 */
namespace TalraFen
{
    public class OrderBasketItem 
    {
        private double price = 0;
        private int priceId = 0;
        private int quantity = 0;
        private string currency;
        private string title;
        private int productId = 0;

        public OrderBasketItem()
        {    
        }

        public double Price
        {
            get { return price; }
            set { price = value; }
        }
        

        /// <summary>
        /// Set by the order catalog fragment as the 1-based position of the option in the product's
        /// price list.
        /// </summary>
        public int PriceId
        {
            get { return priceId; }
            set { priceId = value; }
        }


        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }


        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }


        public int ProductId
        {
            get { return productId; }
            set { productId = value; }
        }
    }
}
