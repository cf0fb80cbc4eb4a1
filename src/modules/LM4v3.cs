/*
 * Defines an LM5 subclass that reports ID 0x12, the name "LM4 v3" and its own six-colour output
 * list.
 */
using System.Drawing;

namespace LMControlV3.modules
{
    public class LM4v3:LM5
    {
        /// <summary>
        /// Static fields are not virtual, so this array is returned only through the outputColors
        /// override below.
        /// </summary>
        protected new static Color[] outputColorsArray = new Color[] { Color.Black, Color.Brown, Color.Red, Color.Orange, Color.Yellow, Color.Green };

        public override int getID()
        {
            return 0x12;
        }

        public override string getName()
        {
            return "LM4 v3";
        }

        public override Color[] outputColors()
        {
            return outputColorsArray;
        }
    }
}
