/*
 * Wraps one SerialPort for request/response exchanges. openPort stores the CommSettings and opens
 * the port, and sendReceive later reads those settings to decide on echo removal, so openPort must
 * come first. Failures in opening, closing and exchanging are rethrown as CommException with the
 * inner message.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace LMControlV3.comm
{
    public class Communicator
    {
        /// <summary>
        /// Assigned only by openPort.
        /// </summary>
        private CommSettings settings;
        private SerialPort serial;

        public Communicator()
        {
            serial = new SerialPort();
        }

        public void openPort(CommSettings cs)
        {
            try
            {
                settings = cs;
                serial.PortName = cs.comport;
                serial.Parity = cs.parity;
                serial.DataBits = cs.databits;
                serial.StopBits = cs.stopbits;
                serial.BaudRate = cs.baud;
                serial.Open();
            }
            catch (Exception e)
            {
                throw new CommException(e.Message);
            }
        }

        public void closePort()
        {
            try
            {
                serial.Close();
            }
            catch(Exception e)
            {
                throw new CommException(e.Message);
            }
        }

        private void discardInBytes(int count)
        {
            // Clamping to BytesToRead makes the read take only bytes already buffered.
            count = Math.Min(count, serial.BytesToRead);
            byte[] data = new byte[count];
            serial.Read(data, 0, count);
        }

        public byte[] sendReceive(byte[] output, int delay)
        {
            try
            {
                // Clearing both buffers keeps stale bytes from an earlier exchange out of this
                // reply.
                serial.DiscardInBuffer();
                serial.DiscardOutBuffer();
                serial.Write(output, 0, output.Length);
                // No framing: the reply is whatever arrived within delay milliseconds.
                Thread.Sleep(delay);
                // On a half-duplex line the request echoes back first, so a 3-byte request drops 3
                // leading bytes before the reply.
                if (settings.halfduplex)
                    discardInBytes(output.Length);
                // Sized from a snapshot of BytesToRead, so an empty reply gives an empty array.
                byte[] data = new byte[serial.BytesToRead];
                serial.Read(data, 0, data.Length);
                return data;
            }
            catch (Exception e)
            {
                throw new CommException(e.Message);
            }
        }

        public byte[] sendReceive(byte output, int delay)
        {
            byte[] tmpArr = { output };
            return sendReceive(tmpArr, delay);
        }

        public string[] enumPorts()
        {
            return SerialPort.GetPortNames();
        }

        public bool portIsOpen()
        {
            return serial.IsOpen;
        }
    }
}
