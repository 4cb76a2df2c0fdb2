using System;
using System.Collections;

namespace Dratalin.DllMisc
{
	/// <summary>
	/// The items of a list control such as MwRadioGroup, shown by their ToString();
	/// CollectionChanged is raised after each change so the control can rebuild its entries.
	/// </summary>
	public class MwListItemCollection : CollectionBase
	{
		public event EventHandler CollectionChanged;

		public object this[int index]
		{
			get { return List[index]; }
			set { List[index] = value; }
		}

		public int Add(object item)
		{
			return List.Add(item);
		}

		protected override void OnInsertComplete(int index, object value) { OnCollectionChanged(); }
		protected override void OnRemoveComplete(int index, object value) { OnCollectionChanged(); }
		protected override void OnSetComplete(int index, object oldValue, object newValue) { OnCollectionChanged(); }
		protected override void OnClearComplete() { OnCollectionChanged(); }

		protected void OnCollectionChanged()
		{
			if (CollectionChanged != null)
				CollectionChanged(this, EventArgs.Empty);
		}
	}
}
