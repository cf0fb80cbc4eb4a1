/*
 * Declares the calls a command editing view offers: a header, two numeric value fields with unit,
 * decimals and range, one list choice, and a servo move and selector, each read back through a
 * getter.
 */
namespace LMControlV3.gui
{
    public interface CommandInterface
    {
        void setHeader(string header);

        void showValue1(string valName, decimal value, string unit, int decimals, decimal min, decimal max);

        void showValue2(string valName, decimal value, string unit, int decimals, decimal min, decimal max);

        void showValue3(string valName, string[] list, int selected);

        decimal getVal1();

        decimal getVal2();

        int getVal3Index();

        void showMoveServo(int value);

        int getServoIndex();

        void showServoSelector();
    }

}
