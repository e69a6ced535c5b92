/*
 * Lets the user order a canteen meal. A spinner filled from the menu string array picks the item,
 * and the submit button sends the e-mail from MyData, the item, a whole-number quantity and a
 * remark through WebService.CanteenMealAsync. The request goes out only when the quantity parses
 * as an int and Class1.Getconectivity reports a network; otherwise a toast names the check that
 * failed. On success MealsubmitCompleted shows the service's Massage and clears the quantity and
 * remark boxes.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

using Android.Widget;
using BLLClass;
using finaltest1.andservice;

namespace finaltest1
{
    [Activity(Label = "ZalvoTro", Icon = "@drawable/icon")]
    public class canteen_mealact : Activity
    {

        Button btnMealsubmit;
        TextView txtmeal;
        TextView Remarkx;
        string email;

        String menuItem;
        /// <summary>
        /// Set by int.TryParse on each submit; a request is sent only after a successful parse.
        /// </summary>
        int mealqty;
        BLLClass.Class1 cls = new BLLClass.Class1();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.mealact);
            Spinner Spinner = FindViewById<Spinner>(Resource.Id.spinner1);
            Spinner.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spn_ItemSelected);
            var adapter = ArrayAdapter.CreateFromResource(
                     this, Resource.Array.menu, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(
                Android.Resource.Layout.SimpleSpinnerDropDownItem);
            Spinner.Adapter = adapter;

            btnMealsubmit = (Button)FindViewById(Resource.Id.btnsubmitMealQty);

            btnMealsubmit.Click += MealsubmitonClick;

           
        }

        private void MealsubmitonClick(object sender, EventArgs e)
        {
            Spinner Spinner = FindViewById<Spinner>(Resource.Id.spinner1);

            // The e-mail is read from the extra at each submit; without the extra, the fallback
            // text is sent instead.
            email= Intent.GetStringExtra("MyData") ?? "Data not available";

            menuItem= Spinner.SelectedItem.ToString();

            // The quantity and remark views are kept in fields so that MealsubmitCompleted can
            // clear them once the answer arrives.
            txtmeal = (TextView)FindViewById(Resource.Id.txtmealtk);
            Remarkx = (TextView)FindViewById(Resource.Id.txrmark);
            WebService webService = new WebService();

            // TryParse accepts "2" or "-1" but rejects "", "2.5" and "two", so zero and negative
            // counts still reach the service.
            if (int.TryParse(txtmeal.Text, out mealqty))
            {
                if (cls.Getconectivity()==1)
                {
                    webService.CanteenMealAsync(email, menuItem, mealqty, Remarkx.Text);
                webService.CanteenMealCompleted += new finaltest1.andservice.CanteenMealCompletedEventHandler(MealsubmitCompleted);
                }
               
            else
            {
                Toast.MakeText(this, "Internet Connection No Available In Your Device !", ToastLength.Short).Show();
            }
            }
            else
            {
                Toast.MakeText(this, "Please Input Meal Quantity !", ToastLength.Long).Show();
            }
           
     
        }

        private void MealsubmitCompleted(object sender, finaltest1.andservice.CanteenMealCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Toast.MakeText(this, e.Error.Message, ToastLength.Long).Show();
                return;
            }
            // The boxes are cleared only after a successful reply; on an error their contents stay
            // so that the user can resubmit.
            Toast.MakeText(this, e.Result.Massage.ToString(), ToastLength.Long).Show();
            txtmeal.Text = "";
            Remarkx.Text = "";
          
        }
        /// <summary>
        /// Only builds a string from the chosen item; the submit handler reads the spinner's
        /// current selection on its own.
        /// </summary>
        private void spn_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;

            string toast = string.Format("The planet is {0}", spinner.GetItemAtPosition(e.Position));
        }
    }
}
