/*
 * Drives one Windows CE COM port through coredll calls. Open creates the handle, pushes the stored
 * speed, parity, data bits, stop bits, flow control and timeouts into the driver through
 * UpdateCommState, raises DTR and RTS, and starts a reader thread. The reader polls ReadFile and
 * appends bytes to m_RxBuffer, capped at MaxInputLen. When EnableOnComm is set, it posts
 * RaiseOnComm through a UISafeInvoker, so OnComm subscribers run on the thread that built the
 * object. InputArray and InputString take and clear that shared buffer under a Monitor lock on the
 * reader thread object. Setting PortOpen to false stops the reader, waits for its signal and
 * closes the handle.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace SerialIO
{
    /// <summary>
    /// While the port is closed, property setters only store values; while it is open, most of them
    /// also reapply the value to the driver at once.
    /// </summary>
    internal class SerialPort : IDisposable
    {
        #region OVERLAPPED
        /// <summary>
        /// Declared as a class so ReadFile and WriteFile can be given null, which every call here
        /// passes, making each read and write synchronous.
        /// </summary>
        private class OVERLAPPED
        {
            public int Internal = 0;
            public int InternalHigh = 0;
            public int Offset = 0;
            public int OffsetHigh = 0;
            public int hEvent = 0;
        }
        #endregion
        #region CONSTS
        /// <summary>
        /// Access rights and creation mode for CreateFile: the port is opened for reading and
        /// writing, and only if the device already exists.
        /// </summary>
        private const uint GENERIC_READ = 0x80000000;
        private const int GENERIC_WRITE = 0x40000000;
        private const int OPEN_EXISTING = 3;
        private const int INVALID_HANDLE_VALUE = -1;
        /// <summary>
        /// PurgeComm flags; UpdateCommState and GetDeviceState pass both, discarding pending output
        /// and input in the driver.
        /// </summary>
        private const int PURGE_TXCLEAR = 0x0004;
        private const int PURGE_RXCLEAR = 0x0008;
        /// <summary>
        /// Values of the DCB StopBits field: 0 is one stop bit, 1 is one and a half, 2 is two.
        /// </summary>
        private const byte STOPBITS_1 = 0;
        private const byte STOPBITS_15 = 1;
        private const byte STOPBITS_20 = 2;
        /// <summary>
        /// Values of the DCB Parity field; the Parity property and the string constructor translate
        /// the letters E, M, N, O and S into these.
        /// </summary>
        private const byte EVEN = 2;
        private const byte MARK = 3;
        private const byte NONE = 0;
        private const byte ODD = 1;
        private const byte SPACE = 4;
        /// <summary>
        /// The speeds the BitRate setter accepts; the constructor stores its rate without this
        /// check.
        /// </summary>
        private const int RATE_110 = 110;
        private const int RATE_300 = 300;
        private const int RATE_600 = 600;
        private const int RATE_1200 = 1200;
        private const int RATE_2400 = 2400;
        private const int RATE_4800 = 4800;
        private const int RATE_9600 = 9600;
        private const int RATE_14400 = 14400;
        private const int RATE_19200 = 19200;
        private const int RATE_38400 = 38400;
        private const int RATE_56000 = 56000;
        private const int RATE_57600 = 57600;
        private const int RATE_115200 = 115200;
        private const int RATE_128000 = 128000;
        private const int RATE_256000 = 256000;
        private const int EV_RXCHAR = 1;
        private const int CTS_ON = 0x0010;
        private const int DSR_ON = 0x0020;
        private const int RING_ON = 0x0040;
        private const int RLSD_ON = 0x0080;

        // These bits are for the DCB structure's Flags bitfield.
        private const int FBINARY = 0x0001;
        private const int FPARITY = 0x0002;
        private const int FOUTXCTSFLOW = 0x0004;
        private const int FOUTXDSRFLOW = 0x0008;
        private const int FDTRCONTROL = 0x0030;
        private const int FDSRSENSITIVITY = 0x0040;
        private const int FTXCONTINUEONXOFF = 0x0080;
        private const int FOUTX = 0x0100;
        private const int FINX = 0x0200;
        private const int FERRORCHAR = 0x0400;
        private const int FNULL = 0x0800;
        private const int FRTSCONTROL = 0x3000;
        private const int FABORTONOERROR = 0x4000;

        /// <summary>
        /// EscapeCommFunction codes that switch the port into and out of infrared mode.
        /// </summary>
        private const int SET_IR = 10;
        private const int CLR_IR = 11;
        #endregion
        #region DLLIMPORTS
        [DllImport("Coredll", EntryPoint="GetCommState")]
        private static extern int GetCommState(int hCommDev, 
            ref DCB dcb);

        [DllImport("Coredll", EntryPoint="PurgeComm")]
        private static extern int PurgeComm(int hFile, uint dwFlags);
        
		
        [DllImport("Coredll", EntryPoint="SetCommState")]
        private static extern int SetCommState(int hFile, 
            ref DCB dcb);
        
        [DllImport("Coredll", EntryPoint="SetCommTimeouts")]
        private static extern int SetCommTimeouts(int hFile, 
            ref COMMTIMEOUTS CommTimeouts);
        
        [DllImport("Coredll", EntryPoint="SetupComm")]
        private static extern int SetupComm(int hFile, uint dwInQueue, 
            uint dwOutQueue);
        
        [DllImport("Coredll", EntryPoint="EscapeCommFunction")]
        private static extern int EscapeCommFunction(int nCid, 
            int nFunc);	
        
        [DllImport("Coredll", EntryPoint="CloseHandle")]
        private static extern int CloseHandle(int hObject);
        
        [DllImport("Coredll", EntryPoint="CreateFile")]
        private static extern int CreateFile(string FileName, 
            uint dwDesiredAccess, uint dwShareMode, 
            int SecurityAttributes, uint 
            dwCreationDisposition, 
            uint dwFlagsAndAttributes, 
            int hTemplateFile);
        
        [DllImport("Coredll", EntryPoint="ReadFile")]
        private static extern int ReadFile(int hFile, byte[] 
            Buffer, int nNumberOfBytesToRead, 
            ref int NumberOfBytesRead, OVERLAPPED Overlapped);

        [DllImport("Coredll", EntryPoint="WriteFile")]
        private static extern int WriteFile(int hFile, byte[] Buffer, 
            int nNumberOfBytesToWrite, ref int NumberOfBytesWritten, 
            OVERLAPPED Overlapped);
        
        [DllImport("coredll.dll", SetLastError=true)]
        public static extern bool PostMessage(IntPtr Hwnd, int msg, 
               int l, int w);
        
        [DllImport("coredll.dll", SetLastError=true)]
        public static extern bool SendMessage(IntPtr Hwnd, int msg, 
               int l, int w);	
        #endregion

        #region DYNAMIC VARIABLES
        /// <summary>
        /// -1 means closed. PortOpen and most setters test this value, and Close returns -1 so
        /// callers can reset the handle in one assignment.
        /// </summary>
        private int m_Handle = INVALID_HANDLE_VALUE;
        private int m_Port = 1;
        private byte m_DataBits = 8;
        private int m_BaudRate = 9600;
        private int m_TXBufferSize = 512;
        /// <summary>
        /// Used three ways: as the driver input queue size, as the reader's chunk size and as the
        /// maximum length m_RxBuffer keeps.
        /// </summary>
        private int m_RXBufferSize = 512;
        private int m_Timeout = 100;
        private byte m_Parity;
        private byte m_StopBits;
        /// <summary>
        /// Bytes received but not yet taken. The reader thread writes it; InputArray and
        /// InputString read it and set it to null, under a lock on ReadThread while the reader
        /// runs.
        /// </summary>
        private byte[] m_RxBuffer;
        private bool m_EnableOnComm;
        private bool m_RTSEnable;
        private bool m_DTREnable;
        private bool m_EnableHardwareFlowcontrol;
        private bool m_IREnable;
        /// <summary>
        /// The reader loops while this is false; PortOpen = false sets it true to ask the thread to
        /// exit.
        /// </summary>
        private bool m_Stopped = true;
        private Thread ReadThread;
        /// <summary>
        /// Created only while closing; the reader sets it as its last step so the closing code
        /// knows the loop has ended.
        /// </summary>
        private ManualResetEvent m_manualEvent;
        /// <summary>
        /// Created in the constructor, so OnComm handlers run on whichever thread constructed this
        /// object.
        /// </summary>
        UISafeInvoker m_invoker;
        private EventHandler m_OnComm;
        #endregion
		
        #region STRUCTURE DEFINITIONS
        /// <summary>
        /// EscapeCommFunction codes for raising and lowering the RTS and DTR lines.
        /// </summary>
        private enum ControlLines
        {
            SetRTS = 3,
            ClearRTS = 4,
            SetDTR = 5,
            ClearDTR = 6,
        }  
        
        /// <summary>
        /// Managed mirror of the Win32 device control block; Bits packs the driver's flag bitfield,
        /// which SetBits edits with the F masks above.
        /// </summary>
        internal struct DCB
        {    
            public int DCBlength;
            public int BitRate;
            public int Bits;
            public short wReserved;			// Not Used
            public short XonLim;
            public short XoffLim;
            public byte ByteSize;			// Number of bits/byte, 4-8
            public byte Parity;
            public byte StopBits;
            public char XonChar;
            public char XoffChar;			// Tx and Rx XOFF character
            public char ErrorChar;			// error replacement character
            public char EofChar;			// end of input character 
            public char EvtChar;			// received event character 
            public short wReserved1;			// reserved; do not use 
        } // structure
        
        /// <summary>
        /// Timeout settings in milliseconds, filled in by UpdateCommState.
        /// </summary>
        private struct COMMTIMEOUTS
        {
            public Int32 ReadIntervalTimeout;
            public Int32 ReadTotalTimeoutMultiplier;
            public Int32 ReadTotalTimeoutConstant;
            public Int32 WriteTotalTimeoutMultiplier;
            public Int32 WriteTotalTimeoutConstant;
        };    

        private struct COMSTAT
        {
            public int fBitFields;
            public int cbInQue;
            public int cbOutQue;
        }
        #endregion

        /// <summary>
        /// Defaults are COM1, 9600 baud, 8 data bits, no parity and one stop bit, with DTR and RTS
        /// raised on open.
        /// </summary>
        public SerialPort()
        {
			m_invoker = new UISafeInvoker();
            m_RTSEnable = true;
            m_DTREnable = true;
        }

        public SerialPort(int port, int BitRate, string parity, byte databits, int stopbits)
        {
			m_invoker = new UISafeInvoker();
            m_Port = port;
            m_BaudRate = BitRate;
            // Letters are matched case-sensitively here, unlike in the Parity setter. Anything
            // other than E, M, O or S, including null, gives no parity.
            switch (parity) 
            {
                case "E":
                    m_Parity = EVEN;
                    break;
                case "M":
                    m_Parity = MARK;
                    break;
                case "O":
                    m_Parity = ODD;
                    break;
                case "S":
                    m_Parity = SPACE;
                    break;
                default:
                    m_Parity = NONE;
                    break;
            }//switch            
            // Only 5 to 8 data bits are taken; any other value silently leaves the default of 8.
            if (databits < 9 && databits > 4)
            {
                m_DataBits = databits;
            }
            // Here 2 gives one and a half stop bits and 3 gives two, while the StopBits property
            // uses 2 and 4 for these; any other value, including 1, gives one stop bit.
            switch (stopbits) 
            {
                case 2:
                    m_StopBits = STOPBITS_15;
                    break;
                case 3:
                    m_StopBits = STOPBITS_20;
                    break;
                default:
                    m_StopBits = STOPBITS_1;
                    break;
            }//switch
            m_RTSEnable = true;
            m_DTREnable = true;
        }

        /// <summary>
        /// Reaches the driver at once when the port is open; otherwise Open applies it through
        /// UpdateCommState.
        /// </summary>
        public bool HardwareFlowcontrol
        {
            get { return m_EnableHardwareFlowcontrol; } 
            set
            {
                m_EnableHardwareFlowcontrol = value;
                if (PortOpen) 
                {
                    UpdateCommState();
                }//if
            }
        }//HardwareFlowcontrol
		
        /// <summary>
        /// The accessors are synchronized on the instance, so two threads changing the subscriber
        /// list do not interleave.
        /// </summary>
        public event EventHandler OnComm
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_OnComm += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_OnComm -= value; }
        }//OnComm
		
        /// <summary>
        /// The reader posts notifications only when this is true and OnComm also has a subscriber.
        /// </summary>
        public bool EnableOnComm
        {
            get { return m_EnableOnComm; }
            set { m_EnableOnComm = value; }
        }//EnableOnComm

        public int BitRate
        {
            get { return m_BaudRate; }
            set
            {
                // An unlisted value throws and leaves the old rate in place; for example, 250000
                // is rejected while 256000 is accepted.
                switch (value) 
                {
                    case RATE_110:
                    case RATE_300:
                    case RATE_600:
                    case RATE_1200:
                    case RATE_2400:
                    case RATE_4800:
                    case RATE_9600:
                    case RATE_14400:
                    case RATE_19200:
                    case RATE_38400:
                    case RATE_56000:
                    case RATE_57600:
                    case RATE_115200:
                    case RATE_128000:
                    case RATE_256000:
                        m_BaudRate = value;
                        if (m_Handle != INVALID_HANDLE_VALUE) 
                        {
                            UpdateCommState();
                        }
                        break;
                    default:
                        throw new Exception("Invalid serial port speed.");
                }//switch
            }
        }

        public int CommPort
        {
            get { return m_Port; }
            set
            {
                // If the port was closed, the new number is only probed: the port is opened and at
                // once closed again, so an unavailable port throws here and m_Handle ends at -1.
                // If it was open, the reader is stopped and the old port closed, and the new port
                // is opened as Open does it, with the settings, DTR, RTS and a new reader.
                bool reopen = false;
                if (m_Handle != INVALID_HANDLE_VALUE) 
                {
                    reopen = true;
                }//if
                m_Port = value;
                if (m_Port < 1) 
                {
                    // A rejected number leaves m_Port at 0, which makes Open refuse until a valid
                    // port is set.
                    m_Port = 0;
                    throw new Exception("Invalid port number");
                }//if
                if (reopen) 
                {
                    PortOpen = false;
                }//if
                m_Handle = CreateFile("COM" + m_Port.ToString() + ":", GENERIC_READ | GENERIC_WRITE, 
                    0, 0, OPEN_EXISTING, 0, 0);
                if (m_Handle == INVALID_HANDLE_VALUE) 
                {
                    throw new Exception("Port already is in use or is not available.");
                }//if
                if (!reopen) 
                {
                    m_Handle = Close();
                }
                else
                {
                    // Open closes this handle and opens the port again with all its settings.
                    Open();
                }//if
            }
        }

        public byte DataBits
        {
            get { return m_DataBits; }
            set
            {
                // The range is 5 to 8; the stored value changes only when the new one is in range.
                if (value < 9 && value > 4) 
                {
                    m_DataBits = value;
                    if (m_Handle != INVALID_HANDLE_VALUE) 
                    {
                        UpdateCommState();
                    }
                }
                else
                {
                    throw new Exception("Invalid number of data bits.");
                }
            }
        }
		
        /// <summary>
        /// A change reaches the reader on its next pass, which allocates a larger chunk if the size
        /// grew; the driver queue size is only reapplied by UpdateCommState.
        /// </summary>
        public int MaxInputLen
        {
            set { m_RXBufferSize = value; }
            get { return m_RXBufferSize; }
        }
		
        public string Parity
        {
            set
            {
                // get the first char from the string
                // and compare with the valid types
                if (value.Length > 1) 
                {
                    value = value.Substring(0, 1);
                }//if
                // Only the first letter counts and case is ignored, so "even" and "E" both give
                // EVEN; an empty string matches nothing and throws.
                value = value.ToUpper();
                switch (value) 
                {
                    case "E":
                        m_Parity = EVEN;
                        break;
                    case "M":
                        m_Parity = MARK;
                        break;
                    case "N":
                        m_Parity = NONE;
                        break;
                    case "O":
                        m_Parity = ODD;
                        break;
                    case "S":
                        m_Parity = SPACE;
                        break;
                    default:
                        throw new Exception("Invalid parity.");
                }//switch
                if (m_Handle != INVALID_HANDLE_VALUE) 
                {
                    UpdateCommState();
                }
            }
            get
            {
                // Unknown codes read back as N.
                switch (m_Parity) 
                {
                    case EVEN:
                        return "E";
                    case MARK:
                        return "M";
                    case NONE:
                        return "N";
                    case ODD:
                        return "O";
                    case SPACE:
                        return "S";
                    default:
                        return "N";
                }//switch
            }
        }

        public bool PortOpen
        {
            get
            {
                if (m_Handle == INVALID_HANDLE_VALUE) 
                {
                    return false;
                }
                else 
                {
                    return true;
                }
            }
            set
            {
                // A failed open is silent here; PortOpen reads false afterwards.
                if (value) 
                {
                    Open();
                }
                else 
                {
                    // The shutdown order matters. The event must exist before m_Stopped is set,
                    // because the reader calls Set on it as it leaves its loop. WaitOne then
                    // blocks until that happens, if a reader runs, and only after that is the
                    // handle closed.
                    m_manualEvent = new ManualResetEvent(false);
                    m_manualEvent.Reset();
                    m_Stopped = true;
                    if (ReadThread != null) 
                    {
                        m_manualEvent.WaitOne();
                    }//if
                    ReadThread = null;
                    m_manualEvent.Close();
                    m_manualEvent = null;
                    m_Handle = Close();
                }//if i/else
            }
        }
		
        public bool IREnable
        {
            get { return m_IREnable; }
            set
            {
                // Acts only on a change. While the port is closed the flag is just stored, and
                // Open sends SET_IR if it is true.
                if (m_IREnable != value) 
                {
                    m_IREnable = value;
                    if (m_Handle != INVALID_HANDLE_VALUE) 
                    {
                        if (m_IREnable) 
                        {
                            EscapeCommFunction(m_Handle, SET_IR);
                        }
                        else 
                        {
                            EscapeCommFunction(m_Handle, CLR_IR);
                        }//if
                    }//if
                }//if
            }
        }

        public int StopBits
        {
            get 
            {
                // Returns 1, 2 or 4, the same numbers the setter takes, not the DCB codes.
                switch (m_StopBits) 
                {
                    case STOPBITS_1:
                        return 1;
                    case STOPBITS_15:
                        return 2;
                    case STOPBITS_20:
                        return 4;
                    default:
                        return 1;
                }//switch
            }
            set
            {
                switch (value) 
                {
                    case 1:
                        m_StopBits = STOPBITS_1;
                        break;
                    case 2:
                        m_StopBits = STOPBITS_15;
                        break;
                    case 4:
                        m_StopBits = STOPBITS_20;
                        break;
                    default:
                        throw new Exception("Invalid number of stop bits.");
                }//switch
                if (m_Handle != INVALID_HANDLE_VALUE) 
                {
                    UpdateCommState();
                }
            }
        }
		
        /// <summary>
        /// Returns a copy of all buffered bytes and empties the buffer, so each byte is handed out
        /// once; returns null when nothing is waiting. The lock on ReadThread keeps the reader from
        /// appending between the copy and the reset.
        /// </summary>
        public byte[] InputArray()
        {
            if (m_RxBuffer != null && m_RxBuffer.Length > 0) 
            {
                if (!m_Stopped) 
                {
                    Monitor.Enter(ReadThread);
                }
                byte[] data = new byte[m_RxBuffer.Length];
                m_RxBuffer.CopyTo(data, 0);
                m_RxBuffer = null;
                if (!m_Stopped) 
                {
                    Monitor.Exit(ReadThread);
                }
                return data;
            }
            else 
            {
                return null;
            }//if
        }

        /// <summary>
        /// Does the same take-and-clear as InputArray and decodes the bytes as ASCII; returns an
        /// empty string when nothing is waiting.
        /// </summary>
        public string InputString()
        {
            System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
            if (m_RxBuffer != null && m_RxBuffer.Length > 0) 
            {
                if (!m_Stopped) 
                {
                    Monitor.Enter(ReadThread);
                }
                byte[] data = new byte[m_RxBuffer.Length];
                m_RxBuffer.CopyTo(data, 0);
                m_RxBuffer = null;
                if (!m_Stopped) 
                {
                    Monitor.Exit(ReadThread);
                }
                return ascii.GetString(data, 0, data.Length);
            }
            else 
            {
                return "";
            }//if
        }

        /// <summary>
        /// Does nothing while the port is closed. ASCII encoding turns each character outside 0 to
        /// 127 into a question mark before sending.
        /// </summary>
        public void Output(string value)
        {
            System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
            if (m_Handle != INVALID_HANDLE_VALUE) 
            {
                byte[] b = new byte[value.Length];
                b = ascii.GetBytes(value);
                Output(b);
            }//if
        }

        /// <summary>
        /// Writes synchronously. With the timeouts set in UpdateCommState, the call is bounded by
        /// 10 ms per byte plus 100 ms, so 50 bytes allow 600 ms.
        /// </summary>
        public void Output(byte[] value)
        {
            int written = 0;
            if (m_Handle != INVALID_HANDLE_VALUE) 
            {
                WriteFile(m_Handle, value, value.Length, ref written, null);
            }//if
        }

        /// <summary>
        /// Number of received bytes waiting to be taken; 0 when the port is closed or the buffer is
        /// empty.
        /// </summary>
        public int InBufferCount
        {
            get
            {
                if (PortOpen && m_RxBuffer != null) 
                {
                    return m_RxBuffer.Length;
                }
                else 
                {
                    return 0;
                }//if
            }
        }

        #region PRIVATE METHODS

        /// <summary>
        /// Returns false when the port number is below 1 or CreateFile fails. The driver is
        /// configured before DTR and RTS are raised. m_Stopped is cleared before the reader starts,
        /// because otherwise its loop would exit at once.
        /// </summary>
        private bool Open() 
        {
            // if the port is valid then continue
            if (m_Port > 0) 
            {
                // close the port if itis already open
                if (m_Handle > 0) 
                {
                    // Stops the running reader too, so that only the one started below reads.
                    PortOpen = false;
                }//if
                // open up the comm port and get a handle for it
                // exclusive access
                m_Handle = CreateFile("COM" + m_Port.ToString() + ":", GENERIC_READ | GENERIC_WRITE, 
                    0, 0, OPEN_EXISTING, 0, 0);
                // if the port was opened successfully then continue
                if (m_Handle != INVALID_HANDLE_VALUE) 
                {
                    // enable the IR Receiver
                    if (m_IREnable) 
                    {
                        EscapeCommFunction(m_Handle, SET_IR);
                    }
                    // set the state of the communication port to the values supplied
                    UpdateCommState();
                    // if dtr is on then set it
                    if (m_DTREnable) 
                    {
                        // Assigning through the properties sends the escape codes, now that the
                        // handle is valid.
                        DTREnable = true;
                    }
                    // check to see if RTS is enabled
                    if (m_RTSEnable) 
                    {
                        RTSEnable = true;
                    }
                    m_Stopped = false;
                    ReadThread = new Thread(new ThreadStart(ReadThreadProc));
                    ReadThread.Start();
                    return true;
                }
                else 
                {
                    return false;
                }//if
            }
            else 
            {
                return false;
            }//if
        }//Open

        /// <summary>
        /// Polls the port in a loop with a 1 ms sleep. The read timeouts from UpdateCommState make
        /// ReadFile return at once with whatever is queued, so read is often 0 and the loop just
        /// sleeps. Each nonzero read is appended to m_RxBuffer under the ReadThread lock, and then
        /// RaiseOnComm is posted to the UI thread.
        /// </summary>
        private void ReadThreadProc()
        {
            int read = 0;
            byte[] InBuffer = new byte[m_RXBufferSize];
            while (!m_Stopped) 
            {
                // Allocates a larger chunk when MaxInputLen was raised after the thread started.
                if (InBuffer.Length < m_RXBufferSize) 
                {
                    InBuffer = new byte[m_RXBufferSize];
                }
                ReadFile(m_Handle, InBuffer, m_RXBufferSize, ref read, null);
                if (read > 0) 
                {
                    // Trims the chunk to exactly the bytes read, so the copies below move only new
                    // data; the next pass allocates it again at full size.
                    InBuffer = RedimArray(InBuffer, read);
                    // ok we have received data... 
                    // check to see if the thread has bee stopped since the read
                    // if it has, we just return
                    if (m_Stopped) 
                    {
                        break;
                    }//if
                    // lock the thread so we can copy the data into the 
                    // RX Buffer
                    if (ReadThread != null) 
                    {
                        Monitor.Enter(ReadThread);
                    }//if
                    // The length is read under the lock, so that a take by InputArray or
                    // InputString cannot come between it and the copy.
                    int rxLen = 0;
                    try 
                    {
                        // m_RxBuffer is null after a take or before the first read; the caught
                        // exception then leaves rxLen at 0.
                        rxLen = m_RxBuffer.Length;
                    } 
                    catch (Exception) 
                    {;}
                    // how much data will we have when we redim to fit the read
                    int tempLen = rxLen + read;
                    // check to see if the buffer will be exceeded
                    if (tempLen > m_RXBufferSize) 
                    {
                        // How much of the current buffer will have to be
                        // saved
                        int saveLen = m_RXBufferSize - read;
						
                        // Keeps only the newest MaxInputLen bytes. With a limit of 512, 500 bytes
                        // buffered and 100 read, tempLen is 600 and saveLen is 412: the last 412
                        // old bytes (from index 88) move to the front and the 100 new bytes follow
                        // at index 412. A read of the full 512 gives saveLen 0, and the buffer
                        // then holds only the new chunk.
                        byte[] tempBuffer = new byte[saveLen];
                        Array.Copy(m_RxBuffer, (rxLen - saveLen), tempBuffer, 0, saveLen);
                        m_RxBuffer = RedimArray(m_RxBuffer, m_RXBufferSize);
                        tempBuffer.CopyTo(m_RxBuffer, 0);
                        InBuffer.CopyTo(m_RxBuffer, saveLen);
                    }
                    else 
                    {
                        // The data fits: the buffer grows to the old length plus read, and the new
                        // bytes are appended after the old ones.
                        m_RxBuffer = RedimArray(m_RxBuffer, rxLen + read);
                        InBuffer.CopyTo(m_RxBuffer, rxLen);
                    }//if
                    // check to see if the thread has been stopped since we went
                    // to read the bytes.  If it has then return, leaving the lock
                    if (m_Stopped) 
                    {
                        Monitor.Exit(ReadThread);
                        break;
                    }

                    if (ReadThread != null) 
                    {
                        Monitor.Exit(ReadThread);
                    }//if
                    // call the event handler
                    if (m_EnableOnComm && m_OnComm != null) 
                    {
                        // BeginInvoke posts and returns at once, so the reader never waits for the
                        // handler. One post is made per nonzero read, so a handler may find the
                        // buffer already taken by an earlier one.
                        m_invoker.BeginInvoke(new EventHandler(RaiseOnComm));
                    }//if
                }//if
                // Yields the CPU between polls.
                Thread.Sleep(1);
            }//while
            // Tells the PortOpen = false code that the loop has ended.
            m_manualEvent.Set();
        }//ReadThreadProc

        /// <summary>
        /// Returns a new array of the given size holding the leading bytes of ar, truncated or
        /// zero-padded; a null ar gives all zeros. For example, a 3-byte array resized to 5 keeps
        /// its 3 bytes followed by two zeros.
        /// </summary>
        byte[] RedimArray(byte[] ar, int size)
        {
            byte[] NewArray = new byte[size];
            if (ar != null)
            {
                for (int	i=0; i < Math.Min(NewArray.Length, ar.Length); i++)
                {
                    NewArray[i] = ar[i];			
                }//for
            }//if
            return NewArray;
        }//RedimArray

        /// <summary>
        /// Runs on the UI thread through the invoker. The port may have closed between the post and
        /// its delivery, so the handle and m_Stopped are both checked again before the handler is
        /// called.
        /// </summary>
        public void RaiseOnComm(object sender, EventArgs e)
        {
            if (m_Handle == INVALID_HANDLE_VALUE) 
            {
                return;
            }//if
            if (!m_Stopped && m_OnComm != null) 
            {
                m_OnComm(sender, e);
            }//if
        }//RaiseOnComm

        /// <summary>
        /// Reads the driver's current settings, overwrites the fields this class controls and
        /// writes them back, so driver flags that SetBits leaves alone keep their values. It purges
        /// both queues first, so every setting change made while the port is open discards unsent
        /// and unread bytes in the driver.
        /// </summary>
        private void UpdateCommState()
        {
            DCB dcb;
            // Clear the receive and send buffers
            PurgeComm(m_Handle, PURGE_TXCLEAR | PURGE_RXCLEAR);
            dcb = new DCB();
            GetCommState(m_Handle, ref dcb);            

            SetBits(ref dcb);
            dcb.StopBits = m_StopBits;
            dcb.ByteSize = m_DataBits;
            dcb.Parity = m_Parity;
            dcb.BitRate = BitRate;
            // The standard XON (DC1) and XOFF (DC3) characters for software flow control.
            dcb.XonChar = (char)0x11;
            dcb.XoffChar = (char)0x13;
            SetCommState(m_Handle, ref dcb);
            // Set the size for the send/receive buffers
            SetupComm(m_Handle, (uint)m_RXBufferSize, (uint)m_TXBufferSize);
            // Setup the communication timeouts
            COMMTIMEOUTS CommTimeouts;
            
            // An interval of -1 (all bits set) with a zero read multiplier and constant makes
            // ReadFile return at once with whatever bytes are queued, which the reader's polling
            // loop relies on. Writes get 10 ms per byte plus 100 ms.
            CommTimeouts.ReadIntervalTimeout = -1;
            CommTimeouts.ReadTotalTimeoutMultiplier = 0;
            CommTimeouts.ReadTotalTimeoutConstant = 0;
            CommTimeouts.WriteTotalTimeoutMultiplier = 10;
            CommTimeouts.WriteTotalTimeoutConstant = 100;
            SetCommTimeouts(m_Handle, ref CommTimeouts);
        }//UpdateCommState

        /// <summary>
        /// Parity checking is switched on for every parity except none. Hardware flow control ORs
        /// in 0x10A8, which by the constants above is FOUTXDSRFLOW, FTXCONTINUEONXOFF, the 0x20 bit
        /// of FDTRCONTROL and the 0x1000 bit of FRTSCONTROL. 0xEF57 is its complement in 16 bits
        /// and clears the same bits.
        /// </summary>
        private void SetBits(ref DCB dcb)
        {
            if (m_Parity == NONE) 
            {
                // Among the low 16 bits, 0xFFFD clears only FPARITY; as int masks, this one and
                // 0xEF57 also zero bits 16 and up.
                dcb.Bits = dcb.Bits & 0xFFFD;
            }
            else 
            {
                dcb.Bits = dcb.Bits | FPARITY;
            }//if
            if (m_EnableHardwareFlowcontrol) 
            {
                dcb.Bits = dcb.Bits | 0x10A8;
            }
            else 
            {
                dcb.Bits = dcb.Bits & 0xEF57;
            }//if
        }//SetBits

        /// <summary>
        /// Stores the wanted level and drives the line at once if the port is open; Open raises the
        /// line again when the flag is true.
        /// </summary>
        public Boolean RTSEnable
        {
            set
            {
                m_RTSEnable = value;
                if (m_Handle != INVALID_HANDLE_VALUE) 
                {
                    if (value) 
                    {
                        EscapeCommFunction(m_Handle, (int)ControlLines.SetRTS);
                    }
                    else 
                    {
                        EscapeCommFunction(m_Handle, (int)ControlLines.ClearRTS);
                    }
                }
            }
            get
            {
                return m_RTSEnable;
            }
        }
						
        /// <summary>
        /// Works like RTSEnable but for the DTR line.
        /// </summary>
        public Boolean DTREnable
        {
            get { return m_DTREnable; }
            set
            {
                m_DTREnable = value;
                if (m_Handle != INVALID_HANDLE_VALUE) 
                {
                    if (value) 
                    {
                        EscapeCommFunction(m_Handle, (int)ControlLines.SetDTR);
                    }
                    else 
                    {
                        EscapeCommFunction(m_Handle, (int)ControlLines.ClearDTR);
                    }//if
                }//if
            }
        }

        /// <summary>
        /// Returns -1 in every case so callers can write m_Handle = Close(); it changes neither
        /// m_Handle nor the reader thread.
        /// </summary>
        private int Close()
        {
            if (m_Handle != INVALID_HANDLE_VALUE) 
            {
                if (CloseHandle(m_Handle) < 0) 
                {
                    throw new Exception("Unable to close serial port.");
                }//if
            }//if
            return INVALID_HANDLE_VALUE;
        }//Close

        /// <summary>
        /// Reads the live driver settings. It purges both queues first, so calling it discards
        /// unsent and unread bytes.
        /// </summary>
        public DCB GetDeviceState()
        {
            DCB dcb;
            // Clear the receive and send buffers
            PurgeComm(m_Handle, PURGE_TXCLEAR | PURGE_RXCLEAR);
            dcb = new DCB();
            GetCommState(m_Handle, ref dcb);

            return dcb;
        }//GetDeviceState
        #endregion
	
        #region IDISPOSABLE
        /// <summary>
        /// Stops the reader and closes the port through PortOpen = false; does nothing when the
        /// port is already closed.
        /// </summary>
        public void Dispose()
        {					
            GC.SuppressFinalize(this);
            if (m_Handle != INVALID_HANDLE_VALUE) 
            {
                PortOpen = false;
            }//if
        }//IDispose

        /// <summary>
        /// Runs the same shutdown as Dispose, for instances that were never disposed.
        /// </summary>
        ~SerialPort()
        {
            if (m_Handle != INVALID_HANDLE_VALUE) 
            {
                PortOpen = false;
            }//if
        }
        #endregion
    }//SerialPort
}//namespace
