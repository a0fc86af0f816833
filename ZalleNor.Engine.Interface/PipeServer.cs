using System;
using System.IO;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using ZalleNor.Engine.Common;

namespace ZalleNor.Engine.Interface
{
    /// <summary>
    /// Uygulamalar arası veri iletimi için Kullanılan Server
    /// </summary>
    public class PipeServer:IDisposable
    {
        public delegate void PipeDataReceivedEventHandler(object sender, string message);
        public event PipeDataReceivedEventHandler EventPipeDataReceived;

        private const int MAX_NUMBER_OF_SERVER = 254;
        private const int IN_BUFFER_SIZE = 4028;
        private const int OUT_BUFFER_SIZE = 4028;

        private NamedPipeServerStream pipeServerStream;
        private  string pipeName;


        /// <summary>
        /// Server ın bağlantı olup olmadığını getirir
        /// </summary>
        public bool IsConnected { get { return pipeServerStream != null;} }

        /// <summary>
        /// Kullanılan pipe adını getirir
        /// </summary>
        public string PipeName { get { return pipeName; } }


        /// <summary>
        /// PipeServer Nesnesi Üretilir
        /// </summary>
        /// <param name="pipeName">Veri Alışverişinin yapılacagı Pipe ismi</param>
        public PipeServer(string pipeName)
        {
            this.pipeName = pipeName;
        }


        /// <summary>
        ///  Bağlantı bekleme asenkron için olarak başlatılır
        /// </summary>
        public void BeginWaitForConnection()
        {
            PipeSecurity pipeSecurity = null;

            // Windows pipe security can't be applied elsewhere, where the pipe opens without it.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                pipeSecurity = new PipeSecurity();

                PipeAccessRule usersRule = new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), PipeAccessRights.ReadData | PipeAccessRights.WriteData | PipeAccessRights.ReadAttributes | PipeAccessRights.WriteAttributes | PipeAccessRights.ReadExtendedAttributes
                    | PipeAccessRights.WriteExtendedAttributes | PipeAccessRights.ReadPermissions, AccessControlType.Allow);

                pipeSecurity.AddAccessRule(usersRule);
                pipeSecurity.AddAccessRule(new PipeAccessRule(WindowsIdentity.GetCurrent().User, PipeAccessRights.FullControl, AccessControlType.Allow));
            }

            pipeServerStream = new NamedPipeServerStream(this.PipeName, PipeDirection.InOut, MAX_NUMBER_OF_SERVER, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, IN_BUFFER_SIZE, OUT_BUFFER_SIZE, pipeSecurity);
            pipeServerStream.BeginWaitForConnection(WaitForConnectionCallback, pipeServerStream);
        }


        /// <summary>
        /// BeginWaitForConnection.. çağırılan fonksiyon. 
        /// Veri geldiğinde tetiklenen event vardır
        /// </summary>
        /// <param name="asyncResult">Bağlantı sonucu</param>
        public void WaitForConnectionCallback(IAsyncResult asyncResult)
        {
            NamedPipeServerStream serverStream = (NamedPipeServerStream)asyncResult.AsyncState;

            try
            {
                string message = string.Empty;

                serverStream.EndWaitForConnection(asyncResult);
                using (StreamReader reader = new StreamReader(serverStream, System.Text.Encoding.Default))
                {
                    message = reader.ReadToEnd();
                }

                if (EventPipeDataReceived != null)
                {
                    EventPipeDataReceived(this, message);
                }
            }
            catch (Exception ex)
            {
                string.IsNullOrEmpty(ex.Message);
            }
            finally
            {
                // Listens again only while this stream is still the server's, not after Close().
                lock (this)
                {
                    if (serverStream == pipeServerStream)
                    {
                        this.Close();
                        this.BeginWaitForConnection();
                    }
                }
            }
        }


        /// <summary>
        /// Kullanılmayan kaynakları serbest bırak ve temizleme işlemleri için Close fonksiyonu çağırılır
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Kullanılan kaynaklar serbest birakılır
        /// </summary>
        public void Close()
        {
            lock (this)
            {
                if (pipeServerStream != null)
                {
                    if (pipeServerStream.IsConnected)
                    {
                        pipeServerStream.Disconnect();
                    }

                    pipeServerStream.Close();
                    pipeServerStream.Dispose();
                    pipeServerStream = null;
                }
            }
        }

    }
}
