/*
 * Drives a serial port directly. openPort copies the settings onto the port and opens it. Each
 * sendReceive clears both buffers, writes, sleeps for the given delay, then returns whatever bytes
 * have arrived. On a half-duplex line it first drops the echoed request bytes. Port errors are
 * rethrown as CommException carrying the original message.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Threading;
using LMControlV3.utils;
using System.Windows.Forms;
using LMControlV3.modules;

namespace LMControlV3.comm
{
    public class LMProg : ICommunicator
    {
        CommSettings settings;
        SerialPort serial;

        public LMProg()
        {
            serial = new SerialPort();
        }

        public void openPort(CommSettings cs, Module m) 
        {
            try
            {
                // Kept because sendReceive reads settings.halfduplex, so openPort must run before
                // any exchange.
                settings = cs;

                serial.PortName = cs.comport;
                serial.Parity = cs.parity;
                serial.DataBits = cs.databits;
                serial.StopBits = cs.stopbits;
                serial.BaudRate = cs.baud;

                serial.Open();
            }
            catch (Exception ex)
            {
                throw new CommException(ex.Message);
            }
        }

        public void closePort()
        {
            try
            {
                serial.Close();
            }
            catch (Exception ex)
            {
                throw new CommException(ex.Message);
            }
        }

        private void discardInBytes(int count)
        {
            // Clamped to what is buffered: with 5 bytes sent but only 3 received, only 3 are read.
            count = Math.Min(count, serial.BytesToRead);
            byte[] buffer = new byte[count];
            // Mono's Read waits for input even for a count of 0, so it is called only with data.
            if (count > 0) serial.Read(buffer, 0, count);
        }

        public byte[] sendReceive(byte[] output, int delay) 
        {
            try
            {
                // Clears leftover input from earlier exchanges, so the response holds only bytes
                // received after this write.
                serial.DiscardInBuffer();
                serial.DiscardOutBuffer();

                serial.Write(output, 0, output.Length);
                Thread.Sleep(delay);

                if (settings.halfduplex)
                {
                    // On a half-duplex line the sent bytes come back as echo ahead of the reply,
                    // so that many are dropped first.
                    discardInBytes(output.Length);
                }

                // There is no framing or length check: the response is whatever arrived within the
                // delay, and it may be empty.
                byte[] response = new byte[serial.BytesToRead];
                if (response.Length > 0) serial.Read(response, 0, response.Length);

                return response;
            }
            catch (Exception ex)
            {
                throw new CommException(ex.Message);
            }
        }
        
        public byte[] sendReceive(byte output, int delay)
        {
            byte[] data = { output };
            return sendReceive(data, delay);
        }

        public string[] enumPorts()
        {
            return SerialPort.GetPortNames();
        }

        public bool portIsOpen()
        {
            return serial.IsOpen;
        }

        public string getName()
        {
            return "LM-Prog";
        }

    }
}
