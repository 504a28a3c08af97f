using System;
using System.Drawing;
using Evrafen;
using System.IO;


namespace ZallaRo
{
    /// <summary>
    /// Writes the binary log as a sequence of packets of id byte, ushort length and payload, and
    /// tracks the open/closed state for the UI.
    /// </summary>
    public static class Log
    {
        public static long Bytes = 0;											//Number of bytes written to log file.
        public static int LogStatus = LS_NONE;
        public const int LS_NONE = 0;
        public const int LS_CLOSED = 1;
        public const int LS_OPEN = 2;

        public const int WM_APPEND = 0;
        public const int WM_OVERWRITE = 1;
        public static int WriteMode = WM_APPEND;

        private static string _FileName = "";
        public static string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
                // A new name resets the byte count and marks the log closed, and the name is
                // persisted right away.
                Bytes = 0;
				LogStatus = LS_CLOSED;
                Save.Write("LogFileName", _FileName);
            }
        }

        public static string FileSize = "0 bytes";

        private static BinaryWriter LogFile;
        private static FileStream fs;

        private static LANRALOR wifi = null;														//Reference to main WiFi class.

        /// <summary>
        /// Open dereferences wifi, so this must be called first.
        /// </summary>
        public static void SetReference(LANRALOR lanralor)				//Call this BEFORE interrogating the Analyzer (so we have a reference to the main class)
        {
            wifi = lanralor;
        }

        public static string GetStatusString()
        {
            string s = "";
            switch (LogStatus)
            {
                case LS_NONE:
                    s = "N/A";
                    break;
                case LS_CLOSED:
                    s = "CLOSED";
                    break;
                case LS_OPEN:
                    s = "LOG ON";
                    break;
                default:
                    s = "???";
                    break;
            }
            return s;
        }

        public static Color GetColor()
        {
            Color c = Color.Silver;
            switch (LogStatus)
            {
                case LS_NONE:
                    c = Color.Silver;
                    break;
                case LS_CLOSED:
                    c = Color.Red;
                    break;
                case LS_OPEN:
                    c = Color.Lime;
                    break;
            }
            return c;
        }

        public static void RestoreState()
        {
            // Setting FileName here resets Bytes to 0, so the real size is read back from disk
            // afterwards.
            FileName = Restore.Read("LogFileName", @"");
            if (File.Exists(FileName))
            {
                FileInfo fi = new FileInfo(FileName);
                Bytes = fi.Length;
            }

        }


        //Write values as a Big Endian stream of bytes.
        //All lengths are in bytes.
		//BVSY	-	0x42 0x56 0x53 0x59 "BVSY"	 4
		//TYPE  -	0x4A 0x54 "JT"				 2
		//Ver	-	0x42 0x4B "BK"				 2
		//Rev	-	0x20 0x01					 2
		//Dat	-	6 byte MAC					 6
		//Sftw	-	16 byte string				16
		//Freq	-	2-	number of bands
		//	for each band
		//	   4-	Start frequency of band in Hz.
		//     4-	Stop frequency of band in Hz.
		//
		//Total Header length: 34 + CBands * 8 bytes.
		//
        //The header is always the first B.S length long packet in the stream.
        //Data is written out packed in a header of:
        //							ID    USHORT total package length
        public static void Open()
        {
            byte[] buffer = null;
            short j = 0;
            // The status becomes open before the file is created; if the FileStream throws, the
            // status still reads open.
            LogStatus = LS_OPEN;

            if (WriteMode == WM_OVERWRITE || !File.Exists(FileName))
            {
                // Create truncates any existing file, so the device header is written in this
                // mode and to a new file; append mode relies on the header already being in an
                // existing file.
                fs = new FileStream(FileName, FileMode.Create);
                LogFile = new BinaryWriter(fs);

                //Write segments of the log file headers in various packets.

                //Header Packet		Fields
                //
                //BVSY, MODEL, VER	10 bytes
                //MAC				6 bytes
                //Firmware Version  16 bytes
                //Frequency List	2 + CBands * 8 bytes

                uint BytesInHeader = (uint)(34 + wifi.Rf.CBands * 8);

                // With 3 bands this is 34 + 24 = 58 bytes: 10 ID bytes, 6 MAC, 16 firmware, 2 band
                // count, then 8 per band.
                buffer = new byte[BytesInHeader];

                buffer[0] = 0x42;      //B
                buffer[1] = 0x56;      //V
                buffer[2] = 0x53;      //S
                buffer[3] = 0x59;      //Y

                buffer[4] = 0x4A;      //J
                buffer[5] = 0x54;      //T
                buffer[6] = 0x42;      //B
                buffer[7] = 0x4B;      //K

                buffer[8] = 0x20;      //Ver
                buffer[9] = 0x01;


                for (int j1 = 0; j1 < 6; j1++)
                {
                    // Each char is cast to a byte, so only the low 8 bits of each character are
                    // kept; a shorter string is padded with zeros.
                    buffer[10 + j1] = (byte)(j1 < wifi.SerialNumber.Length ? wifi.SerialNumber[j1] : 0);
                }

                for (int j1 = 0; j1 < 16; j1++)
                {
                    buffer[16 + j1] = (byte)(j1 < wifi.FirmwareVersion.Length ? wifi.FirmwareVersion[j1] : 0);
                }

                // The band count fills bytes 32-33, and the band list starts at 34.
                Toolbox.ToBytes(wifi.Rf.CBands, ref buffer, 32);	//Number of bands.
                j = 34;		//Reset write position in buffer

                for (int n = 0; n < wifi.Rf.CBands; n++)
                {
                    Toolbox.ToBytes(wifi.Rf.CBand[n].Start, ref buffer, j);
                    j += 4;
                    Toolbox.ToBytes(wifi.Rf.CBand[n].Stop, ref buffer, j);
                    j += 4;
                }

                // The header goes out as packet id 0, so it is always the first packet in a new
                // file.
                Write(0, buffer, BytesInHeader);
            }
            else
            {
                fs = new FileStream(FileName, FileMode.Append);
                LogFile = new BinaryWriter(fs);
            }

            // 1 count byte followed by 16 four-byte frequencies, 65 bytes in all, always the full
            // 16 slots whatever the count.
            buffer = new byte[4 * 16 + 1];

            j = 0;

            buffer[j++] = wifi.ReportedFrequencyListLength;

            for (short i = 0; i < 16; i++)
            {
                Toolbox.ToBytes(wifi.ReportedFrequencyList[i], ref buffer, j);
                j += 4;
            }

            // This packet, id 5, is written on every Open, in both append and overwrite mode.
            Write(5, buffer, 4 * 16 + 1);

        }

        public static void Write(byte id, byte[] data, uint bytes)
        {
            LogFile.Write(id);
            // The length is cast to ushort, so payloads above 65535 bytes would record a wrong
            // length.
            LogFile.Write((ushort)bytes);
            LogFile.Write(data, 0, (int)bytes);

            // Both the size text and Bytes follow the stream length after each packet.
            FileSize = fs.Length.ToString() + " bytes";
            Bytes = fs.Length;
        }



        public static string Name()
        {
            FileInfo fi = new FileInfo(FileName);
            return fi.Name;
        }

        public static void Close()
        {
            // Calls Close on the writer first and then on the stream; Close must not be called
            // when Open has not run.
            LogFile.Close();
            fs.Close();
            LogStatus = LS_CLOSED;
        }
    }


    //Helper functions
    public static class Internal
    {
        /// <summary>
        /// Appends one line of hex to the file fn, opening and closing it on each call; len must
        /// not be more than b.Length.
        /// </summary>
        public static void WriteHex(string fn, string hdr, byte[] b, int len)
        {
            string line = hdr;
            line += "  ";
            for (int i = 0; i < len; i++)
            {
                line += b[i].ToString("X02");
                line += " ";
            }

            using (StreamWriter sw = new StreamWriter(fn, true))
            {
                sw.WriteLine(line);
            }
        }

        /// <summary>
        /// Same as above, but the packet id byte is put before the data.
        /// </summary>
        public static void WriteHex(string fn, string hdr, byte id, byte[] b, int len)
        {
            string line = hdr;
            line += "  ";
            line += id.ToString("X02");
            line += " ";
            for (int i = 0; i < len; i++)
            {
                line += b[i].ToString("X02");
                line += " ";
            }

            using (StreamWriter sw = new StreamWriter(fn, true))
            {
                sw.WriteLine(line);
            }
        }
    }
}
