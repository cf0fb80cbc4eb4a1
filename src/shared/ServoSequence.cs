/*
 * Holds one servo sequence, a pulse value plus a list of servo commands, and converts it to and
 * from a fixed-size byte record. The record is the pulse as a little-endian word, a command count
 * byte, then as many command slots as the sequence definition allows. Unused slots are padded on
 * write and skipped on read, so every record has the same length.
 */
using System;
using System.Collections.Generic;
using LMControlV3.utils;

namespace LMControlV3.shared
{
    public class ServoSequence
    {
        internal UInt16 pulse;
        internal List<ServoCMD> commands;
        //sequence definition
        SQ_Definition def;

        public ServoSequence(SQ_Definition def)
        {
            this.def = def;
            commands = new List<ServoCMD>();
        }

        public void set(Queue<byte> l)
        {
            // The pulse comes first, low byte then high byte, matching what addRawToList writes.
            pulse = Utils.bytesToIntFromQueue(l);
            int ccount = l.Dequeue(); //cmd count               
            commands = new List<ServoCMD>(ccount);
            // Every slot is read even past the stored count, and unused ones are taken as three
            // bytes each, so the queue ends at the start of the next record; counted commands
            // beyond the slot limit are not read.
            for (int j = 0; j < def.maxCommandsPerSequence(); j++)
            {
                if (j < ccount)
                {
                    commands.Add(ServoCMD.createFromQueue(l));
                }
                else
                {
                    l.Dequeue(); l.Dequeue(); l.Dequeue();
                }
            }            
        }

        public void addRawToList(List<byte> l)
        {
            Utils.addWordToList(pulse, l);
            l.Add((byte)commands.Count);
            // Slots after the last command are filled with command 0, keeping the record at its
            // fixed length.
            ServoCMD nop = ServoCMD.createCommand(0);
            for (int j = 0; j < def.maxCommandsPerSequence(); j++)
            {
                if (j < commands.Count) 
                {
                    commands[j].addRaw(l);                                        
                }
                else
                {
                    nop.addRaw(l);
                }
            }                        
        }

        public void removeCommand(int ix)
        {
            if (ix < 0 || ix >= commands.Count)
            {
                throw new IndexOutOfRangeException("Tried to remove item " + ix + " from list");
            }
            // Shifts later entries down by one, then drops the last one.
            for (int j = ix; j < commands.Count-1; j++)
            { 
                commands[j] = commands[j+1];
            }   
            commands.RemoveAt(commands.Count-1);
        }

        public override string ToString()
        {
            string ret = "Sequence: Pulse: " + pulse + "µS\n";            
            foreach (ServoCMD scmd in commands)
            {
                // A null entry in the list is shown as -NOP- instead of being dereferenced.
                if (scmd == null)
                {
                    ret += "-NOP-\n";
                    continue;
                }
                ret += scmd.ToString()+"\n";
            }
            return ret;
        }        
    }
}
