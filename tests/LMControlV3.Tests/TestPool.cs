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
