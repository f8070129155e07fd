/*
 * Caches the single text view of a benefit row, found once by resource ID; it sets up no click
 * handling.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace TelveZa.ViewHolders
{
    class BenefitsViewHolder : RecyclerView.ViewHolder
    {
        public TextView ContentText { get; private set; }
        public BenefitsViewHolder(View itemView) : base(itemView)
        {
            ContentText = itemView.FindViewById<TextView>(Resource.Id.benefitContentText);
        }
    }
}
