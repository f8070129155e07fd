/*
 * Shows the about screen: a list of options from AboutOptionsAdapter whose clicks open web or
 * store links, send analytics events, or run an update check that ends in a dialog. OnCreate
 * builds the views and the adapter. OnStart attaches the adapter and back-button handlers and
 * OnStop detaches them, so clicks are handled only while the activity is started. The clicked
 * row's position alone selects the action, so the adapter's order of options and the switch in
 * AboutOptionsAdapter_ItemClick must stay in step.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using TelveZa.Adapters;
using TelveZa.DataLayer;
using TelveZa.Factory;
using TelveZa.Utilities;
using Xamarin.Essentials;

namespace TelveZa.Activities
{
    [Activity]
    public class AboutActivity : AppCompatActivity
    {
        #region Control Variables

        ImageButton BackButton;

        RecyclerView AboutOptionsRecyclerView;

        AboutOptionsAdapter AboutOptionsAdapter;
        #endregion

        /// <summary>
        /// Layout and controls are set up here, before OnStart subscribes to them; the activity
        /// lifecycle always calls OnCreate first.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Hide default action bar
            SupportActionBar.Hide();

            Platform.Init(this, savedInstanceState);

            RequestedOrientation = ScreenOrientation.Portrait;

            SetContentView(Resource.Layout.about_screen_layout);

            RegisterControls();
        }

        #region Action Methods

        private void RegisterControls()
        {
            BackButton = FindViewById<ImageButton>(Resource.Id.backButton);

            AboutOptionsRecyclerView = FindViewById<RecyclerView>(Resource.Id.aboutOptionsRecyclerView);

            AboutOptionsAdapter = new AboutOptionsAdapter(this);

            AboutOptionsRecyclerView.SetLayoutManager(new LinearLayoutManager(this));

            AboutOptionsRecyclerView.SetAdapter(AboutOptionsAdapter);
        }

        /// <summary>
        /// The intent uses ACTION_VIEW, so any app that handles the link's scheme (web or market)
        /// receives it. StartActivity throws if no app handles it.
        /// </summary>
        private void OpenLink(string link)
        {
            Intent intent = new Intent(Intent.ActionView);
            intent.SetData(Android.Net.Uri.Parse(link));
            StartActivity(intent);
        }

        /// <summary>
        /// The method waits for the version check and then builds one dialog. If the installed
        /// version is current, the dialog has an OK button that dismisses it. If not, its button
        /// logs an update click and opens the store page for this package.
        /// </summary>
        private async void CheckForUpdate()
        {
            bool isUpdatedVersionInstalled = await WebServicesUtility.IsUpdatedVersionInstalled();

            var dialog = new Android.App.AlertDialog.Builder(this).Create();
            if (isUpdatedVersionInstalled)
            {
                // Each text falls back to "" when the resource lookup yields null.
                dialog.SetTitle(Resources.GetText(Resource.String.app_up_to_date_title) ?? "");
                dialog.SetMessage(Resources.GetText(Resource.String.app_up_to_date_msg) ?? "");
                dialog.SetButton(Resources.GetText(Resource.String.okButtText) ?? "", (object sender, DialogClickEventArgs args) => dialog.Dismiss());
            }
            else
            {
                dialog.SetTitle(Resources.GetText(Resource.String.update_available_title) ?? "");
                dialog.SetMessage(Resources.GetText(Resource.String.update_available_msg) ?? "");
                dialog.SetButton(Resources.GetText(Resource.String.update_now) ?? "", (object sender, DialogClickEventArgs args) =>
                {
                    DCAnalytics.SendClickEvent(CommonPageData.EventType.UpdateClicked, "About");
                    OpenLink("market://details?id=" + PackageName);
                });
            }
            dialog.Show();
        }
        #endregion

        #region Event Handling
        protected override void OnStart()
        {
            base.OnStart();
            // Handlers are added here and removed in OnStop, so each start attaches exactly one
            // handler of each kind, even after the activity is stopped and started again.
            AboutOptionsAdapter.ItemClick += AboutOptionsAdapter_ItemClick;
            BackButton.Click += BackButton_Click;
        }

        protected override void OnStop()
        {
            base.OnStop();
            AboutOptionsAdapter.ItemClick -= AboutOptionsAdapter_ItemClick;
            BackButton.Click -= BackButton_Click;
        }

        private void BackButton_Click(object sender, System.EventArgs e)
        {
            Finish();
        }

        private void AboutOptionsAdapter_ItemClick(object sender, AboutOptionsAdapter.AboutOptionsAdapterClickEventArgs e)
        {
            // Positions 0 to 5 follow the adapter's construction order, and any other position
            // does nothing. Positions 0 and 2 open their links without sending an analytics event.
            switch (e.Position)
            {
                case 0:
                    OpenLink(Constants.SUPPORT_LINK);
                    break;

                case 1:
                    DCAnalytics.SendClickEvent(CommonPageData.EventType.NewsClicked);
                    OpenLink(Constants.DC_BLOG_LINK);
                    break;

                case 2:
                    OpenLink(Constants.DC_ANDROID_KB_LINK);
                    break;

                case 3:
                    DCAnalytics.SendClickEvent(CommonPageData.EventType.DCAdvertClicked);
                    OpenLink(Constants.DC_PC_LINK);
                    break;

                case 4:
                    DCAnalytics.SendClickEvent(CommonPageData.EventType.PJAdvertClicked);
                    OpenLink(Constants.PJLINK);
                    break;

                case 5:
                    CheckForUpdate();
                    break;
            }
        }
        #endregion
    }
}
