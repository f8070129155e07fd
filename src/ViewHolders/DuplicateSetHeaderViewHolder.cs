/*
 * Caches the text view of a duplicate-set header row, found once by resource ID; header rows set
 * up no click handling.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace TelveZa.ViewHolders
{
    class DuplicateSetHeaderViewHolder : RecyclerView.ViewHolder
    {
        public TextView SetCountHeader { get; private set; }
        public DuplicateSetHeaderViewHolder(View itemView) : base(itemView)
        {
            SetCountHeader = itemView.FindViewById<TextView>(Resource.Id.setsCount);
        }
    }
}
