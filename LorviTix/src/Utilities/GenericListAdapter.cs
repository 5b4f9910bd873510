/*
 * Adapts a typed list to an Android list view, and each row is drawn by a function the caller
 * supplies, which gets the activity and the item.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorviTix.Utilities
{
    /// <summary>
    /// A list adapter whose rows are drawn by the function the screen gives.
    /// </summary>
    public class GenericListAdapter<T> : BaseAdapter<T>
    {
        private readonly Activity m_context;
        private readonly Func<Activity, T, View> m_renderRow;
        /// <summary>
        /// The list is empty until SetItems is called, so no rows show before then.
        /// </summary>
        private List<T> m_items = new List<T>();

        public GenericListAdapter(Activity context, Func<Activity, T, View> renderRow)
        {
            m_context = context;
            m_renderRow = renderRow;
        }

        public void SetItems(IEnumerable<T> items)
        {
            // The sequence is copied, so later changes to the source appear only after another
            // SetItems call.
            m_items = items.ToList();
            NotifyDataSetChanged();
        }

        public override T this[int position] => m_items[position];

        public override int Count => m_items.Count;

        /// <summary>
        /// Typed rows are read through the indexer; GetItem returns null and each id is the row's
        /// position.
        /// </summary>
        public override Java.Lang.Object GetItem(int position) => null;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return m_renderRow(m_context, m_items[position]);
        }
    }
}
