/*
 * Lists the about screen's six options, each a title read from string resources plus an icon, and
 * forwards row clicks to ItemClick subscribers. The constructor fills the list in a fixed order.
 * Each option's Id is its index at insertion, so Id and row position match. OnCreateViewHolder
 * gives every holder the private Click callback, which raises ItemClick with whatever arguments
 * the holder passes.
 */
using System;
using System.Collections.ObjectModel;
using Android.App;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using TelveZa.Models;
using TelveZa.ViewHolders;

namespace TelveZa.Adapters
{
    internal class AboutOptionsAdapter : RecyclerView.Adapter
    {
        public class AboutOptionsAdapterClickEventArgs : EventArgs
        {
            public View View { get; set; }
            public int Position { get; set; }
        }

        //FIELD
        public event EventHandler<AboutOptionsAdapterClickEventArgs> ItemClick;
        /// <summary>
        /// In the code shown, only AddOption fills this list, and only from the constructor.
        /// </summary>
        public ObservableCollection<SettingsOptionsModel> AboutOptionsList = new ObservableCollection<SettingsOptionsModel>();

        //CONSTRUCTOR
        public AboutOptionsAdapter(Activity context)
        {
            // In the order AboutActivity's click switch reads them.
            AddOption(context, Resource.String.about_option_support, Resource.Drawable.ic_support);
            AddOption(context, Resource.String.about_option_blog, Resource.Drawable.ic_blog);
            AddOption(context, Resource.String.about_option_help, Resource.Drawable.ic_help);
            AddOption(context, Resource.String.about_option_desktop, Resource.Drawable.ic_desktop);
            AddOption(context, Resource.String.about_option_other_app, Resource.Drawable.ic_other_app);
            AddOption(context, Resource.String.about_option_update, Resource.Drawable.ic_update);
        }

        //OVERRIDE METHODS
        public override int ItemCount => AboutOptionsList?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            if (viewHolder is AboutOptionsViewHolder holder)
            {
                var item = AboutOptionsList[position];
                // A null entry leaves the recycled holder showing whatever it was last bound to.
                if (item != null)
                {
                    holder.OptionImg.SetImageResource(item.MainImage);
                    holder.OptionText.Text = item.OptionTitle;
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflating against the parent supplies the row's layout params, and false leaves
            // adding the view to the RecyclerView itself.
            View view = LayoutInflater.From(parent.Context)?.Inflate(Resource.Layout.about_option_row, parent, false);
            AboutOptionsViewHolder aboutOptionsViewHolder = new AboutOptionsViewHolder(view, Click);

            return aboutOptionsViewHolder;
        }

        //METHODS
        private void AddOption(Activity context, int titleId, int image)
        {
            // Id is read before Add, so the first option gets 0 and the sixth gets 5.
            AboutOptionsList.Add(new SettingsOptionsModel
            {
                Id = AboutOptionsList.Count,
                OptionTitle = context.Resources.GetText(titleId),
                MainImage = image
            });
        }

        //EVENTS
        private void Click(AboutOptionsAdapterClickEventArgs args)
        {
            // When there is no subscriber, the click is dropped.
            ItemClick?.Invoke(this, args);
        }
    }
}
