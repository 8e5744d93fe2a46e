/*
 * Backs a spinner with a list of items shown through their ToString text. The closed view and the
 * open list inflate separate layouts, and both layouts default to the same one until
 * SetDropDownViewResource changes the list layout.
 */
using System.Collections;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace ZalvaTo.App.Droid.Adapters
{
    /// <summary>
    /// Spinner adapter over display texts: the closed spinner uses the row layout, the open list
    /// the drop down layout.
    /// </summary>
    public class DropDownWithHintLabelAdapter<T> : BaseAdapter
    {
        private readonly Context _context;
        private readonly int _resource;
        private int _dropDownResource;
        private readonly List<object> _items = new List<object>();

        public DropDownWithHintLabelAdapter(Context context, int resource)
        {
            _context = context;
            _resource = resource;
            // The drop down layout starts equal to the row layout.
            _dropDownResource = resource;
        }

        public override int Count => _items.Count;

        public void SetDropDownViewResource(int resource)
        {
            _dropDownResource = resource;
        }

        public void Clear()
        {
            _items.Clear();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Appends to what is already held; call Clear first to replace the list. One change notice
        /// is sent per batch.
        /// </summary>
        public void AddAll(ICollection items)
        {
            foreach (var item in items)
                _items.Add(item);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Returns the display text, not the stored object.
        /// </summary>
        public override Java.Lang.Object GetItem(int position) => new Java.Lang.String(_items[position]?.ToString());

        /// <summary>
        /// Ids are positions, so they are not stable across changes to the list.
        /// </summary>
        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent) => GetRow(_resource, position, convertView, parent);

        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => GetRow(_dropDownResource, position, convertView, parent);

        private View GetRow(int resource, int position, View convertView, ViewGroup parent)
        {
            // A recycled view is reused only if it is a TextView; a freshly inflated layout must
            // have a TextView root or the cast throws.
            var view = convertView as TextView ?? (TextView)LayoutInflater.From(_context).Inflate(resource, parent, false);
            // A null item gives null text.
            view.Text = _items[position]?.ToString();
            return view;
        }
    }
}
