/*
 * Option values for the serial components. RunBlock casts BaudValues and StopBitsValues to int for
 * the port constructor and maps ParityValues to a letter, so the numbers below are exactly what
 * the port receives.
 */
using System;

namespace Dratalin
{
	// Enumerations.cs - the details of the enumerations for the serial classes
	public enum BaudValues
	{
		Baud1200     = 1200,
		Baud2400     = 2400,
		Baud4800     = 4800,
		Baud9600     = 9600,
		Baud19200    = 19200,
		Baud38400    = 38400,
		Baud57600    = 57600,
		Baud115200   = 115200,
		Baud128000   = 128000,
		Baud256000   = 256000,
	}

	public enum ParityValues
	{
		None,
		Odd,
		Even,
		Mark,
		Space,
	}

	public enum ResponseFormatValues
	{
		String,
		ByteArray,
	}

	public enum StopBitsValues
	{
		One           = 1,
		OneAndAHalf   = 2,
		Two           = 4,
	}

	public enum TerminatorTypeValues
	{
		None,
		CR,
		LF,
		CRLF,
		NULL,
		FormFeed,
	}
}
