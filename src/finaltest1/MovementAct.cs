/*
 * Activity that shows the attamdence layout and adds no handlers or service calls. The other
 * activities here never open it; movement requests go to AttandanceAct with code "3".
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;


namespace finaltest1
{
    [Activity(Label = "ZalvoTro", Icon = "@drawable/icon")]
    public class MovementAct: Activity
    {
        Button btnmovement;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.attamdence);

        }
    }
}
