/*
 * Holds a module's KSQ current table. The constructor stores the channel count and bit map, then
 * fills parallel arrays of PWM bytes and labels. channelHasKSQ tests a channel's bit in that map.
 */
using System;

namespace LMControlV3.shared
{
    public class LM_Variable_KSQInfo : KSQInfo
    {
        private string[] names;
        private byte[] pwmValues;
        private int ksqCount;
        private byte ksqMap;

        /// <summary>
        /// Steps from minCurrentmA upward by maxCurrentmA/stepCount, at most stepCount entries.
        /// </summary>
        private void createPWMTable(int minCurrentmA, int maxCurrentmA, int stepCount)
        {
            names = new string[stepCount];
            pwmValues = new byte[stepCount];

            int index = 0;
            int percentage;
            // Scales so that maxCurrentmA maps to PWM 255; with a 500 mA maximum, 100 mA gives 51.
            double pwmPerMA = 255.0 / maxCurrentmA;
            int incrementmA = maxCurrentmA / stepCount;

            // When minCurrentmA exceeds the increment, the loop reaches the maximum early. For
            // example, 20 to 500 mA in 10 mA steps fills only 49 of 50 slots, leaving the last PWM
            // byte 0 and its name null.
            for (int mA = minCurrentmA; mA <= maxCurrentmA && index < stepCount; mA+= incrementmA)
            {
                pwmValues[index] = (byte)Math.Round(pwmPerMA * mA);

                percentage = Convert.ToInt16(((double)mA / (double)maxCurrentmA) * 100);
                names[index] = Convert.ToString(percentage) + " % (" + Convert.ToString(mA) + " mA)";
                index++;
            }
        }

        public LM_Variable_KSQInfo(int ksqCount, byte ksqMap, int minCurrentmA, int maxCurrentmA, int stepCount)
        {
            this.ksqCount = ksqCount;
            this.ksqMap = ksqMap;
            createPWMTable(minCurrentmA, maxCurrentmA, stepCount);
        }

        public int count()
        {
            return this.ksqCount;
        }

        public byte outMap()
        {
            return this.ksqMap;
        }

        public string[] currentNames()
        {
            return names;
        }

        public byte[] currentValues()
        {
            return pwmValues;
        }

        public bool channelHasKSQ(int channel)
        {
            // Each bit of the map marks one channel, so map 3 (binary 11) enables channels 0 and
            // 1.
            return (outMap() & (1 << channel)) > 0;
        }
    }
}
