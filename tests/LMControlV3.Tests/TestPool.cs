// Each test class builds a frmMain; WinForms under Mono crashes (SIGSEGV in pango) when two
// threads do that at once, so the test classes run one after the other.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LMControlV3.Tests
{
    static class TestPool
    {
        /// <summary>
        /// The module pool exactly as frmMain fills it.
        /// </summary>
        public static ModulePool create()
        {
            frmMain f = new frmMain();
            typeof(frmMain).GetMethod("fillModulePool", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, null);
            return (ModulePool)typeof(frmMain).GetField("modulePool", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f);
        }
    }
}
