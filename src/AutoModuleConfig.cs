/*
 * Plain holders that pair a Module with its raw config bytes, with no behaviour.
 */
using LMControlV3.modules;

namespace LMControlV3
{
    public class ModuleDetectionResult
    {
        public Module foundModule;
        public byte[] config;
    }

    public class AutoModuleConfig
    {
        public byte[] config;
        public Module m;
    }
}
