/*
 * Plain data holder pairing an integer id with a module name, each exposed through a get/set
 * property.
 */
namespace LorlaRo
{
    public class ModuleCategory
    {
        private int id;

        private string moduleName;

        public ModuleCategory()
        { }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string ModuleName
        {
            get { return moduleName; }

            set { moduleName = value;}
        }
    }
}
