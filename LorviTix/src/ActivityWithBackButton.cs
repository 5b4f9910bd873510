using Android.App;
using Android.OS;
using Android.Views;

namespace LorviTix
{
    /// <summary>
    /// Base for screens with a Back arrow in the action bar. The arrow and the hardware back key
    /// both go to OnBackButtonPressed, unless SetBackButtonEnable(false) blocks them.
    /// </summary>
    public class ActivityWithBackButton : Activity
    {
        private bool m_bIsBackButtonEnabled = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Registers this activity with the shared activity stack before the view is built.
            AndroidConstants.PushActivity(this);

            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
        }

        public void SetBackButtonEnable(bool enable)
        {
            m_bIsBackButtonEnabled = enable;
            ActionBar.SetDisplayHomeAsUpEnabled(enable);
        }

        /// <summary>
        /// Subclasses start the screen to go back to, then call this, which closes this screen.
        /// </summary>
        protected virtual bool OnBackButtonPressed()
        {
            Finish();
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (m_bIsBackButtonEnabled)
            {
                OnBackButtonPressed();
            }
            return true;
        }

        public override void OnBackPressed()
        {
            if (m_bIsBackButtonEnabled)
            {
                OnBackButtonPressed();
            }
        }
    }
}
