/*
 * Runs a serial-port conversation on a background thread: Start opens the named port, Send queues
 * CR-LF-terminated ASCII commands, and received bytes are split at each "ch>" prompt into a
 * command line and its reply body. The thread sleeps on an AutoResetEvent that Send, Stop and the
 * port's DataReceived handler all set. It then alternates between draining input and writing
 * queued commands until neither has work. Results and failures surface only through the Open,
 * Close, Error and Response events, which are posted to a subscriber's thread when that subscriber
 * implements ISynchronizeInvoke and requires it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.ComponentModel;
using System.IO.Ports;

namespace NanoVNA
{
    [Description("(c) 2019 teldaro")]
    class NanoVnaDevice : IDisposable
    {
        readonly object _sync = new object();
        /// <summary>
        /// Created signaled, so the thread's first WaitOne returns at once and handles anything
        /// already queued.
        /// </summary>
        readonly AutoResetEvent _event = new AutoResetEvent(true);
        /// <summary>
        /// Guarded by locking the queue itself rather than _sync, so Send does not wait while Stop
        /// holds _sync during Join.
        /// </summary>
        Queue<byte[]> _sendQueue = new Queue<byte[]>();
        /// <summary>
        /// Holds the bytes after the last prompt seen; Start clears it only after any previous
        /// thread has been joined.
        /// </summary>
        List<byte> _receiveData = new List<byte>();
        Thread _thread = null;
        string _portName;

        #region events
        public event EventHandler Open;
        public event EventHandler Close;
        public event EventHandler<NanoVnaErrorEventArgs> Error;
        public event EventHandler<NanoVnaResponseEventArgs> Response;
        #endregion

        #region properties
        /// <summary>
        /// Byte counters written by the serial thread and reset by Start; TX counts bytes handed to
        /// Write, and RX counts bytes returned by Read.
        /// </summary>
        public uint TX { get; private set; }

        public uint RX { get; private set; }
        #endregion

        #region public methods
        public void Dispose()
        {
            // The thread is stopped first because it waits on and is woken through _event, which
            // must still exist until it exits.
            Stop();
            _event.Dispose();
        }

        public void Start(string portName)
        {
            lock (_sync)
            {
                if (_thread != null)
                {
                    // Monitor locks are reentrant, so Stop can take _sync again while Start holds
                    // it; the old thread is joined before the buffers are reset.
                    Stop();
                }
                _sendQueue.Clear();
                _receiveData.Clear();
                _portName = portName;
                TX = 0;
                RX = 0;
                _thread = new Thread(SerialThreadProc);
                _thread.Name = "SerialThreadProc";
                _thread.Start();
            }
        }

        public void Stop()
        {
            Thread thread;
            lock (_sync)
            {
                thread = _thread;
                if (thread != null)
                {
                    _thread = null;
                    // Wakes the thread from WaitOne so it sees the null reference and leaves its
                    // loop; Join returns after it has raised Close and disposed the port.
                    _event.Set();
                    thread.Join();
                }
            }
        }

        public void Send(string command)
        {
            lock (_sendQueue)
            {
                // Commands sent while no thread is running are dropped without notice.
                if (_thread == null)
                    return;
                _sendQueue.Enqueue(Encoding.ASCII.GetBytes(command + "\r\n"));
            }
            _event.Set();
        }
        #endregion

        #region static methods
        public static IEnumerable<string> GetPortNames()
        {
            try
            {
                return SerialPort.GetPortNames();
            }
            catch (Exception)
            {
                // Failures while listing ports yield an empty list rather than an exception.
                return new string[0];
            }
        }
        #endregion

        #region private methods
        private void SerialThreadProc(object obj)
        {
            var hasError = false;

            try
            {
                var port = new SerialPort(_portName);
                try
                {
                    // The two-second timeouts make a stalled Read or Write throw, which ends the
                    // loop through the inner catch.
                    port.WriteTimeout = 2000;
                    port.ReadTimeout = 2000;
                    // Port errors are reported but do not stop the loop.
                    port.ErrorReceived += (s, e) => 
                    {
                        OnError(string.Format("ErrorReceived: {0}", e.EventType));
                    };
                    port.Open();
                    // Discards stale bytes so the first prompt split starts from fresh data.
                    port.DiscardInBuffer();
                    port.DiscardOutBuffer();
                    OnOpen();
                    try
                    {
                        // DataReceived runs on another thread, so it only signals the event and
                        // all reading happens here.
                        port.DataReceived += (s, e) =>
                        {
                            _event.Set();
                        };
                        while (_thread != null)
                        {
                            _event.WaitOne();
                            bool wasData;
                            // Repeats until a pass finds neither input nor a queued command, so
                            // several commands queued under one signal are all written, one per
                            // pass.
                            do
                            {
                                wasData = false;
                                if (port.BytesToRead > 0)
                                {
                                    wasData = true;
                                    var count = port.BytesToRead;
                                    var data = new byte[count];
                                    var index = 0;
                                    // Read may return fewer bytes than requested, so it loops
                                    // until the count taken from BytesToRead has been collected.
                                    do
                                    {
                                        int done = port.Read(data, index, count);
                                        index += done;
                                        count -= done;
                                        RX += (uint)done;
                                    } while (count > 0);
                                    ProcessReceive(data);
                                }

                                var toSend = default(byte[]);
                                lock (_sendQueue)
                                {
                                    if (_sendQueue.Count > 0)
                                        toSend = _sendQueue.Dequeue();
                                }
                                if (toSend != null)
                                {
                                    wasData = true;
                                    TX += (uint)toSend.Length;
                                    port.Write(toSend, 0, toSend.Length);
                                }
                            } while (wasData);
                        }
                    }
                    catch (Exception e)
                    {
                        OnError(e.GetType().Name + ": " + e.Message);
                        // The flag keeps the outer catch from raising a second Error if OnClose or
                        // Dispose then throw.
                        hasError = true;
                    }
                    finally
                    {
                        // Close is raised only after Open, whether the loop ended through Stop or
                        // through an exception.
                        OnClose();
                    }
                }
                finally
                {
                    port.Dispose();
                }
            }
            catch (Exception e)
            {
                // Reports failures in creating or opening the port, which happen before Open is
                // raised.
                if (!hasError)
                    OnError(e.GetType().Name + ": " + e.Message);
            }
        }

        private void OnOpen()
        {
            var ev = Open;
            if (ev != null)
            {
                // Delegate.Target is the last subscriber of a multicast delegate, so that
                // subscriber alone decides whether the whole list is posted with BeginInvoke or
                // called on the serial thread; the other raisers use the same rule.
                var isi = ev.Target as ISynchronizeInvoke;
                if (isi != null && isi.InvokeRequired)
                {
                    isi.BeginInvoke(ev, new object[] { this, EventArgs.Empty });
                }
                else
                {
                    ev(this, EventArgs.Empty);
                }
            }
        }

        private void OnClose()
        {
            var ev = Close;
            if (ev != null)
            {
                var isi = ev.Target as ISynchronizeInvoke;
                if (isi != null && isi.InvokeRequired)
                {
                    isi.BeginInvoke(ev, new object[] { this, EventArgs.Empty });
                }
                else
                {
                    ev(this, EventArgs.Empty);
                }
            }
        }

        private void OnError(string message)
        {
            var ev = Error;
            if (ev != null)
            {
                var data = new NanoVnaErrorEventArgs(message);
                var isi = ev.Target as ISynchronizeInvoke;
                if (isi != null && isi.InvokeRequired)
                {
                    isi.BeginInvoke(ev, new object[] { this, data });
                }
                else
                {
                    ev(this, data);
                }
            }
        }

        private void OnResponse(string command, byte[] data)
        {
            var ev = Response;
            if (ev != null)
            {
                var evData = new NanoVnaResponseEventArgs(command, data);
                var isi = ev.Target as ISynchronizeInvoke;
                if (isi != null && isi.InvokeRequired)
                {
                    isi.BeginInvoke(ev, new object[] { this, evData });
                }
                else
                {
                    ev(this, evData);
                }
            }
        }

        private void ProcessReceive(byte[] data)
        {
            // For "info\r\nabc\r\nch>", the 11 bytes before the prompt go to ProcessDataEntry and
            // all 14 are removed. Bytes after the last prompt stay for the next call, and empty
            // chunks between back-to-back prompts are skipped.
            var prompt = Encoding.ASCII.GetBytes("ch>");
            _receiveData.AddRange(data);
            while (true)
            {
                data = _receiveData.ToArray();
                var index = indexOf(data, prompt);
                if (index < 0)
                    break;
                var sub = data.Take(index).ToArray();
                if (sub.Length > 0)
                    ProcessDataEntry(sub);
                var copyCount = sub.Length + prompt.Length;
                _receiveData.RemoveRange(0, copyCount);
            }
        }

        private void ProcessDataEntry(byte[] data)
        {
            var newLine = Encoding.ASCII.GetBytes("\r\n");
            // The first CR LF ends the command line and the rest, including its own line breaks,
            // is the body. For example, "info\r\nabc\r\n" yields command "info" and body
            // "abc\r\n". With no CR LF, the whole chunk is the command and the body is empty.
            var index = indexOf(data, newLine);
            if (index < 0)
            {
                var command = Encoding.ASCII.GetString(data, 0, data.Length);
                // TrimStart drops leading whitespace, such as a space left after the prompt.
                OnResponse(command.TrimStart(), new byte[0]);
            }
            else
            {
                var command = Encoding.ASCII.GetString(data, 0, index);
                var tail = data.Skip(index + newLine.Length).ToArray();
                OnResponse(command.TrimStart(), tail);
            }
        }

        private static int indexOf(byte[] data, byte[] pattern)
        {
            // Forward search returning the first match, or -1 when the pattern is longer than the
            // data.
            for (var i = 0; i <= data.Length - pattern.Length; i++)
            {
                if (bytecmp(data, i, pattern, 0, pattern.Length))
                    return i;
            }
            return -1;
        }

        private static bool bytecmp(byte[] src, int srcIndex, byte[] dst, int dstIndex, int length)
        {
            // The loop also stops at the end of src, but indexOf keeps the pattern within bounds,
            // so that check never shortens a comparison made from there.
            for (var i = 0; i < length && srcIndex + i < src.Length; i++)
            {
                if (src[srcIndex + i] != dst[dstIndex + i])
                    return false;
            }
            return true;
        }
        #endregion
    }
}
