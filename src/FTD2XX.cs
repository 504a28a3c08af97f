/*
 * Declares P/Invoke bindings to the ftd2xx.dll driver for FTDI USB serial devices, plus managed
 * wrappers that turn its fixed-size byte buffers into strings and objects. Most entry points are
 * public and return the driver's FT_STATUS unchanged. The buffer-filling listing and info calls
 * are private and reached through ListNumberDevices, ListDeviceDescription,
 * ListDeviceSerialNumber, GetDeviceInfo and GetDeviceInfoList. A caller gets a handle from Open,
 * passes it to the per-device calls, and ends with Close. The wrappers keep no state between
 * calls, so each one allocates its own buffers.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace ZallaRo
{
	//--------------- FTD2XX API ---------------

	/// <summary>
	/// Wraps FTD2XX driver.
	/// </summary>
	internal class FTD2XX  
	{
		//Error codes returned by driver functions
		public enum FT_STATUS 
		{
			/// <summary>
			/// Values follow declaration order from zero, so FT_INVALID_HANDLE is 1 and
			/// FT_OTHER_ERROR is 17; a returned 0 means success.
			/// </summary>
			FT_OK = 0, 
			FT_INVALID_HANDLE,
			FT_DEVICE_NOT_FOUND,
			FT_DEVICE_NOT_OPENED,
			FT_IO_ERROR,
			FT_INSUFFICIENT_RESOURCES,
			FT_INVALID_PARAMETER,
			FT_INVALID_BAUD_RATE,
			FT_DEVICE_NOT_OPENED_FOR_ERASE,
			FT_DEVICE_NOT_OPENED_FOR_WRITE,
			FT_FAILED_TO_WRITE_DEVICE,
			FT_EEPROM_READ_FAILED,
			FT_EEPROM_WRITE_FAILED,
			FT_EEPROM_ERASE_FAILED,
			FT_EEPROM_NOT_PRESENT,
			FT_EEPROM_NOT_PROGRAMMED,
			FT_INVALID_ARGS,
			FT_OTHER_ERROR
		};

		// Device information structure
		public class DeviceInfo 
		{
			/// <summary>
			/// Type and ID are filled by reference from FT_GetDeviceInfo inside GetDeviceInfo; the
			/// two strings are decoded from 16- and 64-byte buffers.
			/// </summary>
			public uint			Type;
			public uint			ID;					// Top 16 bits are VID, low 16 are PID
			public string		SerialNumber;
			public string       Description;
		}

		// Device information structure
		public class DeviceListInfoNode
		{
			/// <summary>
			/// Each field is read from one 100-byte driver record at a fixed offset: Flags 0, Type
			/// 4, ID 8, LocId 12, SerialNumber 16 (16 bytes), Description 32 (64 bytes), handle 96.
			/// </summary>
			public uint Flags;
			public uint Type;
			public uint ID;
			public uint LocId;
			public string SerialNumber;
			public string Description;
			public IntPtr handle;
		}

		//Flags
		public const uint	FT_LIST_NUMBER_ONLY				= 0x80000000;
		/// <summary>
		/// List flags occupy high bits so they can be OR-ed with the open options below;
		/// ListDeviceDescription passes FT_LIST_BY_INDEX|FT_OPEN_BY_DESCRIPTION, which is
		/// 0x40000002.
		/// </summary>
		public const uint	FT_LIST_BY_INDEX				= 0x40000000;
		public const uint	FT_LIST_ALL						= 0x20000000;

		//Open options
		public const uint	FT_OPEN_BY_SERIAL_NUMBER		= 1;
		public const uint	FT_OPEN_BY_DESCRIPTION			= 2;

		// Word lengths
		public const byte	FT_BITS_8						= 8;
		public const byte	FT_BITS_7						= 7;

		// Stop bits
		public const byte	FT_STOP_BITS_1					= 0;
		public const byte	FT_STOP_BITS_2					= 2;

		//Parities
		public const byte   FT_PARITY_NONE					= 0;
		public const byte	FT_PARITY_ODD					= 1;
		public const byte	FT_PARITY_EVEN					= 2;
		public const byte	FT_PARITY_MARK					= 3;
		public const byte	FT_PARITY_SPACE					= 4;

		// Flow control
		public const ushort	FT_FLOW_NONE					= 0;
		/// <summary>
		/// Flow modes sit in distinct bits of the upper byte and are passed as the flowControl
		/// argument of SetFlowControl.
		/// </summary>
		public const ushort	FT_FLOW_RTS_CTS					= 0x0100;
		public const ushort	FT_FLOW_DTR_DSR					= 0x0200;
		public const ushort	FT_FLOW_XON_XOFF				= 0x0400;

		//Events
		public const uint   FT_EVENT_RXCHAR					= 1;
		public const uint   FT_EVENT_MODEM_STATUS			= 2;

		#region API Signatures

		// Device management
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_Open")]
		public static extern FT_STATUS Open(uint deviceNumber, ref IntPtr ftHandle);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_Close")]
		public static extern FT_STATUS Close(IntPtr ftHandle);
		/// <summary>
		/// Two private overloads bind the same FT_ListDevices export; this one, given a zero
		/// pointer and FT_LIST_NUMBER_ONLY, returns only a count through nDevices.
		/// </summary>
		[ DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_ListDevices(out uint nDevices, IntPtr ptr, uint flags);
		/// <summary>
		/// This overload takes a device index and a byte buffer that the driver fills with a string
		/// chosen by the flags.
		/// </summary>
		[ DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_ListDevices(int index, [In, Out] byte[] descr, uint flags);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_Read")]
		public static extern FT_STATUS Read(IntPtr handle, [In, Out] byte[] buffer, uint nBytes, out uint nBytesRead);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_Write")]
		public static extern FT_STATUS Write(IntPtr handle, [In, Out] byte[] buffer, uint nBytes, out uint nBytesRead);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_ResetDevice")]
		public static extern FT_STATUS ResetDevice(IntPtr handle);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_SetBaudRate")]
		public static extern FT_STATUS SetBaudRate(IntPtr handle, uint baudRate);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_SetDivisor")]
		public static extern FT_STATUS SetDivisor(IntPtr handle, ushort divisor);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_SetDataCharacteristics")]
		public static extern FT_STATUS SetDataCharacteristics(IntPtr handle, byte	wordLength, byte stopBits, byte parity);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_SetFlowControl")]
		public static extern FT_STATUS SetFlowControl(IntPtr handle, ushort flowControl, byte Xon, byte Xoff);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_SetDtr")]
		public static extern FT_STATUS SetDtr(IntPtr handle);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_ClrDtr")]
		public static extern FT_STATUS ClrDtr(IntPtr handle);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_SetRts")]
		public static extern FT_STATUS SetRts(IntPtr handle);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_ClrRts")]
		public static extern FT_STATUS ClrRts(IntPtr handle);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_GetModemStatus")]
		public static extern FT_STATUS GetModemStatus(IntPtr handle, out uint modemStatus);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_SetChars")]
		public static extern FT_STATUS SetChars(IntPtr handle, byte eventChar, byte eventCharEnable, byte errorChar, byte errorCharEnable);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_Purge")]
		public static extern FT_STATUS Purge(IntPtr handle, uint mask);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_SetTimeouts")]
		public static extern FT_STATUS SetTimeouts(IntPtr handle, uint readTimeout, uint writeTimeout);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_GetQueueStatus")]
		public static extern FT_STATUS GetQueueStatus(IntPtr handle, out uint amountInRxQueue);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_SetBreakOn")]
		public static extern FT_STATUS SetBreakOn(IntPtr handle);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_SetBreakOff")]
		public static extern FT_STATUS SetBreakOff(IntPtr handle);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_GetStatus")]
		public static extern FT_STATUS GetStatus(IntPtr handle, ref uint amountInRxQueue, ref uint amountInTxQueue, ref uint eventStatus);
		/// <summary>
		/// SafeWaitHandle marshals as the underlying OS event handle, so the handle of a managed
		/// EventWaitHandle can be passed directly, with a mask built from the FT_EVENT_* constants.
		/// </summary>
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_SetEventNotification")]
		public static extern FT_STATUS SetEventNotification(IntPtr handle, uint eventMask, SafeWaitHandle eventHandle);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_IoCtl")]
		public static extern FT_STATUS IoCtl(IntPtr handle,uint controlCode,
			[ In, Out] byte[] inBuffer,uint bufferSize, [ In, Out] byte[] outBuffer, uint outBufferSize,ref uint nBytesReturned, IntPtr overlapped);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_SetWaitMask")]
		public static extern FT_STATUS SetWaitMask(IntPtr handle, uint mask);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_WaitOnMask")]
		public static extern FT_STATUS WaitOnMask(IntPtr handle, uint mask);
		/// <summary>
		/// Kept private because its serial and description buffers need decoding; GetDeviceInfo
		/// supplies 16 and 64 bytes and a zero pointer for the last argument.
		/// </summary>
		[ DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_GetDeviceInfo(IntPtr handle, ref uint deviceType, 
			ref uint deviceID, [ In, Out] byte[] serialNumber, [ In, Out] byte[] description, IntPtr dummy);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_SetResetPipeRetryCount")]
		public static extern FT_STATUS SetResetPipeRetryCount(IntPtr handle, uint count);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_StopInTask")]
		public static extern FT_STATUS StopInTask(IntPtr handle);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_RestartInTask")]
		public static extern FT_STATUS RestartInTask(IntPtr handle);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_ResetPort")]
		public static extern FT_STATUS ResetPort(IntPtr handle);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_CyclePort")]
		public static extern FT_STATUS CyclePort(IntPtr handle);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_CreateDeviceInfoList")]
		public static extern FT_STATUS CreateDeviceInfoList(ref uint nDevices);
		/// <summary>
		/// Fills a caller-sized byte array with 100-byte records, one per device counted by
		/// CreateDeviceInfoList; GetDeviceInfoList does the sizing and parsing.
		/// </summary>
		[ DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_GetDeviceInfoList([ In, Out] 
			byte[] deviceInfoList,ref uint nElements);
		[ DllImport("ftd2xx.dll")]
		private static extern FT_STATUS FT_GetDeviceInfoDetail(uint index, out uint flags,
			out uint type, out uint ID, out uint LocId, [ In, Out] byte[] serialNumber,
			[ In, Out] byte[] description);

		// EEPROM programming
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_ReadEE")]
		public static extern FT_STATUS ReadEE(IntPtr handle, uint wordOffset, out uint value);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_WriteEE")]
		public static extern FT_STATUS WriteEE(IntPtr handle, uint wordOffset, uint value);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_EraseEE")]
		public static extern FT_STATUS EraseEE(IntPtr handle);

		/// <summary>
		/// The EE_* calls exchange raw byte buffers that this class neither sizes nor decodes, so
		/// callers allocate and interpret them.
		/// </summary>
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_EE_Read")]
		public static extern FT_STATUS EE_Read(IntPtr handle, [ In, Out] byte[] programData);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_EE_ReadEx")]
		public static extern FT_STATUS EE_ReadEx(IntPtr handle, [ In, Out] byte[] programData, 
			[ In, Out] byte[] manufacturer, [ In, Out] byte[] manufacturerId, [ In, Out] byte[] description, 
			[ In, Out] byte[] serialNumber);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_EE_Program")]
		public static extern FT_STATUS EE_Program(IntPtr handle, [ In, Out] byte[] programData);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_EE_ProgramEx")]
		public static extern FT_STATUS EE_ProgramEx(IntPtr handle, [ In, Out] byte[] programData, 
			[ In, Out] byte[] manufacturer, [ In, Out] byte[] manufacturerId, [ In, Out] byte[] description, 
			[ In, Out] byte[] serialNumber);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_EE_UARead")]
		public static extern FT_STATUS EE_UARead(IntPtr handle, [ In, Out] byte[] data, uint nBytes, out uint nBytesRead);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_EE_UAWrite")]
		public static extern FT_STATUS EE_UAWrite(IntPtr handle, [ In, Out] byte[] data, uint nBytes);
		[ DllImport("ftd2xx.dll", EntryPoint = "FT_EE_UASize")]
		public static extern FT_STATUS EE_UASize(IntPtr handle, out uint size);
		#endregion
        
		/// <summary>
		/// Returns the number of attached devices through nDevices; the pointer argument is zero
		/// because FT_LIST_NUMBER_ONLY asks for a count only.
		/// </summary>
		public static FT_STATUS ListNumberDevices(out uint nDevices)
		{
            FT_STATUS ftStatus;
			IntPtr dummy = new IntPtr(0);

            ftStatus = FT_ListDevices(out nDevices, dummy, FT_LIST_NUMBER_ONLY);

            return(ftStatus);
		}

		// Lists device description.
		public static FT_STATUS ListDeviceDescription(int index, out string description)
		{
			FT_STATUS ftStatus;
            // The 256-byte buffer bounds the string the driver can write.
            byte[] str = new byte[256];

            ftStatus = FT_ListDevices(index, str,FT_LIST_BY_INDEX|FT_OPEN_BY_DESCRIPTION);
            
			ASCIIEncoding encoding = new ASCIIEncoding();
			// pos starts at the buffer length, so with no zero byte all 256 bytes are decoded;
			// with a zero at index 5 only bytes 0 to 4 become the description.
			int pos = str.Length;
			for(int i=0;i<str.Length;i++)
			{
				if(str[i] == 0)
				{
					pos = i;
					break;
				}
			}
			// Decoding happens regardless of ftStatus; the status is returned for the caller to
			// check.
			description = encoding.GetString(str,0,pos);
	
			return(ftStatus);
		}

		// Lists serial number
		public static FT_STATUS ListDeviceSerialNumber(int index, out string serialNumber)
		{
			FT_STATUS ftStatus;
            byte[] str = new byte[256];

            // Same steps as ListDeviceDescription but with FT_OPEN_BY_SERIAL_NUMBER, giving flags
            // 0x40000001.
            ftStatus = FT_ListDevices(index,str,FT_LIST_BY_INDEX|FT_OPEN_BY_SERIAL_NUMBER);

			ASCIIEncoding encoding = new ASCIIEncoding();
			int pos = str.Length;
			for(int i=0;i<str.Length;i++)
			{
				if(str[i] == 0)
				{
					pos = i;
					break;
				}
			}
			serialNumber = encoding.GetString(str,0,pos);

			return(ftStatus);
		}

		// Gets information on currently open device.
		public static FT_STATUS GetDeviceInfo(IntPtr handle, out DeviceInfo deviceInfo)
		{
			deviceInfo = new DeviceInfo();
			// These sizes, 16 and 64 bytes, set the longest serial number and description this
			// wrapper can return.
			byte[] serial = new byte[16];
			byte[] desc = new byte[64];
			FT_STATUS ftStatus = FT_GetDeviceInfo(handle, ref deviceInfo.Type, ref deviceInfo.ID, serial, desc,
				new IntPtr(0));

			ASCIIEncoding encoding = new ASCIIEncoding();
			int pos=0;
			for(int i=0;i<16;i++)
			{
				if(serial[i] == 0)
				{
					pos = i;
					break;
				}
			}
			deviceInfo.SerialNumber = encoding.GetString(serial,0,pos);

			// For the description, pos starts at 64, so a buffer with no zero byte is decoded in
			// full.
			pos = 64;
			for(int i=0;i<64;i++)
			{
				if(desc[i] == 0)
				{
					pos = i;
					break;
				}
			}
			deviceInfo.Description = encoding.GetString(desc,0,pos);
			
			return ftStatus;
		}

		/// <summary>
		/// nElements is reset and then set by CreateDeviceInfoList, which sizes both the buffer at
		/// 100 bytes per device and the result array; with 3 devices the buffer is 300 bytes and
		/// record 2 starts at offset 200.
		/// </summary>
		public static FT_STATUS GetDeviceInfoList(out DeviceListInfoNode[] deviceListInfoNode, ref uint nElements)
		{
			nElements = 0;
			FT_STATUS ftStatus;
			ASCIIEncoding encoding = new ASCIIEncoding();
			ftStatus = CreateDeviceInfoList(ref nElements);
			byte[] deviceInfoList = new byte[ 100* nElements];
			deviceListInfoNode = new DeviceListInfoNode[nElements];
			// The driver may update nElements again here, and the loop below parses that many
			// records.
			ftStatus = FT_GetDeviceInfoList(deviceInfoList, ref nElements);
            
			for(int i=0;i<nElements;i++)
			{
				int ptr = 100 * i;
				deviceListInfoNode[i] = new DeviceListInfoNode();
				deviceListInfoNode[i].Flags = BitConverter.ToUInt32(deviceInfoList,ptr);
				deviceListInfoNode[i].Type = BitConverter.ToUInt32(deviceInfoList,4+ptr);
				deviceListInfoNode[i].ID = BitConverter.ToUInt32(deviceInfoList,8+ptr);
				deviceListInfoNode[i].LocId = BitConverter.ToUInt32(deviceInfoList,12+ptr);
				deviceListInfoNode[i].SerialNumber = encoding.GetString(deviceInfoList,16+ptr,16);
				deviceListInfoNode[i].Description = encoding.GetString(deviceInfoList,32+ptr,64);
				deviceListInfoNode[i].handle = new IntPtr(BitConverter.ToUInt32(deviceInfoList,96+ptr));
			}

			return ftStatus;
		}


	}
}
