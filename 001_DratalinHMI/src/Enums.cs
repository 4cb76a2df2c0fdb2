/*
 * Declares the option sets shared by the display controls as plain enums with no behaviour of
 * their own. Thirteen give explicit integer values, so casting to or from a number keeps its
 * meaning if members are reordered; Alignment, DateLabelFormat, DisplayAlignment, Gradient,
 * LedPlacement, MeterFaceBorder and Shape take declaration order instead. Position starts at 1 and
 * Resolution at 3, so default(T) for either, which is 0, names no member. Direction is internal,
 * visible only inside this assembly. When no face image is set, AlarmedCircularScale.Draw draws a
 * two-pixel ellipse for MeterFaceBorder.Line and nothing for None.
 */
namespace Dratalin.HMI
{
	/// <summary>
	/// Alignment
	/// </summary>
	public enum Alignment
	{
		/// <summary>Left</summary>
		Left,
		/// <summary>Right</summary>
		Right,
		/// <summary>Top</summary>
		Top,
		/// <summary>Bottom</summary>
		Bottom,
		/// <summary>All</summary>
		All
	}

	/// <summary>
	/// AutoScale
	/// </summary>
	public enum AutoScale
	{
		/// <summary>Max</summary>
		Max = 0,
		/// <summary>Min</summary>
		Min = 1,
		/// <summary>Both</summary>
		Both = 2,
		/// <summary>None</summary>
		None = 3
	}

	/// <summary>
	/// AxisPlacement
	/// </summary>
	public enum AxisPlacement
	{
		/// <summary>Top</summary>
		Top = 0,
		/// <summary>Bottom</summary>
		Bottom = 1,
		/// <summary>Right</summary>
		Right = 2,
		/// <summary>Left</summary>
		Left = 3
	}

	/// <summary>
	/// ButtonStyle
	/// </summary>
	public enum ButtonStyle
	{
		/// <summary>Standard</summary>
		Standard = 0,
		/// <summary>Hover</summary>
		Hover = 1
	}

	/// <summary>
	/// ButtonType
	/// </summary>
	public enum ButtonType
	{
		/// <summary>Button</summary>
		Button = 0,
		/// <summary>ToggleButton</summary>
		ToggleButton = 1
	}

	/// <summary>
	/// CaptionPlacement
	/// </summary>
	public enum CaptionPlacement
	{
		/// <summary>Top</summary>
		Top = 0,
		/// <summary>Bottom</summary>
		Bottom = 1
	}

	/// <summary>
	/// DateLabelFormat to use
	/// </summary>
	public enum DateLabelFormat
	{
		/// <summary>23:38</summary>
		Time_HHMM,
		/// <summary>23:38:40</summary>
		Time_HHMMSS,
		/// <summary>02/23</summary>
		Date_mmdd
	}

	/// <summary>
	/// Direction
	/// </summary>
	internal enum Direction
	{
		/// <summary>CounterClockWise</summary>
		CounterClockWise = 0,
		/// <summary>ClockWise</summary>
		ClockWise = 1,
		/// <summary>Up</summary>
		Up = 2,
		/// <summary>Down</summary>
		Down = 3
	}

	/// <summary>
	/// DisplayAlignment
	/// </summary>
	public enum DisplayAlignment
	{
		/// <summary>TopLeft</summary>
		TopLeft,
		/// <summary>TopCenter</summary>
		TopCenter,
		/// <summary>TopRight</summary>
		TopRight,
		/// <summary>MiddleLeft</summary>
		MiddleLeft,
		/// <summary>MiddleCenter</summary>
		MiddleCenter,
		/// <summary>MiddleRight</summary>
		MiddleRight,
		/// <summary>BottomLeft</summary>
		BottomLeft,
		/// <summary>BottomCenter</summary>
		BottomCenter,
		/// <summary>BottomRight</summary>
		BottomRight
	}

	/// <summary>
	/// Members take declaration order, so None is 0 and a Gradient field left unassigned means
	/// None. Inserting a member before Vertical would renumber every member after it, including any
	/// value already held as a number.
	/// </summary>
	public enum Gradient
	{
		/// <summary>None</summary>
		None,
		/// <summary>Horizontal</summary>
		Horizontal,
		/// <summary>Vertical</summary>
		Vertical
	}

	/// <summary>
	/// LabelFormat
	/// </summary>
	public enum LabelFormat
	{
		/// <summary>Default</summary>
		Default = 0,
		/// <summary>Custom</summary>
		Custom = 1
	}

	/// <summary>
	/// LedPlacement
	/// </summary>
	public enum LedPlacement
	{
		/// <summary>Right</summary>
		Right,
		/// <summary>Left</summary>
		Left
	}

	/// <summary>
	/// MeterFaceBorder
	/// </summary>
	public enum MeterFaceBorder
	{
		/// <summary>None</summary>
		None,
		/// <summary>Line</summary>
		Line
	}

	/// <summary>
	/// Continuous or Discrete
	/// </summary>
	public enum Movement
	{
		/// <summary>Continuous</summary>
		Continuous = 0,
		/// <summary>Discrete</summary>
		Discrete = 1
	}


	/// <summary>
	/// MwBorderStyle
	/// </summary>
	public enum MwBorderStyle
	{
		/// <summary>None</summary>
		None = 0,
		/// <summary>FixedSingle</summary>
		FixedSingle = 1,
		/// <summary>Fixed3D</summary>
		Fixed3D = 2,
		/// <summary>Underline</summary>
		Underline = 3
	}

	/// <summary>
	/// Scale orientations
	/// </summary>
	public enum Orientation
	{
		/// <summary>Horizontal</summary>
		Horizontal = 0,
		/// <summary>Vertical</summary>
		Vertical = 1
	}

	/// <summary>
	/// PointerStyle
	/// </summary>
	public enum PointerStyle
	{
		/// <summary>DualArrow</summary>
		DualArrow = 0,
		/// <summary>Arrow</summary>
		Arrow = 1,
		/// <summary>Line</summary>
		Line = 2
	}

	/// <summary>
	/// Position
	/// </summary>
	public enum Position
	{
		/// <summary>30</summary>
		OneOClock = 1,
		/// <summary>60</summary>
		OneThirty = 2,
		/// <summary>90</summary>
		TwoOClock = 3,
		/// <summary>120</summary>
		TwoThirty = 4,
		/// <summary>150</summary>
		ThreeOClock = 5,
		/// <summary>180</summary>
		ThreeThirty = 6,
		/// <summary>210</summary>
		FourOClock = 7,
		/// <summary>240</summary>
		FourThirty = 8,
		/// <summary>270</summary>
		FiveOClock = 9,
		/// <summary>300</summary>
		FiveThirty = 10,
		/// <summary>330</summary>
		SixOClock = 11,
		/// <summary>360</summary>
		SixThirty = 12,
		/// <summary>30</summary>
		SevenOClock = 13,
		/// <summary>60</summary>
		SevenThirty = 14,
		/// <summary>90</summary>
		EightOClock = 15,
		/// <summary>120</summary>
		EightThirty = 16,
		/// <summary>150</summary>
		NineOClock = 17,
		/// <summary>180</summary>
		NineThirty = 18,
		/// <summary>210</summary>
		TenOClock = 19,
		/// <summary>240</summary>
		TenThirty = 20,
		/// <summary>270</summary>
		ElevenOClock = 21,
		/// <summary>300</summary>
		ElevenThirty = 22,
		/// <summary>330</summary>
		TwelveOClock = 23,
		/// <summary>360</summary>
		TwelveThirty = 24
	}

	/// <summary>
	/// Resolution
	/// </summary>
	public enum Resolution
	{
		/// <summary>Resolution_2and1/2_digits displays: 0-99.9999</summary>
		TwoAndHalf = 3,
		/// <summary>Resolution_3and1/2_digits displays: 0-999.999</summary>
		ThreeAndHalf = 4,
		/// <summary>Resolution_4and1/2_digits displays: 0-9999.99</summary>
		FourAndHalf = 5,
		/// <summary>Resolution_5and1/2_digits displays: 0-99999.9</summary>
		FiveAndHalf = 6,
		/// <summary>Resolution_6and1/2_digits displays: 0-999999</summary>
		SixAndHalf = 7,
		/// <summary>Resolution_7and1/2_digits displays: 0-9999999.99</summary>
		SevenAndHalf = 8
	}

	/// <summary>
	/// Circular is 0 and Rectangular 1 by declaration order, so default(Shape) is Circular.
	/// AlarmedCircularScale does not read this type; it draws its face with FillEllipse and
	/// DrawEllipse regardless.
	/// </summary>
	public enum Shape
	{
		/// <summary>Circular</summary>
		Circular,
		/// <summary>Rectangular</summary>
		Rectangular
	}
}
