namespace TalraFen
{
    // a representation of an entry for the catalog prices list in the order catalog page
    public class OrderCatalogPriceEntry
    {
        /// <summary>
        /// Both fields stay null until a setter runs, since the constructor assigns nothing.
        /// </summary>
        private string priceLabel;
        private string priceValue;

        // public constructor
        public OrderCatalogPriceEntry()
        {
        }

        // the entry's label
        public string PriceLabel
        {
            // Stores the text as given, with no trimming or parsing, so a price value keeps
            // whatever format the caller supplies.
            set
            {
                this.priceLabel = value;
            }
            get
            {
                return this.priceLabel;
            }
        } // property

        // the entry's value
        public string PriceValue
        {
            set
            {
                this.priceValue = value;
            }
            get
            {
                return this.priceValue;
            }
        } // property
    } // class
} // namespace
