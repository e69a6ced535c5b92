/*
 * Sends a business card to the address typed into the TextViewemail box, through EmailSendAsync
 * from the e-mail button or through BusinessCardAsync from the SMS button. Both handlers take the
 * sender's e-mail from the MyData extra, build a new WebService, and send the fixed text "Name :"
 * only when the box is not empty. Both then clear the box straight away, and their completion
 * handlers show either the error message or the result's Massage as a toast.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using BLLClass;
using finaltest1.andservice;
using Android.Views;

namespace finaltest1
{
    [Activity(Label = "Business Card")]
    public class BunessCardAct : Activity
    {

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            SetContentView(Resource.Layout.BusinessCard);
            string txt = Intent.GetStringExtra("MyData") ?? "Data not available";
           
            Button btnSms = (Button)FindViewById(Resource.Id.btnsmsSend);
            Button btnEmail = (Button)FindViewById(Resource.Id.btnemailSend);

            btnSms.Click += smssend;
            btnEmail.Click += emailsendClk;
        }

        private void emailsendClk(object sender, EventArgs e)
        {

            var txtTo = FindViewById<EditText>(Resource.Id.TextViewemail);
            string subject;
            // The extra is read again at click time rather than kept from OnCreate.
            string email = Intent.GetStringExtra("MyData") ?? "Data not available";

            string message = "Name :";
            subject = "Business Card Create";
            finaltest1.andservice.WebService webService = new finaltest1.andservice.WebService();
            // When the box is empty, nothing is sent and no message appears, but the box is still
            // cleared below.
            if (txtTo.Text != "")
            {
                webService.EmailSendAsync(txtTo.Text, message, subject, email);
                webService.EmailSendCompleted += new finaltest1.andservice.EmailSendCompletedEventHandler(emailsendCompleted);
            }
            // The box is cleared as soon as the call has started, before any answer arrives.
            txtTo.Text = "";
        }


        void emailsendCompleted(object sender,finaltest1.andservice.EmailSendCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Toast.MakeText(this, e.Error.Message, ToastLength.Short).Show();
                return;
            }
            Toast.MakeText(this, e.Result.Massage, ToastLength.Short).Show();
        }
        private void smssend(object sender, EventArgs e)
        {
            // Uses the same TextViewemail box as the e-mail button for the SMS recipient.
            var txtTo = FindViewById<EditText>(Resource.Id.TextViewemail);
            string message = "Name :";
            string  email = Intent.GetStringExtra("MyData") ?? "Data not available";
            finaltest1.andservice.WebService webService = new finaltest1.andservice.WebService();
            if (txtTo.Text != "")
            {

               webService.BusinessCardAsync(txtTo.Text, message, email);
               webService.BusinessCardCompleted += new finaltest1.andservice.BusinessCardCompletedEventHandler(smssendCompleted);
            
            }
            txtTo.Text = "";
        }

        /// <summary>
        /// Follows the same pattern as emailsendCompleted: the error message on failure, otherwise
        /// the service's Massage text.
        /// </summary>
        private void smssendCompleted(object sender, finaltest1.andservice.BusinessCardCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Toast.MakeText(this, e.Error.Message, ToastLength.Short).Show();
                return;
            }
            Toast.MakeText(this, e.Result.Massage, ToastLength.Short).Show();
        }
    }
}
