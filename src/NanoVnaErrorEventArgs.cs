using System;

namespace NanoVNA
{
    /// <summary>
    /// Carries the text of an error raised by the serial link.
    /// </summary>
    class NanoVnaErrorEventArgs : EventArgs
    {
        public NanoVnaErrorEventArgs(string message)
        {
            this.Message = message;
        }

        public string Message { get; private set; }
    }
}
