/*
 * Checks module definitions and data models without any device. Each LM config length must match
 * what its model writes, and a beacon model must round-trip arbitrary bytes. verifyContent must
 * refuse each broken rule, the KSQ tables must hold the right number of steps, and user sequences
 * must pack bits across byte boundaries.
 */
using System;
using System.Linq;
using LMControlV3;
using LMControlV3.modules;
using LMControlV3.shared;
using Xunit;

namespace LMControlV3.Tests
{
    public class ModuleTests
    {
        [Fact]
        public void EveryModuleConfigLenMatchesItsModel()
        {
            // Only LM_Definition_v1 modules can build an LM_DataModel_v1, so any other modules in
            // the pool are skipped.
            foreach (Module m in TestPool.create().listModules().Where(x => x is LM_Definition_v1))
            {
                Assert.Equal(m.getConfigLen(), new LM_DataModel_v1((LM_Definition_v1)m).getRaw().Length);
            }
        }

        [Fact]
        public void BeaconModelGivesBackItsBytes()
        {
            LM6 m = new LM6();
            byte[] raw = new byte[m.getConfigLen()];
            // The fixed seed 7 gives the same random bytes on every run.
            new Random(7).NextBytes(raw);
            Assert.Equal(raw, new LM_DataModel_v1(raw, m).getRaw());
        }

        [Fact]
        public void VerifyContentRefusesEachBrokenRule()
        {
            LM_DataModel_v1 model = new LM_DataModel_v1(new LM5());
            model.verifyContent();

            // Each step repairs the previous rule before breaking the next, so every throw belongs
            // to one rule; 30 is accepted as the top of the delay range.
            model.delay = 31;
            Assert.Equal("Delay had to be between 0 and 30 seconds", Assert.Throws<ModelContentException>(() => model.verifyContent()).Message);

            model.delay = 30;
            model.modecount = 3;
            model.norx_mode = 3;
            Assert.Equal("Invalid No-RX mode", Assert.Throws<ModelContentException>(() => model.verifyContent()).Message);

            model.norx_mode = 2;
            // Pulses of 1000 and 1049 are refused while 1000 and 1050 pass, so a gap of 49 between
            // these mode pulses fails and 50 succeeds.
            model.pulses[0] = 1000;
            model.pulses[1] = 1049;
            Assert.Throws<ModelContentException>(() => model.verifyContent());
            model.pulses[1] = 1050;
            model.verifyContent();
        }

        [Fact]
        public void KSQTableHoldsItsStepCount()
        {
            string[] names = new LM7Plus700().ksqInfo().currentNames();
            Assert.Equal(50, names.Length);
            Assert.Equal("2 % (14 mA)", names[0]);
            Assert.Equal("100 % (700 mA)", names[49]);
            // From 0 mA the steps up to the maximum are one more than the table holds.
            Assert.Equal(25, new LM_Variable_KSQInfo(2, 3, 0, 500, 25).currentNames().Length);
        }

        [Fact]
        public void UserSequenceKeepsBitsBeyondWholeBytes()
        {
            LightSequences seqs = new LightSequences(1, 12);
            // Twelve bits fill one byte and half of the next: 10110011 is 0xB3, and 1011 padded
            // with zeros is 0xB0.
            seqs.setSequence(0, "101100111011");
            Assert.Equal(new byte[] { 0xB3, 0xB0 }, seqs.getBytes(0));
        }
    }
}
