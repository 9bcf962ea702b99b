/*
 * Carries one parsed reply to Response handlers: the trimmed command line and the raw bytes after
 * it.
 */
using System;

namespace NanoVNA
{
    class NanoVnaResponseEventArgs : EventArgs
    {
        public NanoVnaResponseEventArgs(string command, byte[] data)
        {
            this.Command = command;
            this.Data = data;
        }

        public string Command { get; private set; }
        public byte[] Data { get; private set; }
    }
}
