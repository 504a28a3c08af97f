/*
 * Carries framed records over a USB link using two background threads. Write frames a command with
 * Parser and queues a copy, and the Send thread drains that queue while connected. The Receive
 * thread feeds incoming bytes one at a time to Parser and, for each complete record, raises
 * NewRecord synchronously with RecordEventArgs. ShuttingDown ends both loops and Connected gates
 * their work; Close sets the first and clears the second.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Threading;

namespace ZallaRo
{
    public class RecordEventArgs : EventArgs
    {
        private byte id;
        private byte[] data;
        private uint length;

        /// <summary>
        /// Data exposes the array passed in, not a copy of it.
        /// </summary>
        public RecordEventArgs(byte id, byte[] data, uint length)
        {
            this.id = id;
            this.length = length;
            this.data = new byte[length];
            this.data = data;
        }
        public int ID
        {
            get { return id; }
        }
        public uint Length
        {
            get { return length; }
        }
        public byte[] Data
        {
            get { return data; }
        }
    }

    public class Portal
    {
        public const int MAX_BUFFER = 8192;

        private Thread ReceiveThread;
        private Thread SendThread;
        USB device;
        public bool ShuttingDown;

        private Queue WriteQ;
        private Queue ReadQ;

        public string StatusString;

        public int BytesTransmitted, BytesReceived, PacketsSent, PacketsReceived, EndReceived;
        byte[] blength = new byte[2];
        byte[] data = new byte[MAX_BUFFER], ddata = new byte[MAX_BUFFER];
        int length;
        public bool Connected;

        public Portal() 
        {
            ShuttingDown = false;
            // The caller's thread enqueues and the Send thread dequeues, so the queue is synchronized.
            WriteQ = Queue.Synchronized(new Queue());
            WriteQ.Clear();

            ReadQ = new Queue();
            ReadQ.Clear();
        }

        /// <summary>
        /// Finalization runs Close as well, which sets ShuttingDown and closes a device still
        /// marked connected.
        /// </summary>
        ~Portal()
        {
            Close();
        }

        public void Close()
        {
            // ShuttingDown is set even when not connected, so loops left from a lost link also
            // end. The device is closed here only if still marked connected, since the threads'
            // catch blocks close it themselves.
            ShuttingDown = true;
            if (Connected)
            {
                Connected = false;
                device.Close();
            }
        }

        /// <summary>
        /// Returns true at once if already linked. Connected is set before the threads start
        /// because both loops skip their work while it is false. Threads of an earlier link, lost
        /// or closed, end before the new link starts its own.
        /// </summary>
        public bool Connect()
        {
            if (!Connected)
            {
                try
                {
                    ShuttingDown = true;
                    // Joining waits for both old loops to see ShuttingDown. The flag must be
                    // cleared again before the new threads start, or they would exit at once.
                    if (ReceiveThread != null) ReceiveThread.Join();
                    if (SendThread != null) SendThread.Join();
                    ShuttingDown = false;
                    device = new USB();
                    if (device.Connect())
                    {
                        Connected = true;
                        StatusString = "Connected to LTE.";
                        // Threads are created per successful connect and run until ShuttingDown is
                        // set; as background threads they do not keep the program alive.
                        ReceiveThread = new Thread(new ThreadStart(Receive)) { IsBackground = true };
                        ReceiveThread.Start();
                        SendThread = new Thread(new ThreadStart(Send)) { IsBackground = true };
                        SendThread.Start();
                        BytesTransmitted = 0;
                        BytesReceived = 0;

                        return true;
                    }
                    else
                        return false;

                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString());
                    return false;
                }
            }
            else
                return true;
        }

        //
        // Receiver thread
        //
        public void Receive()
        {
            int received = 0;
            int i;
            byte[] data = new byte[MAX_BUFFER];
            RecordEventArgs re = null;
            // Parser is reset when the loop starts, so a partial record left from an earlier link
            // is dropped.
            Parser.Reset();
            while (ShuttingDown == false)
            {
                if (Connected == true)
                {
                    try
                    {
                        // A return of -1 means nothing was read, and the loop sleeps 10 ms before
                        // trying again.
                        received = device.Read(out data, 0, MAX_BUFFER);
                        if (received != -1)
                        {
                            for (i = 0; i < received; i++)
                            {
                                Parser.Process(data[i]);
                                if (Parser.RecordComplete()) {
                                    re = new RecordEventArgs(Parser.RecordID, Parser.RecordData, Parser.RecordLength);
                                    // NewRecord handlers run here synchronously, so a slow handler
                                    // delays parsing of the remaining bytes. A record that
                                    // completes during shutdown is not raised.
                                    if (!ShuttingDown)
                                        OnNewRecord(re);
                                    Parser.Reset();
                                }
                            }
                        }
                        else
                            Thread.Sleep(10);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.ToString());
                        // After a read failure, Connected is false, so the loop stops reading
                        // until a later Connect replaces this thread.
                        StatusString = "WiMax Has Disconnected.";
                        Connected = false;
                        device.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Can be called from any thread and before Connect; commands wait in the queue until Send
        /// finds Connected true.
        /// </summary>
        public void Write(byte[] b, uint length)
        {
            Parser.Format(b, length);
            WriteQueue(Parser.RecordOut, Parser.RecordOutLength);
        }

        private void WriteQueue(byte[] b, uint len)
        {
            // The copy keeps the queued entry from sharing Parser's output array.
            byte[] b2 = new byte[len];
            Buffer.BlockCopy(b, 0, b2, 0, (int)len);
            WriteQ.Enqueue(b2);
        }

        //
        // Writer thread
        //
        public void Send()
        {
            while (ShuttingDown == false)
            {
                // Sends one queued packet per pass, in queue order, and sleeps 10 ms when idle or
                // disconnected.
                if ((Connected == true) && (WriteQ.Count != 0))
                {
                    byte[] tempbuffer = (byte[])WriteQ.Dequeue();
                    length = tempbuffer.Length;
                    try
                    {
                        device.Write(tempbuffer, 0, (uint)length);
                        BytesTransmitted += length;
                        PacketsSent++;
                    }
                    catch (Exception)
                    {
                        // On a failed write, the dequeued packet is not put back, and the link is
                        // marked down for Connect to reopen.
                        StatusString = "WiMax Has Disconnected.";
                        Connected = false;
                        device.Close();
                    }
                }
                else
                    System.Threading.Thread.Sleep(10);
            }
        }

        public event RecordEventHandler NewRecord;

        protected virtual void OnNewRecord(RecordEventArgs e)
        {
            // Copying the delegate first keeps the null test and the call on the same subscriber
            // list.
            RecordEventHandler handler = NewRecord;
            if (handler != null)
                handler(this, e);
        }

    }
}
