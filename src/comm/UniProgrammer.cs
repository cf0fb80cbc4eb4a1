/*
 * Talks to a programmer device over a fixed 115200 8N1 host link. On open it sends the device a
 * framed config packet carrying the target module's baud, data bits, stop bits, parity and duplex,
 * and then checks the reply. Any failure during open closes the port and is rethrown as
 * CommException. Plain sendReceive calls pass outgoing data through Utils.escapeData with DLE
 * before writing, while config packets are written unescaped and must pass checkResponses.
 */
using LMControlV3.modules;
using LMControlV3.shared;
using LMControlV3.utils;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace LMControlV3.comm
{
    public class UniProgrammer : ICommunicator
    {
        /// <summary>
        /// Host-side speed, fixed whatever CommSettings holds; only cs.comport is taken from the
        /// settings, and the module's own line settings are sent to the device instead.
        /// </summary>
        private const int BAUDRATE = 115200;
        private const int STX = 0x02;
        private const int ETX = 0x03;
        private const int DLE = 0x00;
        private const int ESCAPE_CMD_CONFIG_MODE = 1;
        private const int PACKET_ID_CONFIG = 0x01;

        private SerialPort port;
        private Module module;

        public UniProgrammer()
        {
            port = new SerialPort();
        }

        public void closePort()
        {
            port.Close();
        }

        public string[] enumPorts()
        {
            return SerialPort.GetPortNames();
        }

        public void openPort(CommSettings cs, Module m)
        {
            try
            {
                module = m;
                port.BaudRate = BAUDRATE;
                port.DataBits = 8;
                port.StopBits = StopBits.One;
                port.Parity = Parity.None;

                port.PortName = cs.comport;
                port.Open();

                // Runs only after Open succeeds, because it writes the config packet to the port.
                setTargetComSettings(cs, m);
            }
            catch (Exception e)
            {
                // Closing here releases the port when the config exchange fails after the port was
                // opened.
                port.Close();
                throw new CommException(e.Message);
            }
        }

        public bool portIsOpen()
        {
            return port.IsOpen;
        }

        public byte[] sendReceive(byte[] output, int delay, bool doEscape)
        {
            if (doEscape)
                output = Utils.escapeData(output, DLE);

            port.DiscardInBuffer();
            port.Write(output, 0, output.Length);
            Thread.Sleep(delay);

            // Reads whatever arrived within the delay; framing is checked only by sendCommand.
            int b = port.BytesToRead;
            byte[] response = new byte[b];
            port.Read(response, 0, b);

            return response;
        }

        public byte[] sendReceive(byte[] output, int delay)
        {
            return sendReceive(output, delay, true);
        }

        public byte[] sendReceive(byte output, int delay, bool doEscape)
        {
            byte[] data = { output };
            return sendReceive(data, delay, doEscape);
        }

        public byte[] sendReceive(byte output, int delay)
        {
            return sendReceive(output, delay, true);
        }

        public string getName()
        {
            return "Uni-Prog";
        }

        /// <summary>
        /// Little-endian, so 115200 (0x0001C200) is appended as 00 C2 01 00.
        /// </summary>
        private void addUINT32(List<byte> l, UInt32 v)
        {
            l.Add((byte)v);
            l.Add((byte)(v >> 8));
            l.Add((byte)(v >> 16));
            l.Add((byte)(v >> 24));
        }

        /// <summary>
        /// Needs at least 5 bytes, with STX first, ETX last and a zero status byte at index 2;
        /// otherwise it throws.
        /// </summary>
        private void checkResponses(byte[] response)
        {
            if (response.Length < 5)
                throw new CommException("Programmer Error: Response length invalid");
            if (response[0] != STX)
                throw new CommException("Programmer Error: STX Missing");
            if (response[response.Length - 1] != ETX)
                throw new CommException("Programmer Error: ETX Missing");
            if (response[2] != 0)
                throw new CommException("Programmer Error: Status Error");
        }

        private void sendCommand(byte[] data)
        {
            // Sent unescaped with a fixed 500 ms wait before the reply is read.
            byte[] response = sendReceive(data, 500, false);
            checkResponses(response);
        }

        /// <summary>
        /// For the 11-byte config payload this gives a 17-byte frame: four header bytes, the
        /// payload, then 0x55 and ETX.
        /// </summary>
        private byte[] generatePacket(int packetid, byte[] payload)
        {
            List<byte> l = new List<byte>();
            l.Add(DLE);
            l.Add(ESCAPE_CMD_CONFIG_MODE);
            l.Add(STX);
            l.Add((byte)packetid);
            l.AddRange(payload);
            l.Add(0x55);
            l.Add(ETX);
            return l.ToArray();
        }

        private void setTargetComSettings(CommSettings cs, Module m)
        {
            List<byte> l = new List<byte>();
            // Payload layout: a 4-byte baud, data bits, stop bits, a parity code, a duplex flag,
            // then three zero bytes, 11 bytes in all.
            addUINT32(l, (uint)m.getBaud());
            l.Add((byte)m.getDatabits());
            l.Add((byte)m.getStopBits());

            // The device codes are None 0, Odd 1 and Even 2; any other parity mode falls back to
            // 0.
            switch (m.getParity())
            {
                case Parity.None:
                    l.Add(0x00);
                    break;
                case Parity.Even:
                    l.Add(0x02);
                    break;
                case Parity.Odd:
                    l.Add(0x01);
                    break;
                default:
                    l.Add(0x00);
                    break;
            }
            if (m.isHalfDuplex())
                l.Add(0x01);
            else
                l.Add(0x00);
            l.Add(0x00);
            l.Add(0x00);
            l.Add(0x00);

            byte[] packet = generatePacket(PACKET_ID_CONFIG, l.ToArray());
            sendCommand(packet);
        }
    }
}
