/*
 * Appends timestamped lines to one log file, reached through a lazily created shared instance.
 * SetFineName sets the target path and creates its folder, and must be called before either Write
 * overload. Each write opens the file, adding to it if it exists and otherwise creating any
 * missing folder first.
 */
namespace ZalleNor.Engine.Common
{
    using System;
    using System.IO;
    using System.Collections.Generic;

    public class LogWriter
    {
        /// <summary>
        /// Created on the first read of Instance. The constructor is public, so other instances can
        /// exist alongside it.
        /// </summary>
        private static LogWriter instance;

        public static LogWriter Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LogWriter();
                }
                return instance;
            }
        }

        private string fileName;
        /// <summary>
        /// Initializes a new instance of the <see cref="LogWriter"/> class.
        /// </summary>
        public LogWriter()
        {
            // Stays empty until SetFineName gives a path.
            this.fileName = string.Empty;
        }

        public void SetFineName(string fileName)
        {
            this.fileName = fileName;
            this.CreateDirectory(this.fileName);
        }

        /// <summary>
        /// Writes the specified message.
        /// </summary>
        /// <param name="message">message string.</param>
        public void Write(string message)
        {
            // The result doubles as the append flag: an existing file is extended, and a missing
            // one is created after its folder is made.
            bool append = File.Exists(this.fileName);
            if (!append)
            {
                this.CreateDirectory(this.fileName);
            }

            using (StreamWriter writer = new StreamWriter(this.fileName, append))
            {
                // The date and time use the current culture's short date and long time formats.
                string line = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + " : " + message;
                writer.WriteLine(line);
                writer.Close();
            }
        }

        public void Write(List<string> messages)
        {
            bool append = File.Exists(this.fileName);
            if (!append)
            {
                this.CreateDirectory(this.fileName);
            }

            using (StreamWriter writer = new StreamWriter(this.fileName, append))
            {
                foreach (string message in messages)
                {
                    // The time is read again for each message, so lines in one batch can show
                    // different times.
                    string line = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + " : " + message;
                    writer.WriteLine(line);
                }
                writer.Close();
            }
        }

        private void CreateDirectory(string filePath)
        {
            // A bare file name has no folder part, so nothing is created and the path resolves
            // against the working directory.
            string folder = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }
    }
}
