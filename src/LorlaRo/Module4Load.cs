/*
 * Plain data holder pairing a Name string with an integer Id.
 */
namespace TalraFen
{
    public class Module4Load
    {
        public string Name { get; set; }
        public int Id { get; set; }
    }
}
