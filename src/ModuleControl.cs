using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;

namespace LMControlV3
{
    /// <summary>
    /// Class wich provides access to LM5 Module commication
    /// </summary>
    class ModuleControl
    {
        LMControlV3.comm.ICommunicator comm;
        
        LMControlV3.comm.CommSettings cs;
        

        /// <summary>
        /// Creates a new Module-Control instance
        /// </summary>
        public ModuleControl()
        {
            comm = new LMControlV3.comm.LMProg();
            cs = new comm.CommSettings();
        }

        /// <summary>
        /// Checks if the communication port is open
        /// </summary>
        /// <returns>true if open, esle false</returns>
        public bool portIsOpen()
        {
            return comm.portIsOpen();
        }

        /// <summary>
        /// Returns the largest config I/O delay in the group so one wait covers its slowest member.
        /// Starts from Int16.MinValue, so an empty list would return -32768.
        /// </summary>
        private int findMaxDelay(List<modules.Module> l)
        {
            int highest = Int16.MinValue;
            foreach (modules.Module m in l)
            {
                if (m.getConfigIODelayMs() > highest)
                    highest = m.getConfigIODelayMs();
            }
            return highest;
        }

        /// <summary>
        /// Trys to autodetect a module on the given port
        /// </summary>
        /// <param name="comPort">The port to autdetect the module on</param>
        /// <param name="pool">A module pool with all available modules</param>
        /// <returns>Returns a ModuleDetectionResult, if no module is found an exception (ModuleException) is thrown</returns>
        public ModuleDetectionResult detectModule(String comPort, ModulePool pool)
        {
            //project all the modules to there communication settings, so we only have to change that one time
            Dictionary<String, List<modules.Module>> grp = new Dictionary<string, List<modules.Module>>();
            String mapKey;
            foreach (modules.Module m in pool.listModules())
            {
                // Modules with equal baud, data bits, stop bits, parity and duplex mode share a
                // key, so the port is reopened once per distinct setting rather than once per
                // module.
                mapKey = "CS" + m.getBaud() + m.getDatabits() + m.getStopBits() + m.getParity() + m.isHalfDuplex();
                if (!grp.ContainsKey(mapKey))
                {
                    grp.Add(mapKey, new List<modules.Module>());
                    Console.WriteLine("Group created: " + mapKey);
                }
                grp[mapKey].Add(m);
            }

            //loop all groups of modules
            foreach (List<modules.Module> group in grp.Values)
            {
                Console.WriteLine("Trying group");
                //from here on o an error is counted as Com Error, result: group couldn't communicate
                try
                {
                    //use a reference module-object to form the communication settings for the whole group
                    modules.Module refModule = group[0];
                    //close the port if its open
                    if (portIsOpen())
                    {
                        closePort();
                    }
                    //open the port with the given settings of the current module
                    openPort(comPort, refModule);
                    //find the maximum delay of the group-members to wait
                    int wait = findMaxDelay(group);
                    // The read-config command of the first module is sent for the whole group;
                    // every module in a group is assumed to answer that same command.
                    byte[] b = comm.sendReceive(refModule.readConfigCommandByte(), wait);
                    // The link has already dropped a half-duplex echo, so the module ID is the
                    // first byte in both modes.
                    if (b.Length < 1)
                        continue;
                    int module_id = b[0];
                    Console.WriteLine("Trying Module with id: " + module_id);
                    //still conecting the answer to an object means success!, also return after success
                    try
                    {
                        //get the module with the ID received from the pool
                        modules.Module foundMod = pool.findModule(module_id);
                        ModuleDetectionResult res = new ModuleDetectionResult();
                        Console.WriteLine("Module found :" + foundMod.getName());
                        //unpack the config and check the checksum
                        List<byte> raw = new List<byte>(b);
                        unpackConfig(raw, foundMod);
                        res.foundModule = foundMod;
                        res.config = raw.ToArray();
                        return res;
                    }
                    catch (ModuleException)
                    {
                        Console.WriteLine("Module not found");
                        continue;
                    }
                }
                //some communication error
                catch (comm.CommException e)
                {
                    closePort();
                    throw new ModuleException(e.Message);
                }
            }
            // Reached only when no group produced a valid module and config; the port is closed
            // before the exception is thrown.
            closePort();
            Console.WriteLine("No Module recognized");
            throw new ModuleException("No Module recognized");
        }

        /// <summary>
        /// Fills the given "CommSettings" object with the ones of given module
        /// </summary>
        /// <param name="comPort">The com port to initiize</param>
        /// <param name="m">The module to get the settings from</param>
        /// <param name="cs">The (empty) comm settings object</param>
        private void fillCommSettings(String comPort, modules.Module m, comm.CommSettings cs)
        {
            cs.baud = m.getBaud();
            cs.parity = m.getParity();
            cs.stopbits = m.getStopBits();
            cs.databits = m.getDatabits();
            cs.halfduplex = m.isHalfDuplex();
            cs.comport = comPort;
        }
        
        /// <summary>
        /// Opens a communication port with the given module
        /// </summary>
        /// <param name="comPort">The port to initiize</param>
        /// <param name="m">The module (with account of the comm settings)</param>
        public void openPort(String comPort, modules.Module m)
        {
            try
            {
                fillCommSettings(comPort, m, cs);
                comm.openPort(cs, m);
            }
            catch (LMControlV3.comm.CommException e)
            {
                throw new ModuleException(e.Message);
            }
        }

        /// <summary>
        /// Set default comm port settings
        /// </summary>
        /// <param name="cs">The communication settings object</param>
        private void fillDefault(comm.CommSettings cs)
        {
            cs.baud = 2400;
            cs.databits = 8;
            cs.halfduplex = false;
            cs.parity = System.IO.Ports.Parity.None;
            cs.stopbits = System.IO.Ports.StopBits.One;
        }

        /// <summary>
        /// Closes the communication port
        /// </summary>
        public void closePort()
        {
            try
            {
                comm.closePort();
            }
            catch (comm.CommException e)
            {
                throw new ModuleException(e.Message);
            }
        }

        /// <summary>
        /// Unpacks a config recived from the module
        /// </summary>
        /// <param name="raw">List containing the config</param>
        /// <param name="m">The module</param>
        public void unpackConfig(List<byte> raw, modules.Module m)
        {
            int len = raw.Count;
            int exp = m.getConfigLen() + m.getChecksumGen().getChecksumLen() + 1;
            // Empty input is caught here first, since raw[0] would otherwise throw.
            if (len == 0)
            {
                throw new ModuleException("No Answer");
            }
            int moduleId = raw[0];
            if (moduleId != m.getID())
            {
                throw new ModuleException("Wrong module selected (" + moduleId + "!="+m.getID()+")");
            }
            if (exp != len)
            {
                throw new ModuleException("Invalid data len (" + exp + "!=" + len + ")");
            }
            // The checksum is checked over the whole frame, ID byte included.
            if (!m.getChecksumGen().checkSumOk(raw.ToArray()))
            {
                throw new ModuleException("Wrong checksum");
            }
            // Removes the trailing checksum before the leading ID byte; doing it in the other
            // order would shift the checksum start by one. The list is changed in place and the
            // caller keeps only the config bytes.
            raw.RemoveRange(m.getConfigLen() + 1, m.getChecksumGen().getChecksumLen());
            raw.RemoveAt(0);
        }

        /// <summary>
        /// Reads the current config form the module
        /// </summary>
        /// <param name="m">The module to read the config from</param>
        /// <returns>The module-module config</returns>
        public byte[] readConfig(modules.Module m)
        {
            try
            {
                byte[] b = comm.sendReceive(m.readConfigCommandByte(), m.getConfigIODelayMs());
                List<byte> raw = new List<byte>(b);
                unpackConfig(raw, m);
                return raw.ToArray();
            }
            catch (LMControlV3.comm.CommException e)
            {
                throw new ModuleException("Com Error: " + e.Message);
            }
            
        }

        /// <summary>
        /// Packs the config to be sent to the module (with checksum)
        /// </summary>
        /// <param name="config">The config byte array</param>
        /// <param name="m">The module to send the config to</param>
        private void packConfigData(List<byte> config, modules.Module m)
        {
            config.Insert(0, (byte)m.getID());
            byte[] checksum = m.getChecksumGen().calcChecksum(config.ToArray());
            config.AddRange(checksum);
            int exp = m.getConfigLen() + m.getChecksumGen().getChecksumLen() + 1;
            // A config of the wrong length shows up only here, after packing, as a frame length
            // mismatch.
            if (config.Count != exp)
            {
                throw new ModuleException("Wrong data len (" + exp + "!=" + (config.Count) + ")");
            }
        }

        /// <summary>
        /// Sends the config to the module
        /// </summary>
        /// <param name="config"></param>
        /// <param name="m"></param>
        public void writeConfig(byte[] config, modules.Module m)
        {
            try
            {
                List<byte> data = new List<byte>(config);
                packConfigData(data, m);
                // The send-config command byte goes in front of the checksummed frame and is not
                // covered by the checksum.
                data.Insert(0, m.sendConfigCommandByte());
                // Uses a fixed 1200 ms wait, not the module's own config I/O delay.
                byte[] b = comm.sendReceive(data.ToArray(), 1200);
                if (b.Length == 0)
                {
                    throw new ModuleException("No Answer");
                }
                // 0x15 is the module's refusal and 0x06 its acceptance; only the first answer byte
                // is inspected.
                if (b[0] == 0x15)
                {
                    throw new ModuleException("data not accepted by module");
                }
                if (b[0] != 0x06)
                {
                    throw new ModuleException("Invalid Answer (" + b[0] + ")");
                }
            }
            catch (LMControlV3.comm.CommException e)
            {
                throw new ModuleException("Com Error: " + e.Message);
            }
        }

        /// <summary>
        /// Executes a single byte command on the given module
        /// </summary>
        /// <param name="c">The command</param>
        public void executeSimpleCommand(modules.StandaloneCommand c)
        {
            try
            {
                byte[] b = comm.sendReceive(c.commandSequence(), c.getDelayMs());
                // Exactly one answer byte is required; any other length counts as no answer.
                if (b.Length != 1)
                {
                    throw new ModuleException("No Answer");
                }
                if (b[0] == 0x15)
                {
                    throw new ModuleException("NAK received");
                }
                if (b[0] != 0x06)
                {
                    throw new ModuleException("Invalid Answer");
                }
            }
            catch (LMControlV3.comm.CommException e)
            {
                throw new ModuleException("Com Error: " + e.Message);
            }
        }

        /// <summary>
        /// Executes a more complete command
        /// </summary>
        /// <param name="c">The command</param>
        /// <returns>The unchecked data bytes the module echos</returns>
        public byte[] executeCommand(modules.Command c)
        {
            try
            {
                byte[] b = comm.sendReceive(c.commandSequence(), c.getDelayMs());
                return b;
            }
            catch (LMControlV3.comm.CommException e)
            {
                throw new ModuleException("Com Error: " + e.Message);
            }
        }

        /// <summary>
        /// enumerates the com ports of the device
        /// </summary>
        /// <returns>The enumerated list of com ports</returns>
        public String[] enumPorts()
        {
            return comm.enumPorts();
        }

        internal byte[] sendReceive(byte[] data, int delay)
        {
            try
            {
                return comm.sendReceive(data, delay);
            }
            catch (comm.CommException e)
            {
                throw new ModuleException(e.Message);
            }
        }

        /// <summary>
        /// Files hold the full packed frame with ID and checksum, so the size check and
        /// unpackConfig reject files written for another module.
        /// </summary>
        internal byte[] loadConfigFromFile(modules.Module m, string filename)
        {
            try
            {
                int exp = m.getConfigLen() + m.getChecksumGen().getChecksumLen() + 1;
                byte[] data = System.IO.File.ReadAllBytes(filename);
                int bytes = data.Length;
                Console.WriteLine("Bytes read: " + bytes);
                if (bytes < 1)
                {
                    throw new ModuleException("File is empty");
                }
                if (bytes != exp)
                {
                    throw new ModuleException("Wrong data len (" + exp + "!=" + bytes + ")");
                }
                List<byte> raw = new List<byte>(data);
                unpackConfig(raw, m);
                return raw.ToArray();
            }
            catch (System.Exception e)
            {
                throw new ModuleException(e.Message);
            }
            
        }

        /// <summary>
        /// The module type comes from the file's first byte. An unknown ID surfaces as
        /// ModuleException through the catch below.
        /// </summary>
        internal AutoModuleConfig loadConfigFromFile(String filename, ModulePool pool)
        {
            try
            {
                byte[] data = System.IO.File.ReadAllBytes(filename);
                int bytes = data.Length;
                Console.WriteLine("Bytes read: " + bytes);
                if (bytes < 1)
                {
                    throw new ModuleException("File is empty");
                }
                int module_id = data[0];
                modules.Module m = pool.findModule(module_id);
                // The expected size is taken only after the module is known, since config and
                // checksum length depend on it.
                int exp = m.getConfigLen() + m.getChecksumGen().getChecksumLen() + 1;
                if (bytes != exp)
                {
                    throw new ModuleException("Wrong data len (" + exp + "!=" + bytes + ")");
                }
                List<byte> raw = new List<byte>(data);
                unpackConfig(raw, m);
                byte[] config = raw.ToArray();
                AutoModuleConfig cfg = new AutoModuleConfig();
                cfg.config = config;
                cfg.m = m;
                return cfg;
            }
            catch (System.Exception e)
            {
                throw new ModuleException(e.Message);
            }
        }

        /// <summary>
        /// Writes the same packed frame that loadConfigFromFile expects back.
        /// </summary>
        internal void saveConfigToFile(byte[] config, modules.Module m, string filename)
        {
            try
            {
                List<byte> raw = new List<byte>(config);
                packConfigData(raw, m);
                Console.WriteLine("Bytes to save: " + raw.Count);
                System.IO.File.WriteAllBytes(filename, raw.ToArray());
            }
            catch (System.Exception e)
            {
                throw new ModuleException(e.Message);
            }
        }

        /// <summary>
        /// Writes a random config, waits 500 ms, reads it back and requires a byte-for-byte match.
        /// </summary>
        internal void testModule(modules.Module m)
        {
            try
            {
                // The millisecond part of the current time seeds the test config.
                Random rand = new Random(DateTime.Now.Millisecond);
                byte[] testConf = new byte[m.getConfigLen()];
                rand.NextBytes(testConf);
                writeConfig(testConf, m);
                Thread.Sleep(500);
                byte[] readConf = readConfig(m);
                if (!readConf.SequenceEqual(testConf))
                {
                    throw new ModuleException("Config not OK");
                }
            }
            catch (ModuleException e)
            {
                throw e;
            }
            catch (System.Exception e)
            {
                throw new ModuleException(e.Message);
            }
        }
    }


}
