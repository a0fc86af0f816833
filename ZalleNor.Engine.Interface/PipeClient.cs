/*
 * Sends lines of text one way to a named pipe server on the local machine. The static SendMessage
 * opens its own connection for each call, writes every list item as a line and closes the
 * connection, reporting failure only through its return value. The instance SendMessage writes
 * through the stream created in the constructor and replaces it with a newly connected one when it
 * is not connected. Both return true only when a connection was made and the writer finished
 * without throwing.
 */
using ZalleNor.Engine.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Security.Principal;
using System.Windows.Forms;

namespace ZalleNor.Engine.Interface
{
    /// <summary>
    /// Pipe istemcsinin kullanıldığı sınıf. 
    /// </summary>
    public class PipeClient:IDisposable
    {
        /// <summary>
        /// Created unconnected by the constructor, so the first instance send always takes the
        /// reconnect branch.
        /// </summary>
        private NamedPipeClientStream pipeClient;
        public string PipeName { get; set; }


        /// <summary>
        ///  PipeClient nesnesini üretir
        /// </summary>
        /// <param name="pipeName">Veri alışverişinin yapılacağı Pipe ismi</param>
        public PipeClient(string pipeName)
        {
            this.PipeName = pipeName;
            // "." is the local machine; Out lets this side only write, and Identification lets the
            // server identify the client but not impersonate it.
            pipeClient = new NamedPipeClientStream(".",pipeName, PipeDirection.Out, PipeOptions.None, TokenImpersonationLevel.Identification);
        }

        /// <summary>
        /// Temizlik ve kullanılmayan nesnler serbest bırakmak için çağırılır
        /// </summary>
        public void Dispose()
        {
            pipeClient.Close();
            pipeClient.Dispose();
        }

        /// <summary>
        /// Pipe işlemleri için bir Client oluşturur mesajı gönderir ve bağlantıyı sonlandırır
        /// Fonksiyon verilen mesajları Pipeın bağlı olduğu sunucuya gönderir.
        /// </summary>
        /// <param name="pipeName">Mesajın gönderileceği pipe ismi</param>
        /// <param name="message">Gönderilecek mesaj</param>
        /// <returns></returns>
        public static bool SendMessage(string pipeName, List<string> message)
        {
            string exception = string.Empty;
            NamedPipeClientStream localPipeClient = null;
            bool isSended = false;

            try
            {
                using (localPipeClient = new NamedPipeClientStream(".", pipeName, PipeDirection.Out, PipeOptions.Asynchronous, TokenImpersonationLevel.Identification))
                {
                    // Waits at most 500 ms and throws TimeoutException if no server instance
                    // becomes free; that exception is caught below and the call returns false.
                    localPipeClient.Connect(500);

                    if (localPipeClient.IsConnected)
                    {
                        // Uses the same encoding the pipe server reads with; closing this writer
                        // also closes the pipe, which ends the server's read-to-end.
                        using (StreamWriter writer = new StreamWriter(localPipeClient, System.Text.Encoding.Default))
                        {
                            // An empty list still connects and sends nothing, and the call returns
                            // true; a null list throws and is caught, returning false.
                            for (int line = 0; line < message.Count; line++)
                            {
                                writer.WriteLine(message[line]);
                            }

                            writer.Flush();
                            writer.Close();
                            writer.Dispose();
                        }

                        // Set only after the writer has been disposed without error, so a failed
                        // flush leaves the result false.
                        isSended = true;
                    }
                }
            }
            catch (TimeoutException ex)
            {
                exception = ex.Message;
            }
            catch (IOException ex)
            {
                exception = ex.Message;
            }
            catch (Exception ex)
            {
                exception = ex.Message;
            }
            finally
            {
                if (localPipeClient != null)
                {
                    localPipeClient.Close();
                    localPipeClient.Dispose();
                }
            }

            string.IsNullOrEmpty(exception);

            // Timeouts, IO errors and any other exception are not rethrown; the caller sees only
            // false.
            return isSended;
        }


        /// <summary>
        /// Mesajı Pipe bağlantısına gönderir
        /// </summary>
        /// <param name="message">Gönderilecek mesaj</param>
        /// <returns></returns>
        public bool SendMessage(List<string> message)
        {
            bool isSended = false;

            try
            {
                if (!pipeClient.IsConnected)
                {
                    // Each message goes on a connection of its own: the writer below closes the stream it used.
                    pipeClient.Dispose();
                    pipeClient = new NamedPipeClientStream(".", PipeName, PipeDirection.Out, PipeOptions.None, TokenImpersonationLevel.Identification);
                    // A timeout here throws, is shown in the message box below, and the call
                    // returns false.
                    pipeClient.Connect(500);
                }

                if (pipeClient.IsConnected)
                {
                    using (StreamWriter writer = new StreamWriter(pipeClient, System.Text.Encoding.Default))
                    {
                        for (int line = 0; line < message.Count; line++)
                        {
                            writer.WriteLine(message[line]);
                        }

                        writer.Flush();
                    }
                    isSended = true;
                }
            }
            catch (Exception ex)
            {
                string.IsNullOrEmpty(ex.Message);
                // Blocks the calling thread until the user dismisses the box.
                MessageBox.Show(ex.Message, "SendMessage");
            }

            return isSended;
        }
    }
}
