/*
 * Keeps named sets of servo presets for the sequencer editor in one shared SQ_Presets object and
 * stores them in a binary file. Each ModulePreset holds Servo entries found by servo number. Each
 * Servo holds a default speed, an optional name and a list of stored pulse positions with optional
 * names. SQ_Presets forwards every per-servo call to the preset at currentIx, so selectPreset
 * decides which set later calls read and change. save writes the shared object to sq_presets.sqp,
 * and load reads it back through PresetBinder, which refuses types outside the preset classes.
 */
using System;
using LMControlV3.shared;
using LMControlV3.utils;
using System.Collections.Generic;
using System.Linq;

namespace LMControlV3.shared
{
    [Serializable]
    public class SQ_Presets
    {
        //preset[0] is always the default
        System.Collections.Generic.List<ModulePreset> preset;

        /// <summary>
        /// Static, so save does not write it; load replaces it with the object read from the file.
        /// </summary>
        private static SQ_Presets instance;

        /// <summary>
        /// Index into preset; it starts at 0, where the constructor puts the Default entry.
        /// </summary>
        private int currentIx;



        /**************************************************************
         * Singleton handling
         * ************************************************************/
        public static SQ_Presets getInstance()
        {
            // Created on first use with only the Default preset, unless load has already put an
            // object in place.
            if (instance == null)
            {
                instance = new SQ_Presets();
            }
            return instance;
        }


        /// <summary>
        /// FileMode.Create replaces any earlier file, and the relative path puts it in the current
        /// working directory. getInstance is called, so with nothing loaded this writes a fresh
        /// Default-only set.
        /// </summary>
        public static void save()
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.Stream fs = new System.IO.FileStream("sq_presets.sqp", System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
            bf.Serialize(fs, getInstance());
            fs.Close();

        }
        
        /// <summary>
        /// Laster inn Singelonen, eller oppretter ny
        /// </summary>
        public static void load()
        {
            // Any failure is swallowed and instance stays as it was: a missing file, a bad format
            // or a type refused by PresetBinder.
            try
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // With the binder set, every type named in the stream passes through BindToType
                // before an object of it is created.
                bf.Binder = new PresetBinder();
                System.IO.Stream fs = new System.IO.FileStream("sq_presets.sqp", System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                SQ_Presets sqsp;
                try
                {
                    sqsp = (SQ_Presets)bf.Deserialize(fs);
                }
                finally
                {
                    // Closes the file even when deserializing throws; the outer catch then takes
                    // the exception.
                    fs.Close();
                }
                // instance is replaced only after a complete read, so a failed load never leaves
                // it partly set.
                instance = sqsp;
            }
            catch (Exception) { } //Kan vi ignorere
        }

        /// <summary>
        /// Private so getInstance and load are the only ways to get an object; the Default preset
        /// lands at index 0.
        /// </summary>
        private SQ_Presets()
        {
            preset = new System.Collections.Generic.List<ModulePreset>();           
            createPreset("Default");           
        }

        /// <summary>
        /// The list indexer throws ArgumentOutOfRangeException if currentIx is outside the list,
        /// such as -1 after the last preset is deleted.
        /// </summary>
        private ModulePreset currentPreset()
        {   
            return preset[currentIx];
        }

        /// <summary>
        /// Sets what preset is active
        /// Will not save!
        /// </summary>
        /// <param name="presetIx">Presetindex to use</param>
        public void selectPreset(int presetIx)
        {
            // No range check here; a bad index only fails on the next call that reaches
            // currentPreset.
            currentIx = presetIx;
        }


        /// <summary>
        /// Returns a list of names of presets
        /// </summary>
        /// <returns></returns>
        public string[] getPresetList()
        {
            // Names come in list order, so a name's position is the index to pass to selectPreset
            // or deletePreset.
            List<string> x = new List<string>();
            for (int i = 0; i < preset.Count; i++)
            {
                x.Add(preset[i].getName());
            }
            
            return x.ToArray<string>();
        }


        /// <summary>
        /// Creates a new preset in the list
        /// </summary>
        /// <param name="name">Name of the new preset</param>
        public void createPreset(string name)
        {
            // Appends without looking for an existing name, so duplicate names are possible and
            // only their index tells them apart.
            preset.Add(new ModulePreset(name));
        }       

        /// <summary>
        /// Store a position on servo for this preset
        /// </summary>
        /// <param name="servoNr"></param>
        /// <param name="pulse"></param>
        /// <param name="name">null for remove name, just use number</param>
        public void storePos(int servoNr, int pulse, string name)
        {
            // Adds the servo to the active preset if missing; a pulse already stored only has its
            // name replaced.
            currentPreset().storePos(servoNr, pulse, name);
        }


        public string[] getPosNames(int servoNr)
        {
            // Empty array when the servo has no entry. Entries are null for positions stored
            // without a name and follow the order getPulse indexes use.
            return currentPreset().getPosNames(servoNr);
        }

        public int getPulse(int servoNr, int posIx)
        {
            // posIx is a position in the list from getPosNames; an unknown servo or a bad index
            // throws ArgumentOutOfRangeException.
            return currentPreset().getPulse(servoNr, posIx);
        }

        public string pulseToString(int servoNr, int pulse)
        {
            // Gives the stored name of that exact pulse, or else the pulse as text followed by µS.
            return currentPreset().pulseToString(servoNr, pulse);
        }


        public void setDefaultSpeed(int servoNr, int speed)
        {
            currentPreset().setDefaultSpeed(servoNr, speed);
        }

        /// <summary>
        /// Reading adds a servo entry if none exists, so this changes the preset; a new servo
        /// reports 255.
        /// </summary>
        public int getDefaultSpeed(int servoNr)
        {
            return currentPreset().getDefaultSpeed(servoNr);
        }

        public int getPulseIndex(int servoNr, int pulse)
        {
            // Returns -1 when the servo or the exact pulse is not stored.
            return currentPreset().getPulseIndex(servoNr, pulse);
        }

        public string servoname(int servoNr)
        {
            // Also adds the servo if missing; with no name set it returns a letter made from the
            // number, 0 giving A.
            return currentPreset().servoname(servoNr);
        }

        public void setServoName(int servoNr, string name)
        {
            currentPreset().setServoName(servoNr, name);
        }

        public int currentPresetIx()
        {
            return currentIx;
        }


        /// <summary>
        /// Removing the last remaining preset leaves currentIx at -1, after which every per-preset
        /// call throws. Removing a preset before the current one moves currentIx with the list, so
        /// the same preset stays active.
        /// </summary>
        public void deletePreset(int ix)
        {
            preset.RemoveAt(ix);
            // Deleting the active preset itself keeps the index, so the next preset becomes
            // active, or the new last one if the deleted one was at the end. For example, with
            // three presets and currentIx 2, deleting 2 gives currentIx 1.
            if (ix < currentIx)
            {
                currentIx--;
            }
            if (currentIx >= preset.Count)
            {
                currentIx = preset.Count-1;
            }
        }

        public void clearAll()
        {
            // Removes every servo, with its name, speed and positions, from the active preset
            // only; the preset and its name stay.
            currentPreset().clearAll();
        }


        public bool pulseHasName(int servoNr, int pulse)
        {
            // True once any position with that exact pulse is stored for the servo, whether or not
            // it has a name.
            return currentPreset().pulseHasName(servoNr, pulse);
        }


        /***************
         * EMBEDDED CLASSES
         * *************/

        /// <summary>
        /// Only lets the preset types through when reading the preset file
        /// </summary>
        private sealed class PresetBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Resolves the type from the stream's assembly and type name, then checks it before
            /// returning it. Arrays are unwrapped to their element type first, so int[][] is judged
            /// as int.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type t = Type.GetType(typeName + ", " + assemblyName);
                Type check = t;
                while (check != null && check.IsArray)
                {
                    check = check.GetElementType();
                }
                // A name that cannot be resolved gives null and is refused just like a type
                // outside the allowed set.
                if (check == null || !isAllowed(check))
                {
                    throw new System.Runtime.Serialization.SerializationException("Type not allowed: " + typeName);
                }
                return t;
            }

            /// <summary>
            /// Passes primitives, string, SQ_Presets and the classes nested in it, and
            /// List&lt;T&gt; when T itself passes; anything else, other generic types included, is
            /// refused.
            /// </summary>
            private static bool isAllowed(Type t)
            {
                if (t.IsPrimitive || t == typeof(string))
                {
                    return true;
                }
                if (t == typeof(SQ_Presets) || t.DeclaringType == typeof(SQ_Presets))
                {
                    return true;
                }
                // Checked recursively, so List<List<string>> passes and List<object> does not.
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    return isAllowed(t.GetGenericArguments()[0]);
                }
                return false;
            }
        }
        
        /// <summary>
        /// One named preset; storePos and the other adding calls go through findOrAddServo, so
        /// servos holds at most one Servo per number.
        /// </summary>
        [Serializable]
        class ModulePreset
        {
            private List<Servo> servos;
            private string name;

            public ModulePreset(string name)
            {
                this.name = name;
                servos = new List<Servo>();                
            }

       


            /// <summary>
            /// Linear search by servo number; null when absent, which the read-only callers turn
            /// into a fallback value.
            /// </summary>
            private Servo findServo(int ix)
            {
                foreach (Servo s in servos)
                {
                    if (s.getNr() == ix)
                    {
                        return s;
                    }
                }
                return null;
            }


            /// <summary>
            /// Appends a new Servo with speed 255 and no name when none has this number, so getters
            /// that use it add entries.
            /// </summary>
            private Servo findOrAddServo(int nr)
            {
                foreach (Servo s in servos)
                {
                    if (s.getNr() == nr)
                    {
                        return s;
                    }
                    
                }

                Servo newS = new Servo(nr);
                servos.Add(newS);
                return newS;
            }



            public string getName()
            {
                return name;
            }

            public void storePos(int servoNr, int pulse, string name)
            {
                Servo s = findOrAddServo(servoNr);
                s.storePos(pulse, name);

            }

            public string[] getPosNames(int servoNr)
            {
                Servo s = findServo(servoNr);
                if (s!=null)
                {
                    return s.getPosNames();
                }
                // Empty array, not null, for a servo with no entry.
                return new string[0];
            }


            public int getPulse(int servoNr, int posIx)
            {
                Servo s = findServo(servoNr);
                if (s!=null)
                {
                    return s.getPulse(posIx);
                }
                // Unlike the other lookups, an unknown servo here throws instead of returning a
                // fallback.
                throw new ArgumentOutOfRangeException("Servo "+servoNr+" not exists");
            }

            public string pulseToString(int servoNr, int pulse)
            {
                Servo s = findServo(servoNr);
                if (s!=null)
                {
                    return s.pulseToString(pulse);
                }
                // Unknown servo: the pulse number as text with µS appended, so 1500 gives 1500µS.
                return Convert.ToString(pulse) + "µS";
            }

            public void setDefaultSpeed(int servoNr, int speed)
            {
                Servo s = findOrAddServo(servoNr);
                s.setDefaultSpeed(speed);
            }

            public int getDefaultSpeed(int servoNr)
            {
                Servo s = findOrAddServo(servoNr);
                return s.getDefaultSpeed();
            }

            public int getPulseIndex(int servoNr, int pulse)
            {
                Servo s = findServo(servoNr);
                if (s == null)
                {
                    return -1;
                }

                return s.getPulseIndex(pulse);
            }

            public string servoname(int servoNr)
            {
                Servo s = findOrAddServo(servoNr);
                return s.getName();
            }

            public void setServoName(int servoNr, string name)
            {
                Servo s = findOrAddServo(servoNr);
                s.setName(name);
            }

            public bool pulseHasName(int servoNr, int pulse)
            {
                Servo s = findServo(servoNr);
                if (s == null)
                {
                    return false;
                }

                return s.pulseHasName(pulse);
            }

            public void clearAll()
            {
                servos.Clear();
            }            

            


        }

        /// <summary>
        /// One stored pulse and its optional name; a null name makes the position show as its
        /// pulse.
        /// </summary>
        [Serializable]    
        private class ServoPos
        {
            public int pulse;
            public string name;

            public ServoPos(int p, string n)
            {
                pulse = p;
                name = n;
            }
        }

        /// <summary>
        /// Per-servo data inside a preset: number, optional display name, default speed and
        /// positions in the order they were first stored.
        /// </summary>
        [Serializable]
        class Servo
        {
            private int nr;
            private string name;
            private int defaultSpeed;
            private List<ServoPos> posList;

            public Servo(int nr)
            {
                this.nr = nr;

                // 255 is the speed a servo reports until setDefaultSpeed is called.
                this.defaultSpeed = 255;
                this.posList = new List<ServoPos>();
                // A null name makes getName derive a letter from nr.
                this.name = null;
            }




            public string getName()
            {
                if (name == null)
                {
                    return servoChar(nr);
                }
                return name;
            }

            public void setName(string name)
            {
                this.name = name;
            }


            public int getNr()
            {
                return nr;
            }

            private ServoPos findPos(int pulse)
            {
                foreach (ServoPos sp in posList)
                {
                    if (sp.pulse == pulse)
                    {
                        return sp;
                    }
                }

                return null;
            }

            const int SERVO_NAME_OFFSET = 65; //'A' is AscII 65
            /// <summary>
            /// Maps the servo number to a letter: 0 gives A, 2 gives C, and larger numbers continue
            /// through the character table past Z.
            /// </summary>
            private static string servoChar(int servoNr)
            {
                servoNr += SERVO_NAME_OFFSET;
                char chr=(char)servoNr;
                return Convert.ToString(chr);
            }

            private ServoPos findPos(string name)
            {
                foreach (ServoPos sp in posList)
                {
                    if (sp.name == name)
                    {
                        return sp;
                    }
                }

                return null;
            }


            /// <summary>
            /// At most one entry per pulse: a repeated pulse only replaces the name and keeps its
            /// place, so indexes from getPosNames stay valid.
            /// </summary>
            public void storePos(int pulse, string name)
            {
                ServoPos sp = findPos(pulse);
                if (sp!=null)
                {
                    sp.name = name;
                }
                else
                {
                    ServoPos newEntry = new ServoPos(pulse, name);
                    posList.Add(newEntry);
                }
            }

            /// <summary>
            /// Index into posList as returned by getPulseIndex; out of range throws
            /// ArgumentOutOfRangeException.
            /// </summary>
            public int getPulse(int posIx)
            {
                return posList[posIx].pulse;
            }

            /// <summary>
            /// Same order as posList, so name i and getPulse(i) describe the same position.
            /// </summary>
            public string[] getPosNames()
            {
                List<string> names = new List<string>();

                foreach (ServoPos sp in posList)
                {
                    names.Add(sp.name);
                }

                return names.ToArray();
            }

            public string pulseToString(int pulse)
            {
                ServoPos sp = findPos(pulse);
                // A position stored without a name shows as its pulse.
                if (sp!=null && sp.name!=null)
                {
                    return sp.name;
                }
                else
                {
                    return Convert.ToString(pulse) + " µS";
                }

            }

            public void setDefaultSpeed(int speed)
            {
                this.defaultSpeed = speed;
            }


            public int getDefaultSpeed()
            {
                return defaultSpeed;
            }

            /// <summary>
            /// Index of the exact pulse value, or -1 if not stored; the same index works with
            /// getPulse.
            /// </summary>
            public int getPulseIndex(int pulse)
            {
                for (int i = 0; i < posList.Count; i++)
                {
                    if (posList[i].pulse == pulse)
                    {
                        return i;
                    }
                }
                return -1;
            }




            /// <summary>
            /// Existence check only: a position stored with a null name still counts.
            /// </summary>
            public bool pulseHasName(int pulse)
            {
                ServoPos sp = findPos(pulse);
                return (sp != null);
            }
        }


    }
}
