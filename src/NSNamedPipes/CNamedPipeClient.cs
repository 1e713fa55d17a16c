/*
 * Sends one message over a named pipe with the Win32 CallNamedPipe function, which connects,
 * writes, reads one reply and closes in a single call. The reply is read into a local 256-element
 * buffer and never returned, so callers see only a status code.
 */
using System;
using System.Runtime.InteropServices;

namespace NSNamedPipes
{
    internal class CNamedPipeClient : IDisposable
    {
        [DllImport("Kernel32.dll", EntryPoint="CallNamedPipe")]
        private static extern uint CallNamedPipe(string tszPipeName, char[] szWriteBuffer, uint nByteSizeOfwriteBuffer, char[] szReadBuffer, uint nByteSizeOfReadBuffer, ref uint nNumberOfBytesRead, int nWaitTiomeout);
        [DllImport("Kernel32.dll", EntryPoint="GetLastError")]
        private static extern uint GetLastError();
        public CNamedPipeClient()
        {
        }
        // Sends strMessage to the pipe and reads its answer; returns 0, or the error code of a failed call.
        public uint m_fnExchange(string strPipeName, string strMessage)
        {
            char[] szReadBuffer = new char[256];
            uint nNumberOfBytesRead = 0;
            // The call waits up to 5000 ms for a pipe instance. A zero return means failure, and
            // the code then comes from GetLastError.
            if (CallNamedPipe(strPipeName, strMessage.ToCharArray(), (uint)strMessage.Length, szReadBuffer, (uint)szReadBuffer.Length, ref nNumberOfBytesRead, 5000) == 0)
            {
                return GetLastError();
            }
            return 0;
        }
        private void Class_Terminate()
        {
        }
        protected virtual void Dispose(bool Disposing)
        {
            if (!Disposing)
            {
                Class_Terminate();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
