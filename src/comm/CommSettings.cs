using System.IO.Ports;

namespace LMControlV3.comm
{
    /// <summary>
    /// Serial line settings for one module, filled by ModuleControl and read by the links.
    /// </summary>
    public class CommSettings
    {
        public string comport;
        public int baud;
        public int databits;
        public Parity parity;
        public StopBits stopbits;
        public bool halfduplex;
    }
}
