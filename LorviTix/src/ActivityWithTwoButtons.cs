/*
 * Base activity that swaps the action bar title for a pair of transparent buttons with white text,
 * and routes their clicks and the hardware back key to two virtual hooks for subclasses to
 * override. Each caption comes from a field that a subclass can set through the Override methods.
 * Those fields are read once inside OnCreate, so an override must run before base.OnCreate or the
 * localized previous/next strings are shown. The enable setters change the buttons directly, so
 * they need OnCreate to have finished.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace LorviTix
{
    
    public class ActivityWithTwoButtons : Activity
    {

        #region private values

        /// <summary>
        /// Sentinel meaning no caption override; a subclass that passes exactly this text still
        /// gets the default resource string.
        /// </summary>
        private static string s_empty_string = "EMPTY";

        private Button m_btnPrevious;
        private Button m_btnNext;

        private string m_strTextOnLeftBtn = s_empty_string;
        private string m_strTextOnRightBtn = s_empty_string;

        #endregion

        #region System-generated methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            AndroidConstants.PushActivity(this);

            //remove default title
            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowTitleEnabled(false);
            ActionBar.SetDisplayShowCustomEnabled(true);

            var layout = new LinearLayout(this);
            layout.Orientation = Orientation.Horizontal;

            var metrics = Resources.DisplayMetrics;
            // The button widths below are pixel halves of the screen.
            var widthInPixels = metrics.WidthPixels;

            // left 
            var params_left = new LinearLayout.LayoutParams(widthInPixels / 2 - 70, ViewGroup.LayoutParams.MatchParent);
            // On a 1080 px wide screen this left button is 1080 / 2 - 70 = 470 px wide and the
            // right one is 540 px, so the pair is 70 px short of the screen width; both fill the
            // bar's height.
            params_left.SetMargins(0,0,0,0);
            m_btnPrevious = new Button(this);
            m_btnPrevious.SetTextColor(Android.Graphics.Color.White);
            m_btnPrevious.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
            // The caption is decided here, once; changing the field after OnCreate has no effect
            // on the button.
            m_btnPrevious.Text = (m_strTextOnLeftBtn.Equals(s_empty_string)) ? GetString(Resource.String.setting_common_pre) : m_strTextOnLeftBtn;
            m_btnPrevious.SetBackgroundColor(Android.Graphics.Color.Argb(0, 255, 255, 255));
            // Clicks only reach the virtual hook, which is empty here; the subclass decides what
            // previous means.
            m_btnPrevious.Click += delegate { OnPreButtonPressed(); };
            m_btnPrevious.LayoutParameters = params_left;
            layout.AddView(m_btnPrevious);

            // right
            var params_right = new LinearLayout.LayoutParams(widthInPixels / 2, ViewGroup.LayoutParams.MatchParent);
            m_btnNext = new Button(this);
            m_btnNext.SetTextColor(Android.Graphics.Color.White);
            m_btnNext.Gravity = GravityFlags.Right | GravityFlags.CenterVertical;
            m_btnNext.Text = (m_strTextOnRightBtn.Equals(s_empty_string)) ? GetString(Resource.String.setting_common_next) : m_strTextOnRightBtn;
            m_btnNext.SetBackgroundColor(Android.Graphics.Color.Argb(0, 255, 255, 255));
            m_btnNext.Click += delegate { OnNextButtonPressed(); };
            m_btnNext.LayoutParameters = params_right;
            layout.AddView(m_btnNext);

            // The layout is visible only because DisplayShowCustomEnabled was set to true above.
            ActionBar.CustomView = layout;
        }

        #endregion

        #region Protected/Private methods

        protected void OverrideTextOnLeft(string btn_left)
        {
          m_strTextOnLeftBtn = btn_left;
        }

        protected void OverrideTextOnRight(string btn_right)
        {
          m_strTextOnRightBtn = btn_right;
        }

        /// <summary>
        /// Requires OnCreate to have run; before that m_btnNext is null.
        /// </summary>
        public void SetNextButtonEnable(bool enable) {
      m_btnNext.Enabled = enable;
    }

        /// <summary>
        /// Requires OnCreate to have run; before that m_btnPrevious is null.
        /// </summary>
        public void SetPreButtonEnable(bool enable) {
            m_btnPrevious.Enabled = enable;
        }

    #endregion

    #region Events

    /// <summary>
    /// Call when the next button is pressed
    /// </summary>
    protected virtual void OnNextButtonPressed()
        {
          //user have to handle reservation on the application layer
        }

        /// <summary>
        /// Call when the previous button is pressed
        /// </summary>
        protected virtual void OnPreButtonPressed()
        {
          // hardware button in android will triggers this at the same time

        }

        #endregion

        #region override

        /// <summary>
        /// Android hardware button has been pressed
        /// </summary>
        public override void OnBackPressed()
        {
            // Back is redirected to the previous hook instead of base.OnBackPressed, so the
            // activity is not finished unless the subclass does that itself.
            OnPreButtonPressed();
        }
        #endregion

    }

}
