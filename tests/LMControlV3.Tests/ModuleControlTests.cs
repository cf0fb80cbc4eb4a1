/*
 * Exercises ModuleControl against a stub device. Reading after open returns the stub's start
 * config, and a written config reads back. A write to a stub acting as another module is rejected.
 * Detection finds both the SQ1 and the Nano, the latter with the stub's --echo option. A saved
 * .lmc file loads back, while a wrong-length file throws. xUnit builds a new instance per test, so
 * each test gets its own ModuleControl and temp file name. Dispose closes the port, stops any stub
 * and deletes the file.
 */
using System;
using System.IO;
using LMControlV3.modules;
using LMControlV3.shared;
using Xunit;

namespace LMControlV3.Tests
{
    /// <summary>
    /// ModuleControl against stubs/lm_device.py; needs stubs/ttyshim.so in LD_PRELOAD.
    /// </summary>
    public class ModuleControlTests : IDisposable
    {
        /// <summary>
        /// Static, so the pool and the frmMain built to fill it are made once for the class rather
        /// than per test.
        /// </summary>
        static readonly ModulePool pool = TestPool.create();

        readonly Module sq1 = pool.findModule(160);
        readonly Module nano = pool.findModule(0x13);
        readonly byte[] sqConfig = new SQ_DataModel_v1(new SQ1()).getRaw();
        readonly byte[] nanoConfig = new LM_DataModel_v1(new LM5Nano()).getRaw();
        readonly ModuleControl mc = new ModuleControl();
        readonly string file = Path.Combine(Path.GetTempPath(), "lmtest-" + Guid.NewGuid().ToString("N") + ".lmc");
        StubDevice dev;

        public void Dispose()
        {
            mc.closePort();
            if (dev != null)
            {
                dev.Dispose();
            }
            // File.Delete does not throw for a missing file, so tests that never write one still
            // dispose without error.
            File.Delete(file);
        }

        private byte[] changedSqConfig()
        {
            // Cloning leaves sqConfig untouched; each call returns an equal array that differs
            // from the start config in byte 0, so write and compare get the same bytes.
            byte[] c = (byte[])sqConfig.Clone();
            c[0]++;
            return c;
        }

        [Fact]
        public void ReadConfigReturnsTheStartConfig()
        {
            dev = new StubDevice(sq1, sqConfig, "");
            mc.openPort(dev.link, sq1);
            Assert.Equal(sqConfig, mc.readConfig(sq1));
        }

        [Fact]
        public void WrittenConfigIsReadBack()
        {
            dev = new StubDevice(sq1, sqConfig, "");
            mc.openPort(dev.link, sq1);
            mc.writeConfig(changedSqConfig(), sq1);
            Assert.Equal(changedSqConfig(), mc.readConfig(sq1));
        }

        [Fact]
        public void WriteForAnotherModuleIsRefused()
        {
            dev = new StubDevice(nano, nanoConfig, "");
            // The stub runs as the Nano while the port is opened for the SQ1, so the SQ1 write is
            // refused with the message below.
            mc.openPort(dev.link, sq1);
            ModuleException e = Assert.Throws<ModuleException>(() => mc.writeConfig(sqConfig, sq1));
            Assert.Equal("data not accepted by module", e.Message);
        }

        private void assertDetected(Module m, byte[] config, string options)
        {
            dev = new StubDevice(m, config, options);
            ModuleDetectionResult res = mc.detectModule(dev.link, pool);
            Assert.Same(m, res.foundModule);
            Assert.Equal(config, res.config);
        }

        [Fact]
        public void DetectFindsFullDuplexModule()
        {
            assertDetected(sq1, sqConfig, "");
        }

        [Fact]
        public void DetectFindsHalfDuplexModule()
        {
            // The --echo option makes the stub echo what it receives, the half-duplex case that
            // detection must still recognise.
            assertDetected(nano, nanoConfig, "--echo");
        }

        [Fact]
        public void SavedFileLoadsBack()
        {
            mc.saveConfigToFile(nanoConfig, nano, file);
            AutoModuleConfig cfg = mc.loadConfigFromFile(file, pool);
            Assert.Same(nano, cfg.m);
            Assert.Equal(nanoConfig, cfg.config);
        }

        [Fact]
        public void FileOfWrongLengthIsRefused()
        {
            // Three bytes starting with the SQ1 ID 160 fall far short of its 208-byte config, so
            // the load throws.
            File.WriteAllBytes(file, new byte[] { 160, 0, 0 });
            Assert.Throws<ModuleException>(() => mc.loadConfigFromFile(file, pool));
        }
    }
}
