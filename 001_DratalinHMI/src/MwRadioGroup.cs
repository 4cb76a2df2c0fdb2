/*
 * A bordered panel that shows the entries of Items as a grid of MwRadioButton children and tracks
 * one selected index. Any change to Items disposes and rebuilds every child button, each tagged
 * with its item index. Checking a button stores its index, unchecks the others and raises
 * SelectedIndexChanged. OnResize lays the existing buttons out again with the same column and row
 * arithmetic. Painting goes through a PaintBuffer bitmap that each resize discards so the next
 * paint recreates it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dratalin.DllMisc;

namespace Dratalin.HMI
{
	/// <summary>
	/// This control is a group of radio buttons.
	/// </summary>
	public class MwRadioGroup : System.Windows.Forms.Panel
	{
		public event System.EventHandler SelectedIndexChanged;

		protected Color 	 m_BorderColor                          = Color.Black;
		protected Color      m_BorderShadowColor                    = Color.LightGray;
		protected short      m_BorderSize                           = 2;

		protected MwListItemCollection m_Items                      = new MwListItemCollection();
		protected int m_NumberOfColumns                             = 1;
		/// <summary>
		/// -1 means no selection, so a rebuild then checks no button.
		/// </summary>
		protected int m_SelectedIndex                               = -1;
		protected System.Drawing.Font m_Font                        = new Font( "Microsoft Sans Serif",8.25f, FontStyle.Regular );

		protected bool m_focused							 = false;

		protected System.Drawing.Image m_CheckedImage;
		protected System.Drawing.Image m_UncheckedImage;
		protected System.Drawing.Rectangle m_DrawingRectangle;

		/// <summary>
		/// Set by the first paint, after forcing 130x50, or by any resize to a size other than
		/// 200x200; once set, that default size is never applied again.
		/// </summary>
		protected bool m_sizeInit                                   = false;

		internal PaintBuffer	m_paintBuffer                       = null;
		/// <summary>
		/// Kept across paints; OnResize disposes it and sets it to null so the next OnPaint obtains
		/// one at the new client size.
		/// </summary>
		protected Bitmap		m_bitmap                            = null;
		protected IntPtr            m_hPen                              = IntPtr.Zero;
		protected IntPtr            m_hOldPen                           = IntPtr.Zero;
		protected IntPtr            m_hDC                               = IntPtr.Zero;
		protected IntPtr            m_hWnd                              = IntPtr.Zero;

		public MwRadioGroup()
		{
			this.m_Items.CollectionChanged += new System.EventHandler( this.m_Items_CollectionChanged );
			Message.Show();
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( m_bitmap != null ) m_bitmap.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Draw fills the whole client area into the buffer, so the default background erase is
		/// skipped.
		/// </summary>
		protected override void OnPaintBackground( PaintEventArgs e )
		{
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			if ( !m_sizeInit )
			{
				this.Size = new Size( 130, 50 );
				m_sizeInit = true;
			}

			Rectangle rc = this.ClientRectangle;

			if ( m_paintBuffer == null ) 
			{
				m_paintBuffer = new PaintBuffer( e, this.ClientRectangle );
				m_bitmap = m_paintBuffer.Bitmap;
			}
			
			// After a resize the bitmap is null, so Init with the Graphics makes a new one;
			// otherwise the existing bitmap is reused.
			if ( m_bitmap == null )
			{
				m_paintBuffer.Init( e.Graphics, this.ClientRectangle );
				m_bitmap = m_paintBuffer.Bitmap;
			}
			else
			{
				m_paintBuffer.Init( e, this.ClientRectangle, m_bitmap );
			}

			Graphics g = m_paintBuffer.Graphics;

			try
			{
				// Errors in Draw are swallowed so the buffer is still flushed.
				Draw( g, rc );
			}
			catch{}
			
			m_paintBuffer.Flush( false );

			base.OnPaint( e );
		}

		/// <summary>
		/// Paints the back colour, then shadow-colour strips on the top and left edges and
		/// border-colour strips on the bottom and right edges, each m_BorderSize wide. For 130x50
		/// with size 2: top 130x2, left 2x50, bottom at y 48, and right at x 128 from y 2 with
		/// height 48. It then invalidates the child buttons so they repaint over it.
		/// </summary>
		protected void Draw( Graphics g, System.Drawing.Rectangle rc )
		{
			Rectangle rect = new Rectangle(rc.X, rc.Y, rc.Width, rc.Height);
			SolidBrush brush = null;

			try
			{
				brush = new SolidBrush(this.BackColor);
				g.FillRectangle(brush, this.ClientRectangle);

				// Each brush is disposed before the variable is reassigned; the finally block
				// disposes the last one.
				brush.Dispose();
				brush  = new SolidBrush(m_BorderShadowColor);
				g.FillRectangle(brush, rect.Left, rect.Top, rect.Width, m_BorderSize);
				g.FillRectangle(brush, rect.Left, rect.Top, m_BorderSize, rect.Height);

				brush.Dispose();
				brush = new SolidBrush(m_BorderColor);
				g.FillRectangle(brush, rect.Left, rect.Bottom - m_BorderSize, rect.Width, m_BorderSize);
				g.FillRectangle(brush,	rect.Right - m_BorderSize, rect.Top + m_BorderSize, m_BorderSize, rect.Height - m_BorderSize);

				foreach ( Control c in this.Controls )
				{
					c.Invalidate();
				}
			}
			catch {}
			finally
			{
				if ( brush != null ) brush.Dispose();
			}
		}

		private void m_Items_CollectionChanged(object sender, System.EventArgs e)
		{
			// Client area moved in by the border size and shrunk by 2*border+2; for 130x50 with
			// border 2 this gives origin (2,2) and size 124x44.
			this.m_DrawingRectangle     = new Rectangle( this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ClientRectangle.Height );
			this.m_DrawingRectangle.Offset( this.m_BorderSize, this.m_BorderSize );
			this.m_DrawingRectangle.Height -= 2 * this.m_BorderSize + 2;
			this.m_DrawingRectangle.Width  -= 2 * this.m_BorderSize + 2;

			// Every item change rebuilds all buttons from scratch; the old ones are disposed, and the
			// button at the selected index is checked again.
			for ( int i = this.Controls.Count - 1;i >= 0;i-- )
			{
				if ( this.Controls[i] is MwRadioButton ) this.Controls[i].Dispose();
			}
			// Clear also removes any non-button children, which the loop above did not dispose.
			this.Controls.Clear();

			int numberOfItems = this.Items.Count;
			if ( numberOfItems > 0 )
			{
				// NumberOfColumns must be non-zero here, since it divides. Example: 5 items, 2
				// columns, 124x44 gives width 62, rows ceil(2.5)=3 and height 14. Item 3 lands in
				// column 1, row 1, at (66,18) with size 60x10.
				int width		 = this.m_DrawingRectangle.Width / m_NumberOfColumns;
				int numberOfRows = (int)System.Math.Ceiling( (double)numberOfItems / (double)m_NumberOfColumns );
				int height	     = this.m_DrawingRectangle.Height / numberOfRows;

				int currentColumn = 0;
				int currentRow    = 0;

				for ( int i = 0;i < this.Items.Count;i++ )
				{
                    MwRadioButton item          = new MwRadioButton();
                    item.BackColor              = this.BackColor;
                    item.ForeColor              = this.ForeColor;
					item.Font                   = m_Font;
					item.CheckedImage           = m_CheckedImage;
					item.UncheckedImage         = m_UncheckedImage;
					item.Text                   = this.Items[i].ToString();
					item.Size                   = new Size( width-2,  height-4 );
					item.Location               = new Point( this.m_DrawingRectangle.X + currentColumn * width + 2,	m_DrawingRectangle.Y + currentRow    * height + 2 );
					// The Tag is the item index; selection, SelectButton and arrow-key navigation
					// all read it back.
					item.Tag                    = i;
					// The handlers are attached after this, so the initial check raises no
					// SelectedIndexChanged.
					item.Checked                = ( i == this.m_SelectedIndex );
					item.CheckedChanged         += new System.EventHandler( this.radio_CheckedChanged );
					item.KeyPress               += new System.Windows.Forms.KeyPressEventHandler( this.radio_KeyPress );
					item.KeyDown                += new System.Windows.Forms.KeyEventHandler( this.radio_KeyDown );
					this.Controls.Add( item );

					currentColumn++;
					if ( currentColumn >= m_NumberOfColumns ) 
					{
						currentColumn = 0;
						currentRow++;
					}
				}
			}
		}

		/// <summary>
		/// Unchecking is ignored. Setting r.Checked=false below re-enters this handler, but with
		/// Checked false it does nothing. The event fires with null arguments once the others are
		/// cleared.
		/// </summary>
		private void radio_CheckedChanged(object sender, System.EventArgs e)
		{
            MwRadioButton radio = (MwRadioButton)sender;
			if ( radio.Checked ) 
			{
				this.m_SelectedIndex = (int)radio.Tag;

				//deselect the others
				for ( int i=0;i<this.Controls.Count;i++ )
				{
					if ( this.Controls[i] is MwRadioButton )
					{
                        MwRadioButton r = (MwRadioButton)this.Controls[i];
						if ( (int)r.Tag != this.m_SelectedIndex ) 
						{
							r.Checked = false;
						}
					}
				}
				if ( this.SelectedIndexChanged != null ) 
				{
					this.SelectedIndexChanged( this, null );
				}
			}
		}

		protected override void OnEnabledChanged( EventArgs e )
		{
			base.OnEnabledChanged (e);
		}

		/// <summary>
		/// Calls this class's Focus, which passes focus on to the first button.
		/// </summary>
		protected override void OnGotFocus( EventArgs e )
		{
			base.OnGotFocus (e);
			Focus();
		}
		
		protected override void OnResize( EventArgs e )
		{
			// Any size but 200x200 marks the size as set, so the first paint keeps it instead of
			// forcing 130x50.
			if ( this.Height != 200 || this.Width != 200 ) this.m_sizeInit = true;
			if ( this.m_bitmap != null ) this.m_bitmap.Dispose();
			this.m_bitmap = null;

			base.OnResize (e);

			this.m_DrawingRectangle     = new Rectangle( this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ClientRectangle.Height );
			this.m_DrawingRectangle.Offset( this.m_BorderSize, this.m_BorderSize );
			this.m_DrawingRectangle.Height -= 2 * this.m_BorderSize + 2;
			this.m_DrawingRectangle.Width  -= 2 * this.m_BorderSize + 2;

			int numberOfItems = this.Items.Count;
			if ( numberOfItems > 0 )
			{
				int width		 = this.m_DrawingRectangle.Width  / m_NumberOfColumns;
				int numberOfRows = (int)System.Math.Ceiling( (double)numberOfItems / (double)m_NumberOfColumns );
				int height	     = this.m_DrawingRectangle.Height / numberOfRows;

				int currentColumn = 0;
				int currentRow    = 0;

				// Only repositions buttons already present, using their order in Controls; none
				// are created here.
				for ( int i = 0;i < this.Controls.Count;i++ )
				{
					if ( this.Controls[i] is MwRadioButton )
					{
                        MwRadioButton item          = (MwRadioButton)this.Controls[i];
						item.Size                   = new System.Drawing.Size( width-2,  height-4 );
						item.Location               = new System.Drawing.Point( m_DrawingRectangle.X + currentColumn * width + 2, m_DrawingRectangle.Y + currentRow    * height + 2 );

						currentColumn++;
						if ( currentColumn >= m_NumberOfColumns ) 
						{
							currentColumn = 0;
							currentRow++;
						}
					}
				}
			}
		}

		protected override void OnKeyPress( KeyPressEventArgs e )
		{
			base.OnKeyPress (e);
		}

		/// <summary>
		/// Space or Enter on a button is passed to the group's own OnKeyPress as the tab character
		/// (char)9, so the group's KeyPress subscribers see it.
		/// </summary>
		private void radio_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if ( e.KeyChar == ' ' || e.KeyChar == '\r' )
			{
				OnKeyPress( new KeyPressEventArgs( (char)9 ) );
			}
		}

		/// <summary>
		/// The Tag index is used as a position in Controls. This matches because the rebuild adds
		/// the buttons in item order to an emptied collection. Moving past the last or before the
		/// first button does nothing.
		/// </summary>
		private void radio_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ( e.KeyCode == Keys.Down || e.KeyCode == Keys.Right )
			{
				if ( sender is MwRadioButton )
				{
					int index = (int)((MwRadioButton)sender).Tag;
					if ( index < this.Controls.Count - 1 ) this.Controls[index+1].Focus();
				}
			}

			if ( e.KeyCode == Keys.Up || e.KeyCode == Keys.Left )
			{
				if ( sender is MwRadioButton )
				{
					int index = (int)((MwRadioButton)sender).Tag;
					if ( index > 0 ) this.Controls[index-1].Focus();
				}
			}
		}

		public override System.Drawing.Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				// Applied to the existing children; a rebuild also copies the current BackColor.
				base.BackColor = value;
				foreach ( Control c in this.Controls )
				{
					c.BackColor = value;
				}
			}
		}

		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
				foreach ( Control c in this.Controls )
				{
					c.ForeColor = value;
				}
			}
		}

		public MwListItemCollection Items
		{
			get
			{
				return this.m_Items;
			}
		}

		public int NumberOfColumns
		{
			get
			{
				return this.m_NumberOfColumns;
			}
			set
			{
				// Only repaints: buttons take the new column count at the next Items change or
				// resize.
				this.m_NumberOfColumns = value;
				this.Refresh();
			}
		}

		public int SelectedIndex
		{
			get
			{
				return this.m_SelectedIndex;
			}
			set
			{
				this.m_SelectedIndex = value;
				// SelectButton checks the matching button, and its CheckedChanged unchecks the
				// rest and raises the event. If no button has this Tag (for example -1), only the
				// stored index changes and any checked button stays checked.
				this.SelectButton( this.m_SelectedIndex );
			}
		}

		public System.Drawing.Image CheckedImage
		{
			get
			{
				return m_CheckedImage;
			}
			set
			{
				// Pushed to the current buttons and stored for buttons made by later rebuilds.
				m_CheckedImage = value;
				foreach ( Control c in this.Controls )
				{
                    if ( c is MwRadioButton ) ((MwRadioButton)c).CheckedImage = value;
				}
			}
		}

		public System.Drawing.Image UncheckedImage
		{
			get
			{
				return m_UncheckedImage;
			}
			set
			{
				m_UncheckedImage = value;
				foreach ( Control c in this.Controls )
				{
					if ( c is MwRadioButton ) ((MwRadioButton)c).UncheckedImage = value;
				}
			}
		}

		public Color BorderColor
		{
			get
			{
				return this.m_BorderColor;
			}
			set
			{
				this.m_BorderColor = value;
				this.Refresh();
			}
		}

		public Color BorderShadowColor
		{
			get
			{
				return this.m_BorderShadowColor;
			}
			set
			{
				this.m_BorderShadowColor = value;
				this.Refresh();
			}
		}

		public short BorderSize
		{
			get
			{
				return this.m_BorderSize;
			}
			set
			{
				// Drawing uses the new size at once, but the drawing rectangle and button
				// positions are recomputed only at the next Items change or resize.
				this.m_BorderSize = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Declared without override, so it hides Control.Font; code holding this as a Control
		/// reads the base font instead.
		/// </summary>
		public System.Drawing.Font Font
		{
			get
			{
				return m_Font;
			}
			set
			{
				m_Font = value;
				foreach ( Control c in this.Controls )
				{
					if ( c is MwRadioButton ) ((MwRadioButton)c).Font = value;
				}
				this.Refresh();
			}
		}

		public bool Focused
		{
			get
			{
				// True when any child has focus, not the panel itself.
				foreach ( Control c in this.Controls )
				{
					if ( c.Focused ) return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Hides Control.Focus; does nothing when disabled or when there are no children.
		/// </summary>
		public void Focus()
		{
			if ( !Enabled ) return;
			if ( this.Controls.Count > 0 ) this.Controls[0].Focus();
		}

		/// <summary>
		/// Only checks; the other buttons are unchecked by radio_CheckedChanged.
		/// </summary>
		protected void SelectButton( int index )
		{
			for ( int i=0;i<this.Controls.Count;i++ )
			{
				if ( this.Controls[i] is MwRadioButton )
				{
                    MwRadioButton  r = (MwRadioButton)this.Controls[i];
					if ( (int)r.Tag == index )
					{
						r.Checked = true;
					}
				}
			}
		}
	}
}
