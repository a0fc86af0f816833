/*
 * Parses a command line made of "{key:value}" groups into a string dictionary and answers lookups
 * by key, giving an empty string for keys it doesn't hold. Set clears the dictionary, then scans
 * the text character by character, closing a group at each '}' and storing its key and value
 * through AddData, so a later duplicate key overwrites an earlier one. GetString, GetDouble and
 * GetInt read from that dictionary, and the numeric ones convert the string through Util.
 */
using System;
using System.Collections.Generic;
using ZalleNor.Engine.Common;

namespace ZalleNor.Engine.Interface
{
    public class CommandHelper
    {
        protected Dictionary<string, string> commands;

        public int Count { get { return commands.Count; } }

        public string this[string key]
        {
            get
            {
                // A missing key gives an empty string instead of the dictionary's exception.
                if (commands.ContainsKey(key))
                {
                    return commands[key];
                }

                return string.Empty;
            }
        }

        public Dictionary<string, string>.KeyCollection Keys
        {
            get
            {
                return commands.Keys;
            }
        }

        public CommandHelper()
        {
            commands = new Dictionary<string, string>();
        }

        public CommandHelper(string commandLine)
        {
            commands = new Dictionary<string, string>();

            Set(commandLine);
        }

        public void Set(string commandLine)
        {
            this.Clear();

            string tmpData = "";

            foreach (char item in commandLine.ToCharArray())
            {
                // Characters after the last '}' never close a group and are dropped, such as the
                // trailing ';' of "{a:1};".
                tmpData += item;

                if (item == '}')
                {
                    // Every brace in the group is removed, not just the outer pair, so "{a:{b}"
                    // yields key "a" with value "b".
                    tmpData = tmpData.Replace("{", string.Empty);
                    tmpData = tmpData.Replace("}", string.Empty);

                    // Only the first colon splits, so "{b:x:y}" gives key "b" and value "x:y"; a
                    // group with no colon yields one item and is skipped.
                    string[] items = tmpData.Split(new char[] { ':' }, 2);
                    if (items.Length > 1)
                    {
                        this.AddData(items[0], items[1]);
                    }

                    tmpData = "";
                }
            }
        }

        /// <summary>
        /// Objesini temizler
        /// </summary>
        public void Clear()
        {
            commands.Clear();
        }

        /// <param name="key"></param>
        /// <param name="value"></param>
        public virtual void AddData(string key, string value)
        {
            // A null value is ignored, which leaves any earlier value for the key in place.
            if (value == null)
            {
                return;
            }

            if (commands.ContainsKey(key))
            {
                commands[key] = value;
            }
            else
            {
                commands.Add(key, value);
            }
        }

        /// <summary>
        /// Komut satırından gönderilen verileri string olarak döner
        /// </summary>
        /// <param name="key">İstediğiniz veri anahtarı</param>
        /// <returns></returns>
        public string GetString(string key)
        {
            string result = string.Empty;

            // A key that Util.IsDBNull accepts returns an empty string without a dictionary
            // lookup.
            if (Util.IsDBNull(key))
            {
                return result;
            }

            if (commands.ContainsKey(key))
            {
                result = commands[key];

                return result;
            }

            return result;
        }

        /// <summary>
        /// Komut satırından gönderilen verileri double olarak döner
        /// </summary>
        /// <param name="key">İstediğiniz veri anahtarı</param>
        /// <returns></returns>
        public double GetDouble(string key)
        {
            return Util.ToDouble(GetString(key));
        }

        /// <summary>
        /// Komut satırından gönderilen verileri integer olarak döner
        /// </summary>
        /// <param name="key">İstediğiniz veri anahtarı</param>
        /// <returns></returns>
        public int GetInt(string key)
        {
            return Util.ToInt(GetString(key));
        }
    }
}
