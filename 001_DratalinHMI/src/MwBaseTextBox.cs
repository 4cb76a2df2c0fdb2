/*
 * A TextBox whose ReadOnlyText mode swallows key events. In that mode OnKeyDown snapshots the text
 * and selection on every key. A Delete arms a restore that OnTextChanged applies from the
 * snapshot, and OnKeyUp disarms it.
 */
using System;
using System.Windows.Forms;

namespace Dratalin.HMI
{
	public class MwBaseTextBox : TextBox
	{
		protected bool m_ReadOnly;
		protected bool m_delete;
		protected int m_start;
		protected int m_length;
		protected string m_buffer = "";

		public MwBaseTextBox()
		{
		}

		public bool ReadOnlyText
		{
			get
			{
				return m_ReadOnly;
			}
			set
			{
				m_ReadOnly = value;
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			m_buffer = Text;
			m_start = SelectionStart;
			m_length = SelectionLength;
			// Only a Delete in read-only mode arms the restore, and the snapshot just taken is
			// what OnTextChanged puts back.
			if ( m_ReadOnly && e.KeyCode == Keys.Delete ) 
			{
				m_delete = true;
			}
			if ( m_ReadOnly ) e.Handled = true;
			base.OnKeyDown (e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// A Delete that changed nothing leaves the flag set; clearing it here keeps a later Text.
			m_delete = false;
			if ( m_ReadOnly ) e.Handled = true;
			base.OnKeyUp (e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if ( m_ReadOnly ) e.Handled = true;
			base.OnKeyPress (e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged (e);
			if ( m_delete ) 
			{
				Text = m_buffer;
				SelectionStart = m_start;
				SelectionLength = m_length;
				m_delete = false;
			}
		}
	}
}
