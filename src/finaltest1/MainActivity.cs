/*
 * Launcher screen that logs the user in. NewLogin_click sends the typed e-mail and password to
 * WebService.AuthenticationAsync when both boxes have text. loginChecks opens Activity1 with the
 * result's LoginEmail in MyData only when the reply is exactly "Successfully Login", and otherwise
 * shows the reply or the error as a toast. profile_click and profilecompleted form a second path
 * that requests a profile and opens AttandanceAct; OnCreate wires only the login button.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Net;
using BLLClass;
using finaltest1.andservice;
using Android.Provider;

namespace finaltest1
{
    [Activity(Label = "ZalvoTro", MainLauncher = true, Icon = "@drawable/icon")]
    public class MainActivity : Activity
    {

        BLLClass.Class1 cls = new BLLClass.Class1();
        TextView lbladdress;
        TextView lbllocation;
        Button btnnewlogin;

        string txtEmails;
        string msg;
        string names;
        string strpass;

        string Uname;
        string Email;
        string Unit;
        string Deg;
        string Cardno;

        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Main);

            btnnewlogin =(Button)FindViewById(Resource.Id.NewLoginBtn);

            btnnewlogin.Click += NewLogin_click;

        }


        private void profile_click(object sender, EventArgs e)
        {

            var txtEmail = FindViewById<EditText>(Resource.Id.txtEmail);

            WebService webService = new WebService();
            webService.ProfileCompleted += new finaltest1.andservice.ProfileCompletedEventHandler(profilecompleted);
            webService.ProfileAsync(txtEmail.Text);
            
        }
        /// <summary>
        /// The AttandanceAct intent is started before Error is checked, so it opens even when the
        /// call fails; it carries names, copied from txtEmails, which AttandanceAct matches against
        /// "1", "2" and "3".
        /// </summary>
        void profilecompleted(object sender, finaltest1.andservice.ProfileCompletedEventArgs e)
        {
            names = txtEmails;


            var intent = new Intent(this,
                                               typeof(AttandanceAct));
            intent.PutExtra("MyData", names);
            this.StartActivity(intent);


            if (e.Error != null)
            {
                Toast.MakeText(this, e.Error.Message, ToastLength.Short).Show();
                return;
            }
            // On success the card number is shown as a toast, and the profile values are kept in
            // this activity's fields.
            Toast.MakeText(this, e.Result.cardno, ToastLength.Short).Show();

            Uname = e.Result.employeename.ToString();
            Email = e.Result.email.ToString();
            Unit = e.Result.unit.ToString();
            Deg = e.Result.deg.ToString();
            Cardno = e.Result.cardno.ToString();

        }



        private void NewLogin_click(object sender, EventArgs e)
        {

            var txtEmail = FindViewById<EditText>(Resource.Id.txtEmail);
            var txtpassword = FindViewById<EditText>(Resource.Id.txtpassword);

            finaltest1.andservice.WebService webService = new finaltest1.andservice.WebService();

            // Both boxes must be non-empty; text made only of spaces still passes this check.
            if (txtEmail.Text != "" && txtpassword.Text != "")
            {
                webService.AuthenticationAsync(txtEmail.Text, txtpassword.Text);
                // The handler is attached to the same new WebService that carries this request.
                webService.AuthenticationCompleted += new finaltest1.andservice.AuthenticationCompletedEventHandler(loginChecks);

            }
            else
            {
                Toast.MakeText(this, "Please Entry Email & Password !", ToastLength.Short).Show();
            }
        }

        private void loginChecks(object sender, finaltest1.andservice.AuthenticationCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Toast.MakeText(this, e.Error.Message, ToastLength.Short).Show();
                return;
            }
            names = txtEmails+ "@norrevia.net";
            // Email holds the service's reply message here, not an address.
            Email = e.Result.Massage.ToString();
            var txtEmail = FindViewById<EditText>(Resource.Id.txtEmail);
            // Success is recognised only by this exact reply string, compared case-sensitively;
            // any other text is shown to the user as the reason.
            if (e.Result.Massage == "Successfully Login")
            {

                var intent = new Intent(this,
                                                    typeof(Activity1));
                // Activity1 reads this LoginEmail from MyData and uses it for its profile request
                // and for the screens it opens.
                intent.PutExtra("MyData", e.Result.LoginEmail);
                this.StartActivity(intent);
            }
            else
            {
                Toast.MakeText(this, e.Result.Massage, ToastLength.Short).Show();
            }
        }


    }
}
