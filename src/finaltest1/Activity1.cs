/*
 * Home screen reached after login. It reads the login e-mail from the intent's MyData extra, asks
 * the WebService for the employee's profile and fills the profile text views when the answer
 * arrives. Each button starts another activity and sends one string in the same MyData extra: the
 * e-mail for the attendance, meal, business card and barcode screens, or a code, "2" or "3", for
 * AttandanceAct, which picks its layout from that code. The attendance button first checks
 * Class1.Getconectivity and shows a toast instead of navigating when it returns 0.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using System.Xml.Serialization;
using Android.Widget;
using finaltest1.andservice;

using Android.Graphics;
using Java.Security;

using Android.Views;
using Java.Net;
using Android.Net;
using BLLClass;

namespace finaltest1
{
    [Activity(Label = "ZalvoTro", MainLauncher = false, Icon = "@drawable/icon")]
    public class Activity1 : Activity
    {
        /// <summary>
        /// Used here only for the network check in AttandanceOnClk_click.
        /// </summary>
        BLLClass.Class1 cls = new BLLClass.Class1();
        System.Data.DataTable dt;
        Button btnAttandance;
        Button btnBusinessCard;
        Button btnBarcode;
        Button btnLeave;
        Button btnMovement;
        Button btnmeal;
        /// <summary>
        /// Starts as the MyData extra and is replaced by the profile's e-mail once profilecompleted
        /// succeeds; the barcode, business card, meal and attendance handlers all forward this
        /// field.
        /// </summary>
        string Email;
        /// <summary>
        /// Value put into the MyData extra of each outgoing intent; it holds either an e-mail or a
        /// screen code.
        /// </summary>
        string myData;
        string Uname;
        string Cardno;
        string Unit;
        string Deg;
        string dept;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.catagori);

            btnAttandance = (Button)FindViewById(Resource.Id.btnAttandance);
            btnLeave = (Button)FindViewById(Resource.Id.btnLeave);
            btnMovement = (Button)FindViewById(Resource.Id.btnMovement);
            btnmeal = (Button)FindViewById(Resource.Id.btnmeal);
            btnBusinessCard = (Button)FindViewById(Resource.Id.btnBusinessCard);
            // The barcode button is found under the btnsmsSend id in the catagori layout.
            btnBarcode = (Button)FindViewById(Resource.Id.btnsmsSend);

           // When the extra is missing, both fields hold "Data not available", and that text is
           // what the profile request then sends.
           Email = Intent.GetStringExtra("MyData") ?? "Data not available";
           myData = Intent.GetStringExtra("MyData") ?? "Data not available";


            Toast.MakeText(this, "Successfully", ToastLength.Short).Show();
            var txt = FindViewById<TextView>(Resource.Id.txttitle);

            // Only starts the request; the text views are filled later in profilecompleted.
            Profile(Email);
            
            btnAttandance.Click += AttandanceOnClk_click;
            btnLeave.Click += LeaveOnClk_click;
            btnMovement.Click += MovementOnClk_click;
            btnmeal.Click += Mealonclick;
            btnBusinessCard.Click += BusinessCardCreateOnclick;
            btnBarcode.Click += BarcodeScan;
          
        }
        private void BarcodeScan(object sender, EventArgs e)
        {

            myData = Email;
            var intent = new Intent(this, typeof(BarCodeAct));
            intent.PutExtra("MyData", myData);
            this.StartActivity(intent);
        }
        private void BusinessCardCreateOnclick(object sender, EventArgs e)
        {

            myData = Email;
            var intent = new Intent(this, typeof(BunessCardAct));
            intent.PutExtra("MyData", myData);
            this.StartActivity(intent);
        }
        private void Mealonclick(object sender,EventArgs e)
        {

            myData = Email ;
            var intent = new Intent(this, typeof(canteen_mealact));
            intent.PutExtra("MyData", myData);
            this.StartActivity(intent);
        }
        /// <summary>
        /// Builds a new WebService for each call, sends the Email field and ties profilecompleted
        /// to that instance's ProfileCompleted event.
        /// </summary>
        private void Profile(string email)
        {

            WebService webService = new WebService();
            webService.ProfileAsync(Email);
            webService.ProfileCompleted += new finaltest1.andservice.ProfileCompletedEventHandler(profilecompleted);
        }

        void profilecompleted(object sender, finaltest1.andservice.ProfileCompletedEventArgs  e)
        {
            // On a failed call the error text is shown and the stored profile fields keep their
            // earlier values.
            if (e.Error != null)
            {
                Toast.MakeText(this, e.Error.Message, ToastLength.Short).Show();
                return;
            }
            Uname =e.Result.employeename.ToString();
            Unit= e.Result.unit.ToString();
            Deg = e.Result.deg.ToString();
            Cardno = e.Result.cardno.ToString();
            // Replacing Email here changes what every later button handler passes on.
            Email = e.Result.email.ToString();
            dept = e.Result.department.ToString();

            // The view ids do not follow the field names, for example the card number goes to
            // txtadidrass and the department to TextViewx, so each id must match the catagori
            // layout.
            var txtName = FindViewById<TextView>(Resource.Id.textView3);
            var txtCardno = FindViewById<TextView>(Resource.Id.txtadidrass);
            var txt3 = FindViewById<TextView>(Resource.Id.TextView05);
            var txtDeg = FindViewById<TextView>(Resource.Id.txtadidahmedTexView4x);
            var txt5 = FindViewById<TextView>(Resource.Id.txttxtMejorTexView8x);
            var txtDept = FindViewById<TextView>(Resource.Id.TextViewx);
            var txt7 = FindViewById<TextView>(Resource.Id.txtdepartmentTextViewx);
            var txtUnit = FindViewById<TextView>(Resource.Id.txtsizeTextView1x);
            txtName.Text = Uname;
            txtDeg.Text = Deg;
            txtCardno.Text=Cardno;
            txtDept.Text = dept;
            txtUnit.Text = Unit;
        }

        /// <summary>
        /// Movement and leave have no screen of their own here: both open AttandanceAct, with "3"
        /// for movement and "2" for leave, and AttandanceAct chooses the layout from that code.
        /// </summary>
        private void MovementOnClk_click(object sender, EventArgs e)
        {
            myData = "3";
            var intent = new Intent(this, typeof(AttandanceAct));
            intent.PutExtra("MyData", myData);
            this.StartActivity(intent);

        }

        private  void LeaveOnClk_click(object sender, EventArgs e)
        {
            
            myData = "2";
            var intent = new Intent(this, typeof(AttandanceAct));
            intent.PutExtra("MyData", myData);
            this.StartActivity(intent);
        }

        /// <summary>
        /// Only this handler checks for a network; when Getconectivity returns 0 a toast is shown
        /// and no activity starts.
        /// </summary>
        private void AttandanceOnClk_click(object sender, EventArgs e)
        {
           
            if (cls.Getconectivity() == 1)
            {
                myData = Email;
                var intent = new Intent(this,
                                                   typeof(attandence));
                intent.PutExtra("MyData", myData);
                this.StartActivity(intent);
            }
            else
            {
                Toast.MakeText(this, "Internet Connection No Available In Your Device !", ToastLength.Short).Show();
            }
          

        }
    }
}
