/*
 * A tab fragment that only inflates the tab_empty layout without attaching it to the container; it
 * adds no state, listeners or behavior of its own.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace LorviTix
{
    public class EmptyFragment : Fragment
    {

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.tab_empty, container, false);
            return view;
        }
    }
}
