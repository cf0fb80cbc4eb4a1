using System.Linq;
using LMControlV3;
using LMControlV3.modules;
using Xunit;

namespace LMControlV3.Tests
{
    public class ModuleTests
    {
        [Fact]
        public void EveryModuleConfigLenMatchesItsModel()
        {
            foreach (Module m in TestPool.create().listModules().Where(x => x is LM_Definition_v1))
            {
                Assert.Equal(m.getConfigLen(), new LM_DataModel_v1((LM_Definition_v1)m).getRaw().Length);
            }
        }
    }
}
