/*
 * Collects key and object pairs and writes them out as one message of "{key:value}" groups ended
 * by ';', the text that CommandHelper.Set splits back into pairs. AddData ignores null values and
 * overwrites an existing key, and GetInfo turns each value into text through the overridable
 * GetValue.
 */
using System;
using System.Collections.Generic;

namespace ZalleNor.Engine.Interface
{
    /// <summary>
    /// Mesaj oluşturmak için
    /// kullanılan helper sınıfı
    /// </summary>
    public class InterfaceInfo
    {
        private string Next
        {
            get
            {
                return Environment.NewLine;
            }
        }

        private Dictionary<string, object> values;

        public InterfaceInfo()
        {
            this.values = new Dictionary<string, object>();
        }

        public virtual void Clear()
        {
            this.values.Clear();
        }

        public void AddData(string key, object value)
        {
            if (value == null)
            {
                return;
            }

            if (values.ContainsKey(key))
            {
                values[key] = value;
            }
            else
            {
                values.Add(key, value);
            }
        }

        public string GetInfo()
        {
            string message = string.Empty;

            foreach (string key in this.values.Keys)
            {
                // Groups follow the dictionary's enumeration order; for example AddData("a", 1)
                // then AddData("b", "x") gives "{a:1}{b:x};".
                string value = this.GetValue(values[key]);

                message += "{" + key + ":" + value + "}";
            }

            // With no values the result stays empty, with no ';' added.
            if (!string.IsNullOrEmpty(message))
            {
                message += ";";
            }

            return message;
        }

        protected virtual string GetValue(object value)
        {
            string str = string.Empty;

            if (value == null)
            {
                return str;
            }

            str = value + "";

            return str;
        }

    }
}
