using System;
using Dratalin.DllMisc;

namespace Dratalin.HMI
{
	/// <summary>
	/// The buttons of a Keypad, in layout order; Changed is raised after each change so the
	/// keypad can lay its buttons out again.
	/// </summary>
	public class KeypadButtonCollection : MwListItemCollection
	{
		public event EventHandler Changed
		{
			add { CollectionChanged += value; }
			remove { CollectionChanged -= value; }
		}

		public new KeypadButton this[int index]
		{
			get { return (KeypadButton)base[index]; }
			set { base[index] = value; }
		}

		public int Add(KeypadButton button)
		{
			return base.Add(button);
		}
	}
}
