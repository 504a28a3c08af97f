/*
 * Decodes and encodes byte-stuffed frames that start with 0x11 0x12, end with 0x11 0x13, and
 * escape a literal 0x11 inside as 0x11 0x14. Process takes one byte at a time through a state
 * machine held in static fields, so only one stream can be parsed at a time. Once RecordComplete
 * returns true, RecordID and RecordData hold the frame until the caller calls Reset, because
 * Process ignores input while complete. Format builds outgoing frames in the shared RecordOut
 * buffer.
 */
namespace ZallaRo
{
    static class Parser
    {
        private const int START = 1;
        private const int TRIGGER1 = 2;
        private const int TRIGGER2 = 3;
        private const int ID_EXCEPTION = 4;
        private const int ID = 5;
        private const int ENDTRIGGER1 = 6;
        private const int COMPLETE = 7;

        /// <summary>
        /// Bounds both buffers; a received payload that reaches this length abandons the frame.
        /// </summary>
        private const int MAXRECLEN = 8192;

        static int RecordState = START;
        public static uint RecordLength = 0;
        public static byte RecordID = 0;
        public static byte[] RecordData = new byte[MAXRECLEN];
        public static uint RecordOutLength = 0;
        public static byte[] RecordOut = new byte[MAXRECLEN];
        static uint cs_count = 0;

        /// <summary>
        /// Returns to hunting for a start pair and zeroes the payload buffer; RecordID is not
        /// cleared and is overwritten by the next frame's ID byte.
        /// </summary>
        public static void Reset()
        {
            RecordState = START;
            RecordLength = 0;
            for (short i = 0; i < MAXRECLEN; i++)
            {
                RecordData[i] = 0;
            }
        }

        /// <summary>
        /// Always returns 0, so callers learn of a finished frame through RecordComplete. Any
        /// transition back to START also runs Reset, which discards partial data.
        /// </summary>
        public static int Process(byte data)
        {
            switch (RecordState)
            {
                case START:
                    if (data == 0x11)
                        RecordState = TRIGGER1;
                    break;

                case TRIGGER1:
                    if (data == 0x12)
                        RecordState = TRIGGER2;
                    else
                        RecordState = START;
                    break;

                // The byte after the start pair is the record ID; an ID of 0x11 is accepted only
                // when followed by 0x14.
                case TRIGGER2:
                    RecordID = data;
                    if (RecordID == 0x11)
                    {
                        RecordState = ID_EXCEPTION;
                        break;
                    }
                    RecordState = ID;
                    break;

                case ID_EXCEPTION:
                    if (data == 0x14)
                        RecordState = ID;
                    else RecordState = START;
                    break;

                case ID:
                    // An unescaped 0x11 is held back until the next byte shows whether it ends the
                    // frame or stands for a data byte.
                    if (data == 0x11)
                    {
                        RecordState = ENDTRIGGER1;
                    }
                    else
                    {
                        RecordData[RecordLength++] = data;
                        if (RecordLength == MAXRECLEN)
                            RecordState = START;
                    }
                    break;

                case ENDTRIGGER1:
                    if (data == 0x13)
                    {
                        RecordState = COMPLETE;
                        // A frame with a failing checksum is dropped at once, because returning to
                        // START triggers Reset.
                        if (Checksum() != 0)
                            RecordState = START;
                    }
                    else if (data == 0x14)
                    {
                        RecordState = ID;
                        RecordData[RecordLength++] = 0x11;
                        if (RecordLength == MAXRECLEN)
                            RecordState = START;
                    }
                    else
                        RecordState = START;
                    break;

                case COMPLETE:
                    break;
            }

            if (RecordState == START)
                Reset();

            return (0);
        }

        /// <summary>
        /// XORs the ID with every payload byte and accepts only a zero result, so the frame must
        /// contain a byte that cancels the rest; ID 0x05 with data 0x01 0x04 gives 0 and is
        /// accepted.
        /// </summary>
        private static short Checksum()
        {
            byte cs = RecordID;
            for (short i = 0; i < RecordLength; i++)
            {
                cs = (byte)(cs ^ RecordData[i]);
            }
            if (cs != 0)
                return -1;
            return 0;
        }
        public static bool RecordComplete()
        {
            if (RecordState == COMPLETE)
                return true;
            return false;
        }

        /// <summary>
        /// Copies inrec between the start and end pairs, escaping every 0x11, and adds no ID or
        /// checksum, so inrec must already carry the bytes the receiver checks. Output can reach
        /// 2*inlen+4 bytes, so an inlen above 4094 can run past the end of RecordOut.
        /// </summary>
        public static void Format(byte[] inrec, uint inlen)
        {
            uint j = 0;
            RecordOut[j++] = 0x11;
            RecordOut[j++] = 0x12;
            for (uint i = 0; i < inlen; i++)
            {
                if (inrec[i] == 0x11)
                {
                    RecordOut[j++] = 0x11;
                    RecordOut[j++] = 0x14;
                }
                else
                    RecordOut[j++] = inrec[i];
            }
            RecordOut[j++] = 0x11;
            RecordOut[j++] = 0x13;
            RecordOutLength = j;
        }
    }
}
