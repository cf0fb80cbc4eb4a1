using System;
using System.Diagnostics;
using System.IO;
using LMControlV3.modules;

namespace LMControlV3.Tests
{
    /// <summary>
    /// Runs stubs/lm_device.py on a temporary link path, starting from the given config saved as a
    /// .lmc image by the program itself. Dispose stops it.
    /// </summary>
    public sealed class StubDevice : IDisposable
    {
        public readonly string link;
        private readonly string image;
        private readonly Process proc;

        public StubDevice(Module m, byte[] config, string options)
        {
            string tmp = Path.Combine(Path.GetTempPath(), "lmstub-" + Guid.NewGuid().ToString("N"));
            link = tmp + ".tty";
            image = tmp + ".lmc";
            string script = Path.Combine(repoRoot(), "stubs", "lm_device.py");
            new ModuleControl().saveConfigToFile(config, m, image);
            ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + script + "\" \"" + link + "\" \"" + image + "\" " + options);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            proc = Process.Start(psi);
            // The stub prints its link path once the pseudo-terminal is ready.
            if (proc.StandardOutput.ReadLine() != link)
            {
                throw new InvalidOperationException("stub did not start");
            }
        }

        private static string repoRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }

        public void Dispose()
        {
            proc.Kill();
            proc.WaitForExit();
            File.Delete(link);
            File.Delete(image);
        }
    }
}
