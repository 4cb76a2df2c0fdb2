/*
 * Writes a string or a byte array to a serial or infrared port and can wait for a reply. Operate
 * calls RunBlock, which creates the SerialIO port from the current settings on first use, opens it
 * and writes the output. For string output it appends the chosen terminator. It then either arms a
 * one-shot timer for the reply or, if no reply is expected, may close the port. When a reply is
 * expected, OnComm drives ReadPort, which accumulates input until the length or terminator is
 * seen, stores it in Response and raises DataReady. OnTimeOut raises TimeOut if nothing completed
 * first. TerminatorType governs both the appended terminator and reply detection.
 */
using System;
using System.Linq;
using System.Text;

namespace Dratalin 
{
	public class SerialOut:System.ComponentModel.Component
	{
		// private member variables
		private SerialIO.SerialPort m_SerialPort = null;
		/// <summary>
		/// GenerateDataEvents compares Status against this exact text, so any error message blocks
		/// DataReady until the next Operate resets it.
		/// </summary>
		private string m_status = "No Errors";

		private short m_CommPort = 1;
		private string m_OutputStr = "";
		/// <summary>
		/// The last non-null assignment wins: OutputString selects string mode and OutputBytes
		/// selects byte mode. Assigning null to either leaves the mode unchanged.
		/// </summary>
		private bool m_bUseString = true;
		private string m_InputStr = "";
		private TerminatorTypeValues m_TerminatorType = TerminatorTypeValues.None;
		private byte[] m_OutputBytes = null;
		private BaudValues m_BaudRate = BaudValues.Baud9600;
		/// <summary>
		/// With no reply expected, the port closes right after the write. Otherwise it closes after
		/// the reply completes or the timer fires.
		/// </summary>
		private bool m_CloseAfterWrite = false;
		private bool m_HWFlowControl = false;
		private byte m_DataBits = 8;
		private ParityValues m_Parity = ParityValues.None;
		private StopBitsValues m_StopBits = StopBitsValues.One;
		private int m_AmountRead = 0;
		private ResponseFormatValues m_ResponseFormat = ResponseFormatValues.String;
		/// <summary>
		/// Read when the port object is created, where it enables OnComm and sizes the input
		/// buffer, and again when the port is reopened, where it enables OnComm. Every write also
		/// checks it to choose between waiting and closing.
		/// </summary>
		private bool m_ResponseExpected = false;
		/// <summary>
		/// Stored as short, so 40000 set through ReadTimeOut wraps to -25536 and no timer is armed.
		/// </summary>
		private short m_ReadTimeOut = 250;  // timeout in ms
		/// <summary>
		/// Counts only when TerminatorType is None. Zero in that mode makes ReadPort ignore
		/// replies.
		/// </summary>
		private int m_ResponseLength = 1;
		private byte[] m_ByteArray = null;

		/// <summary>
		/// A one-shot UI-thread timer: OnTimeOut disables it on the first tick.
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
		public SerialOut()
		{
			m_readTimer = new System.Windows.Forms.Timer();
			m_readTimer.Enabled = false;
			m_readTimer.Tick += new EventHandler(OnTimeOut);
			// The message box is modal, so construction waits until the user closes it.
			System.Windows.Forms.MessageBox.Show("Thank you for trying Dratalin Software, LLC Communication controls");
		}

		// set/get properties
		public int CommPort
		{ 
			// The short cast wraps values outside the 16-bit range.
			set {m_CommPort = (short) value;}
			get {return(m_CommPort);}
		}

		public int AmountRead
		{
			set {m_AmountRead = value;}
			get {return(m_AmountRead);}
		}

		public bool CloseAfterWrite
		{ 
			set {m_CloseAfterWrite = value;  } 
			get {return(m_CloseAfterWrite);}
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
		
		public string OutputString
		{
			set 
			{ 
				m_OutputStr = value;
				if(m_OutputStr != null)
				{
					m_bUseString = true;
				}
			} 
			get {return(m_OutputStr);}
		}

		public byte[] OutputBytes
		{
			set 
			{ 
				m_OutputBytes = value;
				if(m_OutputBytes != null)
				{
					m_bUseString = false;
				}
			} 
			get {return(m_OutputBytes);}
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
		/// Null is ignored. In ByteArray format a non-byte[] value throws on the cast. The getter
		/// returns whichever field matches the current format.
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

		public bool ResponseExpected
		{
			set {m_ResponseExpected = value;}
			get {return(m_ResponseExpected);}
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
			m_status = "No Errors";
			m_bDoneReading = false;
			// Each write starts a new reply: the status, the completion flag and the byte count
			// are reset first, and the timer of an earlier write is stopped so that it starts
			// again below.
			m_AmountRead = 0;
			m_readTimer.Enabled = false;
    
			// initialize a serial port if this is the first time thru
		
			// convert our encapsulated parity parameter to the SerialPort object
			string parity = "N";
			// Converts the enum to the parity letter the port constructor expects. Unmatched
			// values stay N.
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
				if(m_SerialPort == null)
				{
					// create our serial port object to use the desired port
					m_SerialPort = new SerialIO.SerialPort(m_CommPort,  (int)m_BaudRate, parity, m_DataBits, (int)m_StopBits);
					// turn off or on infrared support
					m_SerialPort.IREnable = m_IREnable;
					// we have to consider the TX cycle
					m_SerialPort.OnComm += new EventHandler(m_SerialPort_OnComm);
					// With no reply expected, OnComm stays off, so incoming data never reaches
					// ReadPort on this object.
					m_SerialPort.EnableOnComm = m_ResponseExpected;
					m_SerialPort.HardwareFlowcontrol = m_HWFlowControl;
					m_SerialPort.DTREnable = m_DTREnable;
					m_SerialPort.RTSEnable = m_RTSEnable;
					
					// enough space to read what we want and terminator if string
					if(m_ResponseExpected && m_ResponseLength + 4 > m_SerialPort.MaxInputLen)
						m_SerialPort.MaxInputLen = m_ResponseLength + 4;
				}

				// default open is false (so don't mess with it)
				if(!m_SerialPort.PortOpen)
				{
					// OnTimeOut turns OnComm off when it closes the port.
					m_SerialPort.EnableOnComm = m_ResponseExpected;
					m_SerialPort.PortOpen = true;
				}
       
				if(m_SerialPort.PortOpen)
				{
					// send our info using the right mode
					if(!m_bUseString)
						m_SerialPort.Output(m_OutputBytes);
					else
					{
						// A copy is used so OutputString keeps its value without the terminator.
						// AT with CRLF goes out as AT followed by CR and LF. None adds nothing,
						// and byte output is never changed.
						string toSend = m_OutputStr;

						switch(m_TerminatorType)
						{
							case TerminatorTypeValues.CR:
								toSend = toSend + '\r';
								break;
							case TerminatorTypeValues.LF:
								toSend = toSend + '\n';
								break;
							case TerminatorTypeValues.CRLF:
								toSend = toSend + '\r';
								toSend = toSend + '\n';
								break;
							case TerminatorTypeValues.NULL:
								toSend = toSend + '\0';
								break;
							case TerminatorTypeValues.FormFeed:
								toSend = toSend + '\f';
								break;
						}

						m_SerialPort.Output(toSend);
					}
     
					// if they want a response...
					// for all cases wait for somet to come en
					if(m_ResponseExpected)
					{
						// A timeout of zero or less keeps the port open waiting for the reply with
						// no TimeOut.
						if(m_ReadTimeOut > 0) // this needs to be closed on a timeout so if no response
						{ 
							m_readTimer.Interval = m_ReadTimeOut;
							m_readTimer.Enabled = true;
						}
					}
					else
					{
						// they dont want a response so we should write and close
						if(m_CloseAfterWrite)
							m_SerialPort.PortOpen = false;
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
					m_Received = "";
					m_SerialPort.PortOpen = false;
				}
				// Nulling the port here, unlike Close on a closed port, forces the next Operate to
				// rebuild it with the current settings.
				m_SerialPort = null;
				// report our error
				m_status = e.Message;
				ReportError();
			}
		}

		// timeout for our response
		public event System.EventHandler TimeOut;
		/// <summary>
		/// OnComm is turned off before closing, so late input cannot reach ReadPort; RunBlock turns
		/// it on again when it reopens the port. ReadPort stops the timer when a reply completes;
		/// should a tick still come after that, the flag suppresses TimeOut. The partial input and
		/// its count are cleared.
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

			if (m_CloseAfterWrite && m_SerialPort != null  && m_SerialPort.PortOpen)
			{
				m_SerialPort.EnableOnComm = false;
				m_SerialPort.PortOpen = false;
			}
		}
		
		// data ready event
		public event System.EventHandler DataReady; 
		protected void GenerateDataEvents()
		{
			// DataReady needs no error and a positive count. A reply made only of the CRLF
			// terminator counts 2, falls to 0 and raises nothing.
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

			ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
			byte[] readbytes = null;

			// check if we are already done...
			if(m_ResponseLength == 0 && m_TerminatorType == TerminatorTypeValues.None) 
				return;

			// if there is simply an expected length
			if(m_TerminatorType == TerminatorTypeValues.None)
			{
				// Length mode reads nothing until the port holds ResponseLength bytes, then takes
				// all the input at once. With ResponseLength 5, 3 bytes and then 2 more complete
				// the reply.
				if(m_AmountRead >= m_ResponseLength)
				{
					m_bDoneReading = true;
					readbytes = m_SerialPort.InputArray();
					// Each byte gives one character of m_Received, so an empty text means that
					// these bytes start the reply.
					m_ReceivedBytes = m_Received.Length == 0 ? readbytes
						: m_ReceivedBytes.Concat(readbytes).ToArray();
					m_Received += ascii.GetString(readbytes, 0, readbytes.Length);
				}
			}
			else // then terminator
			{
				readbytes = m_SerialPort.InputArray();
				// An event whose bytes an earlier one already took finds none.
				if(readbytes == null)
					return;
				m_ReceivedBytes = m_Received.Length == 0 ? readbytes
					: m_ReceivedBytes.Concat(readbytes).ToArray();
				// string version
				m_Received += ascii.GetString(readbytes, 0, readbytes.Length);

				// This is always true here. CRLF must end the accumulated text. Each
				// single-character terminator completes the reply once it appears anywhere in the
				// text.
				if(m_TerminatorType != TerminatorTypeValues.None)
				{
					if(m_TerminatorType == TerminatorTypeValues.CRLF)
					{
						if(m_Received.EndsWith(CRLF))
						{
							// The count then excludes the terminator: OK plus CR LF counts 4 and
							// reports 2.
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
					// In byte format Response receives all the bytes of the reply.
					Response = m_ReceivedBytes;
					m_Received = "";
				}

				// tell them we are done
				GenerateDataEvents();
				// Cleared after DataReady, so handlers still read AmountRead.
				m_AmountRead = 0;

				// A write-and-reply exchange ends here when CloseAfterWrite is set.
				if (m_CloseAfterWrite && m_SerialPort != null  && m_SerialPort.PortOpen)
				{
					m_Received = "";
					m_SerialPort.PortOpen = false;
				}
			}
		}

		/// <summary>
		/// Performs the same shutdown as Close: it clears the text, closes an open port and drops
		/// the object. It then releases the timer.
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
      
		~SerialOut()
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
