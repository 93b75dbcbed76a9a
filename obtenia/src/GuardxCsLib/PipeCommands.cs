using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using Google.Protobuf;
using mguardxlib;

namespace GuardxCsLib
{
    /// <summary>
    /// The client end of the pipe to the protection service. Each request is a length-prefixed
    /// communication.Request and each answer a length-prefixed communication.Response. The first
    /// request of a connection carries the application type. A lost connection is opened again on
    /// the next request.
    /// </summary>
    public class PipeCommands
    {
        public const string PIPE_NAME = "guardxservice";
        private const int CONNECT_TIMEOUT_MS = 1000;

        private readonly object sync = new object();
        private NamedPipeClientStream pipe;

        public uint ApplicationType { get; private set; }

        public PipeCommands(uint applicationType)
        {
            ApplicationType = applicationType;
            lock (sync)
            {
                Connect();
            }
        }

        public bool IsOpen()
        {
            lock (sync)
            {
                return pipe != null && pipe.IsConnected;
            }
        }

        public CMStdReturnValue NopCommand()
        {
            try
            {
                communication.Response response = Send(new command.ServiceCommand { Type = command.ServiceCommand.Types.Type.Nop });
                return response.ErrorMessage.Length == 0 ? CMStdReturnValue.CM_OK : CMStdReturnValue.CM_ERR;
            }
            catch (IOException)
            {
                return CMStdReturnValue.CM_DISCONNECT;
            }
        }

        /// <summary>
        /// From now on the service keeps the events for this window until a PipeWatcher fetches them.
        /// </summary>
        public void SetEventHWND(IntPtr hwnd)
        {
            try
            {
                Send(new command.ServiceCommand { Type = command.ServiceCommand.Types.Type.SetEventHwnd, WindowHandle = hwnd.ToInt64() });
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Waits up to about half a second for the window's events; none when the service is down.
        /// </summary>
        internal IEnumerable<int> WaitForEvents(IntPtr hwnd)
        {
            communication.Response response = Send(new command.ServiceCommand { Type = command.ServiceCommand.Types.Type.WaitForEvent, WindowHandle = hwnd.ToInt64() });
            return response.Core.Command.Events;
        }

        private communication.Response Send(command.ServiceCommand serviceCommand)
        {
            return Transact(new communication.Request { Core = new common.CoreActions { Command = serviceCommand } });
        }

        /// <summary>
        /// Sends one request and returns the answer. Throws IOException when the service cannot be
        /// reached or the connection breaks.
        /// </summary>
        internal communication.Response Transact(communication.Request request)
        {
            lock (sync)
            {
                if (pipe == null || !pipe.IsConnected)
                {
                    Connect();
                }
                if (pipe == null)
                {
                    throw new IOException("No connection to the service.");
                }
                try
                {
                    request.WriteDelimitedTo(pipe);
                    pipe.Flush();
                    return communication.Response.Parser.ParseDelimitedFrom(pipe);
                }
                catch (Exception ex) when (ex is IOException || ex is InvalidProtocolBufferException || ex is ObjectDisposedException)
                {
                    pipe.Dispose();
                    pipe = null;
                    throw new IOException("The connection to the service broke.", ex);
                }
            }
        }

        private void Connect()
        {
            NamedPipeClientStream client = new NamedPipeClientStream(".", PIPE_NAME, PipeDirection.InOut);
            try
            {
                client.Connect(CONNECT_TIMEOUT_MS);
                new communication.Request { ApplicationType = ApplicationType }.WriteDelimitedTo(client);
                client.Flush();
                communication.Response.Parser.ParseDelimitedFrom(client);
                pipe = client;
            }
            catch (Exception ex) when (ex is IOException || ex is TimeoutException || ex is InvalidProtocolBufferException)
            {
                client.Dispose();
                pipe = null;
            }
        }
    }
}
