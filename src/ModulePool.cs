/*
 * Keeps module objects in a list and finds them by list position or by the ID each reports through
 * getID. listModules hands out the list itself, so callers share it with the pool.
 */
using System.Collections.Generic;
using LMControlV3.modules;

namespace LMControlV3
{
    /// <summary>
    /// Every module type the program knows, in the order they were added.
    /// </summary>
    public class ModulePool
    {
        private List<Module> modules = new List<Module>();

        public void addModule(Module m)
        {
            modules.Add(m);
        }

        public List<Module> listModules()
        {
            return modules;
        }

        public Module getModule(int index)
        {
            return modules[index];
        }

        /// <summary>
        /// A linear scan: of two modules with the same ID, the one added first wins. A missing ID
        /// throws ModuleException rather than returning null.
        /// </summary>
        public Module findModule(int id)
        {
            foreach (Module m in modules)
            {
                if (m.getID() == id)
                {
                    return m;
                }
            }
            throw new ModuleException("Unknown module ID " + id);
        }

        public int findModuleIndex(Module m)
        {
            // Gives -1 when m is not in the pool.
            return modules.IndexOf(m);
        }
    }
}
