/*
 * Feeds a ViewPager one ImageView page per DemoScreens entry, and each page shows that entry's
 * Image drawable. The pager reads Count for the page total, calls InstantiateItem to build and
 * attach a page, and calls DestroyItem to detach it.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelveZa.DataLayer;

namespace TelveZa.Adapters
{
    public class DemoScreenAdapter : PagerAdapter
    {
        public Context context;
        public List<DemoScreens> Screens;


        public DemoScreenAdapter(Context Context, List<DemoScreens> GivenScreens)
        {
            this.context = Context;
            Screens = GivenScreens;
        }


        public override int Count
        {
            get
            {
                return Screens.Count;
            }
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object obj)
        {
            return view == obj;
        }

        public override Java.Lang.Object InstantiateItem(View container, int position)
        {
            ImageView img = new ImageView(context);
            img.SetImageResource(Screens[position].Image);
            container.JavaCast<ViewPager>().AddView(img);
            // The view itself serves as the page key, so IsViewFromObject can compare by reference
            // and DestroyItem can remove obj directly.
            return img;
        }

        public override void DestroyItem(View container, int position, Java.Lang.Object obj)
        {
            container.JavaCast<ViewPager>().RemoveView(obj as View);
        }
    }
}
