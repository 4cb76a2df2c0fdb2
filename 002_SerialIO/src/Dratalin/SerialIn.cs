/*
 * Listens on a serial or infrared port and hands each complete reply to the caller. Operate calls
 * RunBlock, which builds the SerialIO port from the current settings on first use, opens it and
 * arms a one-shot timer. After that, the port's OnComm event drives ReadPort, which accumulates
 * input until the expected length or terminator arrives, stores it in Response and raises
 * DataReady. The timer's Tick runs OnTimeOut, which raises TimeOut if no reply completed first.
 * RunBlock, ReadPort and OnTimeOut share the completion flag, byte count and text buffer, and
 * RunBlock resets the flag and count on each Operate.
 */
using System;
using System.Linq;
using System.Text;

namespace Dratalin 
{
	public class SerialIn:System.ComponentModel.Component
	{
		// private member variables
		private SerialIO.SerialPort m_SerialPort = null;
		/// <summary>
		/// RunBlock resets Status to this exact text. GenerateDataEvents compares against it, so an
		/// exception message stored here suppresses DataReady.
		/// </summary>
		private string m_status = "No Errors";

		private short m_CommPort = 1;
		private string m_InputStr = "";
		private TerminatorTypeValues m_TerminatorType = TerminatorTypeValues.None;
		private BaudValues m_BaudRate = BaudValues.Baud9600;
		private bool m_CloseOnRead = false;
		private bool m_HWFlowControl = false;
		private byte m_DataBits = 8;
		private ParityValues m_Parity = ParityValues.None;
		private StopBitsValues m_StopBits = StopBitsValues.One;
		private int m_AmountRead = 0;
		private ResponseFormatValues m_ResponseFormat = ResponseFormatValues.String;
		/// <summary>
		/// Stored as short, so a value above 32767 wraps: 40000 becomes -25536, and RunBlock then
		/// arms no timer.
		/// </summary>
		private short m_ReadTimeOut = 250;  // timeout in ms
		/// <summary>
		/// Only used when no terminator is set. Zero in that mode makes ReadPort ignore all input.
		/// </summary>
		private int m_ResponseLength = 1;
		private byte[] m_ByteArray = null;

		/// <summary>
		/// A Windows Forms timer, so its Tick runs on the UI thread. It acts once per Operate
		/// because OnTimeOut disables it on the first tick.
		/// </summary>
		private System.Windows.Forms.Timer m_readTimer= null;
		
		// flags
		private bool m_bDoneReading = false;

		// data we accumulate for reads
		string m_Received = "";
		// the bytes behind m_Received, for the byte array format
		byte[] m_ReceivedBytes = null;

		// for string termination
		string CRLF = new string(new char[2] {'\r', '\n'});
		private bool m_RTSEnable = true;
		private bool m_DTREnable = true;
		private bool m_IREnable = false;
		
		// constructor
		public SerialIn()
		{
			m_readTimer = new System.Windows.Forms.Timer();
			m_readTimer.Enabled = false;
			m_readTimer.Tick += new EventHandler(OnTimeOut);
			// The message box is modal, so construction blocks until the user dismisses it.
			System.Windows.Forms.MessageBox.Show("Thank you for trying Dratalin Software, LLC Communication controls");
		}

		// set/get properties
		public int CommPort
		{ 
			set {m_CommPort = (short) value;}
			get {return(m_CommPort);}
		}

		/// <summary>
		/// Holds the bytes counted for the reply in progress. RunBlock, a time-out and each completed
		/// reply set it back to zero.
		/// </summary>
		public int AmountRead
		{
			set {m_AmountRead = value;}
			get {return(m_AmountRead);}
		}

		public bool CloseOnRead
		{ 
			set {m_CloseOnRead = value;  } 
			get {return(m_CloseOnRead);}
		}
		public int ReadTimeOut
		{
			set {m_ReadTimeOut = (short) value;}
			get {return(m_ReadTimeOut);}
		}

		public BaudValues BaudRate
		{
			set {m_BaudRate = value;}
			get {return(m_BaudRate);}
		}

		public bool HardwareFlowControl
		{
			set {m_HWFlowControl = value;}
			get {return(m_HWFlowControl);}
		}

		public byte DataBits
		{
			set {m_DataBits = value;}
			get {return(m_DataBits);}
		}

		public StopBitsValues StopBits
		{
			set {m_StopBits = value;}
			get {return(m_StopBits);}
		}

		public ParityValues Parity
		{ 
			set {m_Parity = value;}
			get {return(m_Parity);}
		}

		public TerminatorTypeValues TerminatorType
		{
			set {m_TerminatorType = value;}
			get {return(m_TerminatorType);}
		}

		public bool RTSEnable
		{ 
			set { m_RTSEnable = value; }
			get { return (m_RTSEnable); }
		}

		public bool DTREnable
		{ 
			set { m_DTREnable = value; }
			get { return (m_DTREnable); }
		}

		public bool IREnable
		{ 
			set { m_IREnable = value; }
			get { return (m_IREnable); }
		}

		/// <summary>
		/// The setter ignores null. In ByteArray format it casts the value to byte[], which throws
		/// for any other type. The getter picks the field by the current format.
		/// </summary>
		public object Response
		{
			set 
			{ 
				if (value != null)
				{	
					if(m_ResponseFormat == ResponseFormatValues.String)
						m_InputStr = value.ToString();
					else
						m_ByteArray = (byte[])value;
				}
			}
			get 
			{
				if(m_ResponseFormat == ResponseFormatValues.String)
					return(m_InputStr);
				else
					return(m_ByteArray);
			}
		}

		public ResponseFormatValues ResponseFormat
		{
			set {m_ResponseFormat = value;}
			get {return(m_ResponseFormat);}
		}
		
		public int ResponseLength
		{
			set {m_ResponseLength = value;}
			get {return(m_ResponseLength);}
		}

		public string Status
		{
			get {return(m_status);}
		}		

		public bool PortOpen
		{
			get
			{
				return (m_SerialPort != null && m_SerialPort.PortOpen);
			}
		}

		// entry method
		public void Operate()
		{
			RunBlock();
		}

		public void Close()
		{
			if(m_SerialPort != null  && m_SerialPort.PortOpen)
			{
				m_Received = "";
				m_SerialPort.PortOpen = false;
				m_SerialPort = null;
			}

		}

		// main processing method
		protected void RunBlock()
		{
			// Each Operate starts a new reply by clearing the status, the completion flag and the
			// byte count before the port is touched, and stops the timer of an earlier Operate so
			// that it starts again below.
			m_status = "No Errors";
			m_bDoneReading = false;
			m_AmountRead = 0;
			m_readTimer.Enabled = false;
    
			// initialize a serial port if this is the first time thru
		
			// convert our encapsulated parity parameter to the SerialPort object
			string parity = "N";
			// Maps the enum to the letter the port constructor takes. Unmatched values keep N.
			switch(m_Parity)
			{
				case ParityValues.Even:
					parity = "E";
					break;
				case ParityValues.Mark:
					parity = "M";
					break;
				case ParityValues.None:
					parity = "N";
					break;
				case ParityValues.Odd:
					parity = "O";
					break;
				case ParityValues.Space:
					parity = "S";
					break;
			}

			try
			{
				// Line settings and the OnComm handler are applied only when the object is created
				// here. Calls on an existing object skip this block.
				if(m_SerialPort == null)
				{
					// create our serial port object to use the desired port
					m_SerialPort = new SerialIO.SerialPort(m_CommPort,  (int)m_BaudRate, parity, m_DataBits, (int)m_StopBits);
					// turn off or on infrared support
					m_SerialPort.IREnable = m_IREnable;
                    // Set up the hooks
					m_SerialPort.OnComm += new EventHandler(m_SerialPort_OnComm);
					m_SerialPort.EnableOnComm = true;
					m_SerialPort.HardwareFlowcontrol = m_HWFlowControl;
					m_SerialPort.DTREnable = m_DTREnable;
					m_SerialPort.RTSEnable = m_RTSEnable;

					// enough space to read what we want and terminator if string
					if(m_ResponseLength + 4 > m_SerialPort.MaxInputLen)
						m_SerialPort.MaxInputLen = m_ResponseLength + 4;
				}

				// default open is false (so don't mess with it)
				if(!m_SerialPort.PortOpen)
					m_SerialPort.PortOpen = true;
       
				if(m_SerialPort.PortOpen)
				{
					// for all cases wait for somet to come en
					if(m_ReadTimeOut > 0) // this needs to be closed on a timeout so if no response
					{ 
						// A timeout of zero or less leaves the timer off, so the listener waits
						// for data with no TimeOut.
						m_readTimer.Interval = m_ReadTimeOut;
						m_readTimer.Enabled = true;
					}
				}
				else
				// if something got hosed up 
					throw new Exception("Port could not be opened.");
   
			}
			catch(Exception e)
			{
				// close port and have it reopened when we are called next time...
				if(m_SerialPort != null && m_SerialPort.PortOpen)
				{
					// The port object stays assigned, so the next Operate reopens the same object.
					// Status is set before ErrorEvent fires, so handlers can read the message.
					m_Received = "";
					m_SerialPort.PortOpen = false;
				}
				// report our error
				m_status = e.Message;
				ReportError();
			}
		}

		// timeout for our response
		public event System.EventHandler TimeOut;
		/// <summary>
		/// ReadPort stops the timer when a reply completes; should a tick still come after that,
		/// the flag suppresses TimeOut. The partial input and its count are cleared.
		/// </summary>
		protected void OnTimeOut(object sender, EventArgs e)
		{
			m_readTimer.Enabled = false;
			
			if (!m_bDoneReading && TimeOut != null)
			{
				TimeOut(this, new EventArgs());
			}
			m_bDoneReading = true;
			m_Received = "";
			m_AmountRead = 0;

			if (m_CloseOnRead && m_SerialPort != null  && m_SerialPort.PortOpen)
			{
				m_SerialPort.PortOpen = false;
			}
		}
		
		// data ready event
		public event System.EventHandler DataReady; 
		protected void GenerateDataEvents()
		{
			// With a CRLF terminator, a reply made only of CR LF counts 2, drops to 0 and raises
			// no DataReady.
			if(m_status == "No Errors" && m_AmountRead > 0 && DataReady != null)
			{
				DataReady(this, new EventArgs());
			}
		}

		// generic error event
		public event System.EventHandler ErrorEvent; 
		protected void ReportError()
		{
			if (ErrorEvent != null)
			{
				ErrorEvent(this, new EventArgs());
			}
		}

		// helper function
		private void m_SerialPort_OnComm(object sender, EventArgs e)
		{
			ReadPort();
		}

		// port read helper
		private void ReadPort()
		{
			// Each event judges the reply anew, so a flag left by an earlier reply or time-out
			// does not complete this one.
			m_bDoneReading = false;
			// Get how big the input is: length mode leaves all of it in the port until the reply
			// is whole, while a terminator takes it at each event
			if(m_TerminatorType == TerminatorTypeValues.None)
				m_AmountRead = m_SerialPort.InBufferCount;
			else
				m_AmountRead += m_SerialPort.InBufferCount;

			byte[] readbytes = null;
			ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
			
			// check if we are already done...
			if(m_ResponseLength == 0 && m_TerminatorType == TerminatorTypeValues.None) 
				return;

			// if there is simply an expected length
			if(m_TerminatorType == TerminatorTypeValues.None)
			{
				// Length mode leaves the input in the port until it holds ResponseLength bytes,
				// then reads it in one call. With ResponseLength 5, 3 bytes and then 2 more
				// complete the reply.
				if(m_AmountRead >= m_ResponseLength)
				{
					m_bDoneReading = true;

					// get the input array of bytes
					readbytes = m_SerialPort.InputArray();
					// Each byte gives one character of m_Received, so an empty text means that these
					// bytes start the reply.
					m_ReceivedBytes = m_Received.Length == 0 ? readbytes
						: m_ReceivedBytes.Concat(readbytes).ToArray();

					// get a string if they want one
					m_Received += ascii.GetString(readbytes, 0, readbytes.Length);
				}
			}
			else // then terminator
			{
				// get the input array of bytes
				readbytes = m_SerialPort.InputArray();
				// An event whose bytes an earlier one already took finds none.
				if(readbytes == null)
					return;
				m_ReceivedBytes = m_Received.Length == 0 ? readbytes
					: m_ReceivedBytes.Concat(readbytes).ToArray();

				// get a string if they want one
				m_Received += ascii.GetString(readbytes, 0, readbytes.Length);

				// This is always true here. CRLF needs the accumulated text to end with CR LF.
				// Each single-character terminator completes the reply once that character appears
				// anywhere in the text.
				if(m_TerminatorType != TerminatorTypeValues.None)
				{
					if(m_TerminatorType == TerminatorTypeValues.CRLF)
					{
						if(m_Received.EndsWith(CRLF))
						{
							// Removing the terminator from the count reports payload bytes only:
							// OK followed by CR LF counts 4 and becomes 2.
							m_AmountRead -= 2;
							m_bDoneReading = true;
						}
					}
					else if(m_TerminatorType == TerminatorTypeValues.LF)
					{
						if(m_Received.LastIndexOf('\n') >= 0)
						{
							m_AmountRead -= 1;
							m_bDoneReading = true;
						}
					}
					else if(m_TerminatorType == TerminatorTypeValues.NULL)
					{
						if(m_Received.LastIndexOf('\0') >= 0)
						{
							m_AmountRead -= 1;
							m_bDoneReading = true;
						}
					}
					else if(m_TerminatorType == TerminatorTypeValues.FormFeed)
					{
						if(m_Received.LastIndexOf('\f') >= 0)
						{
							m_AmountRead -= 1;
							m_bDoneReading = true;
						}
					}
					else if(m_TerminatorType == TerminatorTypeValues.CR)
					{
						if(m_Received.LastIndexOf('\r') >= 0)
						{
							m_AmountRead -= 1;
							m_bDoneReading = true;
						}
					}
				}
			}

			// are we done?
			// Look for terminating sequence or amount read
			if(m_bDoneReading)
			{
				m_readTimer.Enabled = false;
				// set the bytes
				if(m_ResponseFormat == ResponseFormatValues.String)
				{
					Response = m_Received;
					m_Received = "";
				}
				else
				{
					Response = m_ReceivedBytes;
					m_Received = "";
				}

				// tell them we are done
				GenerateDataEvents();
				// The count is cleared only after DataReady, so handlers still see it.
				m_AmountRead = 0;

				if (m_CloseOnRead && m_SerialPort != null  && m_SerialPort.PortOpen)
				{
					m_Received = "";
					m_SerialPort.PortOpen = false;
				}
			}
		}

		/// <summary>
		/// Performs the same shutdown as Close, then releases the timer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// not much to do here
			if(m_SerialPort != null && m_SerialPort.PortOpen)
			{
				m_Received = "";
				m_SerialPort.PortOpen = false;
				m_SerialPort = null;
			}
			if(disposing)
				m_readTimer.Dispose();
			base.Dispose(disposing);
		}
      
		~SerialIn()
		{
			// close port and have it reopened when we are called next time...
			if(m_SerialPort != null  && m_SerialPort.PortOpen)
			{
				m_Received = "";
				m_SerialPort.PortOpen = false;
				m_SerialPort = null;
			}

		}
	}
}
