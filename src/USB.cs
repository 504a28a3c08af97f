/*
 * Finds and opens one FTDI device through the FTD2XX wrapper, then exchanges raw bytes with it.
 * Read, Write and Close all use the handle that Connect stores, so Connect must succeed first.
 * Connect scans the device list for one fixed ID and opens the first match. It configures the line
 * with RTS low and raises RTS only after setup is done. Any failed setup step closes the handle
 * and returns false.
 */
using System;

namespace ZallaRo
{
    class USB
    {
        /// <summary>
        /// Set by Connect and used by every other method; it holds no open device until Connect
        /// opens one.
        /// </summary>
        private IntPtr ftHandle;
        public USB()
        {

        }

        public bool Connect()
        {
            UInt32 ftdiDeviceCount = 0;
            FTD2XX.FT_STATUS ftStatus;

            // Determine the number of FTDI devices
            FTD2XX.DeviceListInfoNode[] myInfo;

            ftStatus = FTD2XX.GetDeviceInfoList(out myInfo, ref ftdiDeviceCount);
            // If Open fails for a matching device, the scan moves on to the next entry with the
            // same ID.
            for (uint i = 0; i < myInfo.Length; i++)
            {
                if (myInfo[i].ID == 0x9D60501)
                {
                    ftStatus = FTD2XX.Open(i, ref ftHandle);
                    if (ftStatus == FTD2XX.FT_STATUS.FT_OK)
                    {
                        // RTS is cleared before setup and set again only after every step
                        // succeeds. Each failure closes the port, so no partly configured handle
                        // stays open.
                        if (ClrRts() == false)
                        {
                            Close();
                            return false;
                        }
                        // 57600 baud, then 8 data bits, one stop bit, no parity and no flow control;
                        // the instrument is expected to use the same framing.
                        if (SetBaudRate(57600) == false)
                        {
                            Close();
                            return false;
                        }
                        if (SetDataParms() == false)
                        {
                            Close();
                            return false;
                        }
                        if (SetFlowControl() == false)
                        {
                            Close();
                            return false;
                        }
                        if (SetRts() == false)
                        {
                            Close();
                            return false;
                        }
                        return true;
                    }
                }
            }

            // Reached when no listed device has the ID or when every match failed to open.
            return false;
        }

        private bool SetBaudRate(UInt32 dwBaudRate)
        {
            FTD2XX.FT_STATUS ftStatus;
            ftStatus = FTD2XX.SetBaudRate(ftHandle, dwBaudRate);
            if (ftStatus == FTD2XX.FT_STATUS.FT_OK)
            {
                return true;
            }
            return false;
        }

        private bool SetDataParms()
        {
            FTD2XX.FT_STATUS ftStatus;
            ftStatus = FTD2XX.SetDataCharacteristics(ftHandle, FTD2XX.FT_BITS_8, FTD2XX.FT_STOP_BITS_1, FTD2XX.FT_PARITY_NONE);
            if (ftStatus == FTD2XX.FT_STATUS.FT_OK)
            {
                return true;
            }
            return false;
        }

        private bool SetFlowControl()
        {
            FTD2XX.FT_STATUS ftStatus;
            ftStatus = FTD2XX.SetFlowControl(ftHandle, FTD2XX.FT_FLOW_NONE, 0, 0);
            if (ftStatus == FTD2XX.FT_STATUS.FT_OK)
            {
                return true;
            }
            return false;
        }

        private bool SetRts()
        {
            FTD2XX.FT_STATUS ftStatus;
            ftStatus = FTD2XX.SetRts(ftHandle);
            if (ftStatus == FTD2XX.FT_STATUS.FT_OK)
            {
                return true;
            }
            return false;
        }

        private bool ClrRts()
        {
            FTD2XX.FT_STATUS ftStatus;
            ftStatus = FTD2XX.ClrRts(ftHandle);
            if (ftStatus == FTD2XX.FT_STATUS.FT_OK)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Drops RTS before releasing the handle, matching the low state Connect holds during
        /// setup.
        /// </summary>
        public void Close()
        {
            ClrRts();
            FTD2XX.Close(ftHandle);
        }

        /// <summary>
        /// Returns the description of each listed device, in list order.
        /// </summary>
        private string[] GetList()
        {
            string[] name;
            FTD2XX.DeviceListInfoNode[] node;
            UInt32 count = 0;
            FTD2XX.GetDeviceInfoList(out node, ref count);

            name = new string[node.Length];
            for (int i = 0; i < node.Length; i++)
            {
                name[i] = node[i].Description;
            }
            return name;
        }

        /// <summary>
        /// Checks the receive queue first and never waits: with nothing queued, or on a failed
        /// read, it returns -1. A new buffer of maxlen bytes is allocated on each call and filled
        /// from index 0. For example, 300 queued bytes with maxlen 256 reads 256 and leaves 44 for
        /// the next call.
        /// </summary>
        public Int32 Read(out byte[] buffer, int pos, UInt32 maxlen)
        {
            UInt32 rxbytes = 0;
            UInt32 txbytes = 0;
            UInt32 status = 0;
            UInt32 read = 0;
            FTD2XX.FT_STATUS ftStatus;

            buffer = new byte[maxlen];

            FTD2XX.GetStatus(ftHandle, ref rxbytes, ref txbytes, ref status);

            if (rxbytes > 0)
            {
                ftStatus = FTD2XX.Read(ftHandle, buffer, Math.Min(rxbytes, maxlen), out read);
                if (ftStatus == FTD2XX.FT_STATUS.FT_OK)
                {
                    return (int)read;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the byte count the driver reports as written. A failed call returns
        /// UInt16.MaxValue (65535), so a failure shows up as a large positive count rather than a
        /// negative one.
        /// </summary>
        public Int32 Write(byte[] buffer, int pos, UInt32 length)
        {
            UInt32 written = 0;
            FTD2XX.FT_STATUS ftStatus;
            ftStatus = FTD2XX.Write(ftHandle, buffer, length, out written);
            if (ftStatus == FTD2XX.FT_STATUS.FT_OK)
            {
                return (int)written;
            }
            return UInt16.MaxValue;
        }
    }
}
