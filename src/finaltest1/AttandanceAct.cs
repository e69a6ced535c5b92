/*
 * Shows one of three layouts chosen by the code in the intent's MyData extra: "1" for attendance,
 * "2" for leave and "3" for movement.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using finaltest1.andservice;

namespace finaltest1
{
    [Activity(Label = "ZalvoTro", Icon = "@drawable/icon")]
    public class AttandanceAct : Activity
    {
        string code;
        Button btnback;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The code is compared as an exact string, so "01", " 2" or the missing-extra fallback
            // match no branch and leave the activity without any layout.
            code = Intent.GetStringExtra("MyData") ?? "Data not available";
            if (code == "1")
            {
                SetContentView(Resource.Layout.attamdence);
                finaltest1.andservice.WebService webService = new finaltest1.andservice.WebService();
            }
            else if (code == "2")
            {
                SetContentView(Resource.Layout.leave);

            }
            else if (code == "3")
            {
                SetContentView(Resource.Layout.movement);
            }
            
        }

    }
}
