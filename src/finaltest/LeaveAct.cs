/*
 * Android activity that passes the saved state to the base class and sets no layout of its own, so
 * it shows an empty screen.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BLLClass;

namespace finaltest
{
    [Activity(Label = "ZalvoTro", Icon = "@drawable/icon")]
    public class LeaveAct : Activity
    {
       

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
         
        }
    }
}
