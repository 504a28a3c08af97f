/*
 * Carries a chosen network's frequency, channel, custom flag and 6-byte address in an event
 * argument. Item wraps one KineticItem display control. Each Item property setter stores the value
 * in a private field and copies it straight onto that control. Item builds the control and parents
 * it in its constructor, so the control exists before any setter runs. The setters themselves
 * never repaint; Update asks the control to invalidate.
 */
using System;
using System.Windows.Forms;
using Evrafen;

namespace Evrafen.Kinetic
{
    /// <summary>
    /// Every value is fixed at construction and exposed through getters only.
    /// </summary>
    public class ChooseEventArgs : EventArgs
    {
        private bool custom;
        private double mhz;
        private int channel;
        /// <summary>
        /// The event owns this 6-byte array, so the address handed to the constructor is copied
        /// rather than kept.
        /// </summary>
        private byte[] address = new byte[6];

        public ChooseEventArgs(double mhz, bool custom, int channel, byte[] address)
        {
            this.mhz = mhz;
            this.custom = custom;
            this.channel = channel;
            // Copies exactly the first 6 bytes. Bytes past the sixth are ignored, and a source
            // shorter than 6 bytes makes Buffer.BlockCopy throw ArgumentException.
            Buffer.BlockCopy(address, 0, this.address, 0, 6);
        }

        /// <summary>
        /// Returns the internal array itself, so a caller that writes into it changes this event's
        /// address for every other reader.
        /// </summary>
        public byte[] Address
        {
            get
            {
                return address;
            }
        }

        public int Channel
        {
            get
            {
                return channel;
            }
        }

        public double MHz
        {
            get
            {
                return mhz;
            }
        }

        public bool Custom
        {
            get
            {
                return custom;
            }
        }
    }

    /// <summary>
    /// Keeps a copy of every value it forwards to p, so the getters read these local fields and
    /// never query the control.
    /// </summary>
    public class Item
    {
        public Control c;
        public KineticItem p;

        private int itemnum;													//Index into array of ssid.
        private bool custom;													//True for our device
        private double mhz;														//MHz 2412
        private int channel;													//Channel 2
        private bool channel_verified;											//Channels match?
        private int rssi;
        private int sig_noise;
        private string mac;
        private string ssid;
        private string manufacturer;
        private bool ap;

        System.Drawing.Font f = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 21, System.Drawing.FontStyle.Bold);

        /// <summary>
        /// The c argument only becomes the control's parent; the public field c is not assigned
        /// here. Tag takes the id and MAC starts as an empty string, so the control never sees a
        /// null MAC before the setter runs.
        /// </summary>
        public Item(Control c, int id)
        {
            p = new KineticItem();
            p.Tag = id;
            p.MAC = "";
            p.Parent = c;
            p.Visible = true;
            p.Enabled = true;
            p.BorderStyle = BorderStyle.Fixed3D;
        }

        /// <summary>
        /// Only marks the control for repaint. Nothing in Item calls this, including the setters
        /// below.
        /// </summary>
        public void Update()
        {
            p.Invalidate();
        }

        public int ItemNum
        {
            get
            {
                return itemnum;
            }

            set
            {
                itemnum = value;
                p.ItemNum = itemnum;
            }
        }

        public bool Custom
        {
            get
            {
                return custom;
            }

            set
            {
                custom = value;
                p.Custom = custom;
            }
        }

        public double MHz
        {
            get
            {
                return mhz;
            }

            set
            {
                mhz = value;
                p.MHz = mhz;
            }
        }

        public int Channel
        {
            get
            {
                return channel;
            }

            set
            {
                channel = value;
                p.Channel = channel;
            }
        }

        public bool ChannelVerified
        {
            get
            {
                return channel_verified;
            }

            set
            {
                channel_verified = value;
                p.ChannelVerified = channel_verified;
            }
        }

        public int Rssi
        {
            get
            {
                return rssi;
            }

            set
            {
                rssi = value;
                p.Rssi = rssi;
            }
        }

        public int SigNoise
        {
            get
            {
                return sig_noise;
            }

            set
            {
                sig_noise = value;
                p.SigNoise = sig_noise;
            }
        }

        public string MAC
        {
            get
            {
                return mac;
            }

            set
            {
                mac = value;
                p.MAC = mac;
            }
        }

        public string SSID
        {
            get
            {
                return ssid;
            }

            set
            {
                ssid = value;
                p.SSID = ssid;
            }
        }

        public string Manufacturer
        {
            get
            {
                return manufacturer;
            }

            set
            {
                manufacturer = value;
                // The manufacturer string is forwarded to the control's ManID property, not a
                // property named after it.
                p.ManID = manufacturer;
            }
        }

        public bool Ap
        {
            get
            {
                return ap;
            }

            set
            {
                ap = value;
                p.Ap = ap;
            }
        }
    }
}
