/*
 * Shows the user's attendance record: the e-mail from MyData is sent to
 * WebService.AttendanceAsync, and AttandanceDetails writes the in punch, out punch and attendance
 * status into the attamdence layout.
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
    public class attandence : Activity
    {
        string email;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.attamdence);

            // When the extra is missing, the fallback text is sent to the service as the e-mail.
            email = Intent.GetStringExtra("MyData") ?? "Data not available";
            SetContentView(Resource.Layout.attamdence);
            
            WebService webService = new WebService();
            webService.AttendanceAsync(email);
            webService.AttendanceCompleted += new finaltest1.andservice.AttendanceCompletedEventHandler(AttandanceDetails);
        }
        private void AttandanceDetails(object sender, finaltest1.andservice.AttendanceCompletedEventArgs e)
        {
           
            var intxt = FindViewById<TextView>(Resource.Id.in1);
            var outtxt = FindViewById<TextView>(Resource.Id.out1);
            var atttxt = FindViewById<TextView>(Resource.Id.att);
            
            // Each field has its own try block, so one missing value does not blank the others;
            // any exception while reading it, such as a null field, shows that field's fallback
            // text instead.
            try { intxt.Text = e.Result.InPunch.ToString(); }
            catch { intxt.Text = "In Punch No Available !"; };
            try { outtxt.Text = e.Result.OutPunch.ToString(); }
            catch { outtxt.Text = "Out Punch No Available !"; };
            try { atttxt.Text = e.Result.AttendanceStatus.ToString(); }
            catch { atttxt.Text = "Attendance Status No Available !"; };
           
        }

    }
}
