using System.Reflection;
using Xunit;

// The module windows are static and shared, and forms built on two test threads at once crash
// Mono's text drawing, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LMControlV3.Tests
{
    static class TestPool
    {
        const BindingFlags ANY = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// The module pool exactly as frmMain fills it.
        /// </summary>
        public static ModulePool create()
        {
            frmMain f = new frmMain();
            call(f, "fillModulePool");
            return get<ModulePool>(f, "modulePool");
        }

        public static T get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, ANY).GetValue(o);
        }

        public static object call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, ANY).Invoke(o, args);
        }
    }
}
