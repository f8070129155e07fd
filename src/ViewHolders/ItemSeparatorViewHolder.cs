/*
 * Holds the label view of a group separator row in a RecyclerView. The view is looked up once, so
 * binding code can set its text without searching again.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;


namespace TelveZa.ViewHolders
{
public class ItemSeparatorViewHolder : RecyclerView.ViewHolder
{
    public TextView? GroupSeperatorTextView { get; set; }
    public ItemSeparatorViewHolder(View view) : base(view)
    {
        
        GroupSeperatorTextView = view.FindViewById<TextView>(Resource.Id.groupSeperatorLabel);
        

    }

}
}
