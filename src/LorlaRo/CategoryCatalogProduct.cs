/*
 * Holds the data for one catalog product row. It has a name, a subtitle, an image file name and a
 * label/value pair describing the image, all freely settable strings with no checks.
 */
namespace TalraFen
{
    public class CategoryCatalogProduct
    {
        public CategoryCatalogProduct()
        {
        }

        public string Name
        {
            get;
            set;
        }

        public string Subtitle
        {
            get;
            set;
        }

        public string ImageName
        {
            get;
            set;
        }

        public string ImgDescLabel
        {
            get;
            set;
        }

        public string ImgDescValue
        {
            get;
            set;
        }
    }
}
