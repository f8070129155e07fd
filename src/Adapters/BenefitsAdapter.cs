/*
 * Shows a list of benefit titles, one text row each. The rows come from a copy of the list given
 * to the constructor, so later changes to the caller's list do not reach the adapter.
 */
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using TelveZa.Models;
using TelveZa.ViewHolders;

namespace TelveZa.Adapters
{
    internal class BenefitsAdapter : RecyclerView.Adapter
    {
        //FIELD
        public List<BenefitsModel> BenefitsList = new List<BenefitsModel>();

        //CONSTRUCTOR
        public BenefitsAdapter(List<BenefitsModel> items)
        {
            // Copying the list means a null items argument throws ArgumentNullException here.
            BenefitsList = new List<BenefitsModel>(items);
        }

        //OVERRIDE METHODS
        public override int ItemCount => BenefitsList?.Count ?? 0;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context)?.Inflate(Resource.Layout.benefit_row, parent, false);
            return new BenefitsViewHolder(view);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            if (viewHolder is BenefitsViewHolder holder)
            {
                var item = BenefitsList[position];
                // A null entry returns early and leaves the row's previous text in place.
                if (item == null)
                    return;

                holder.ContentText.Text = item.Title;
            }
        }
    }
}
