/*
 * Holds one data series for a chart: a buffer of double values with its color, visibility and
 * Y-axis index. The buffer is created only by the bufferSize constructor or by setting Size, so
 * the other two constructors leave Data null and Size reports 0 until it is set.
 */
using System.Drawing;

namespace Dratalin.HMI {
	///<summary>
	///<para>
	///Plot class</para>
	///</summary>
	public class Plot {

		#region Member Variables 

		private double[] m_data;
		private Color m_color;
		private int m_length;			// buffer length
		private int m_yIndex;
		private bool m_visible;

		#endregion

		#region Constructors

		public Plot() { 		// default
			m_length = 1000;
			m_color = Color.Red;
			m_visible = true;
		}

		/// <summary>Construct a plot with buffer size </summary>
		public Plot(int bufferSize) { 
			m_length = bufferSize;
			m_data = new double[m_length];
			m_color = Color.Red;
			m_visible = true;
		}

		public Plot(Color color, bool visible) {
			m_color = color;
			m_visible = visible;
		}

		#endregion

		#region Methods

		public override string ToString() {
			return string.Empty;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Reads and writes the buffer directly, so it fails on a null buffer or an index outside
		/// 0..Size-1.
		/// </summary>
		internal double this[int index] {
			get { return	m_data[index]; }
			set { m_data[index] = value; }
		}

		public double [] Data {
			get { return m_data; }
			set { m_data = value; }
		}

		public Color Color {
			get { return m_color; }
			set { m_color = value; }
		}

		public bool Visible {
			get { return m_visible; }
			set { m_visible = value; }
		}

		///<summary>Y axis index (0 or 1)</summary>
		public int YAxisIndex {
			get { return m_yIndex; }
			set { m_yIndex = value; }
		}

		///<summary>Plot data buffer max size</summary>
		public virtual int Size {
			// Size reports the current array length, not m_length; setting it swaps in a new
			// zero-filled array, dropping all earlier values.
			get { if (m_data != null) return m_data.Length; return 0; }
			set {
				m_data = new	double[value];
				}
			}

		#endregion

	}
}
