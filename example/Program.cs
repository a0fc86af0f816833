/*
 * Runs as one of two modes chosen by the first argument: a listener that prints and logs every
 * message arriving on a named pipe, or a sender that packs key/value arguments into one message
 * and sends it. In listen mode the log file is set and the handler attached before the server
 * starts waiting. The using block disposes the server once Enter is read. Any other argument shape
 * prints usage and returns 1.
 */
namespace ZalleNor.Engine.Example
{
    using System;
    using System.Collections.Generic;
    using ZalleNor.Engine.Common;
    using ZalleNor.Engine.Interface;

    /// <summary>
    /// Example of the callers' part: one application listens on a pipe, another sends to it.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 3 && args[0] == "listen")
            {
                Listen(args[1], args[2]);
                return 0;
            }

            // "send", the pipe name and then whole pairs give an even count of at least four, e.g.
            // "send p k v"; a key with no value makes the count odd and falls through to usage.
            if (args.Length >= 4 && args.Length % 2 == 0 && args[0] == "send")
            {
                return Send(args) ? 0 : 1;
            }

            Console.WriteLine("listen PIPE LOGFILE");
            Console.WriteLine("send PIPE KEY VALUE [KEY VALUE ...]");
            return 1;
        }

        private static void Listen(string pipeName, string logFile)
        {
            // The log target is set before the server starts, so the handler's Write has a file to
            // append to.
            LogWriter.Instance.SetFineName(logFile);

            using (PipeServer server = new PipeServer(pipeName))
            {
                // The handler is attached before waiting begins, so it is in place before any
                // client connects.
                server.EventPipeDataReceived += OnPipeDataReceived;
                server.BeginWaitForConnection();

                Console.WriteLine("listening on " + pipeName + ", Enter stops");
                Console.ReadLine();
            }
        }

        private static void OnPipeDataReceived(object sender, string message)
        {
            CommandHelper helper = new CommandHelper(message);

            foreach (string key in helper.Keys)
            {
                Console.WriteLine(key + " = " + helper[key]);
            }

            // The message is split on CR and LF with empty pieces dropped, so "a\r\nb" becomes two
            // log entries.
            LogWriter.Instance.Write(new List<string>(message.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)));
        }

        private static bool Send(string[] args)
        {
            InterfaceInfo info = new InterfaceInfo();

            // Pairs start after "send" and the pipe name, and Main's even-count check keeps index
            // + 1 in range.
            for (int index = 2; index < args.Length; index += 2)
            {
                info.AddData(args[index], args[index + 1]);
            }

            string message = info.GetInfo();
            bool isSended = PipeClient.SendMessage(args[1], new List<string> { message });

            Console.WriteLine(message + (isSended ? " sent" : " not sent"));
            return isSended;
        }
    }
}
