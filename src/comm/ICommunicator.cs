/*
 * Defines the contract for serial programmers: port listing, opening for a module, timed
 * send-and-receive, closing and a display name.
 */
using LMControlV3.modules;
using System.Windows.Forms;

namespace LMControlV3.comm
{
    public interface ICommunicator
    {
        void closePort();
        string[] enumPorts();
        void openPort(CommSettings cs, Module m);
        bool portIsOpen();
        byte[] sendReceive(byte output, int delay);
        byte[] sendReceive(byte[] output, int delay);
        string getName();
    }
}
