/*
 * Scans a barcode with the ZXing mobile scanner when the button is pressed. A readable result
 * opens BarCodeDetailsAct with the scanned text in MyData, and a toast then reports either that
 * text or that scanning failed.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using ZXing.Mobile;
using System;
using Android.Content;

namespace finaltest1
{
    [Activity(Label = "BarCodeAct")]
    public class BarCodeAct : Activity
    {
        Button buttonDoScan;

        MobileBarcodeScanner scanner;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);

            scanner = new MobileBarcodeScanner();

            SetContentView(Resource.Layout.BarcodeScanLayout);

            buttonDoScan = FindViewById<Button>(Resource.Id.buttonDoScan);

            buttonDoScan.Click += async (sender, ev) =>
            {
                // Each press builds a fresh scanner, replacing the one made in OnCreate, and
                // MobileBarcodeScanner.Initialize is given the Application before Scan is awaited.
                scanner = new MobileBarcodeScanner();
                scanner.UseCustomOverlay = false;
                scanner.TopText = "Scanning for barcode";

                MobileBarcodeScanner.Initialize(Application);
                ZXing.Result result = await scanner.Scan();
                DisplayResult(result);
            };
        }
        private void DisplayResult(ZXing.Result result)
        {
            
            string message = "";

            // A null result or one with empty text counts as a failure: no details screen opens
            // and only the failure toast is shown.
            if (result != null && !string.IsNullOrEmpty(result.Text))
             {
                message = "Barcode: " + result.Text;
                try
                {
                   
                    var intent = new Intent(this, typeof(BarCodeDetailsAct));
                    intent.PutExtra("MyData", result.Text);
                    this.StartActivity(intent);
                }
                catch
                { }
            }
            else
            {
                message = "Could not scan.";
            }

                // The toast is posted through RunOnUiThread so that it is shown on the UI thread.
                RunOnUiThread(() => 
            {
                    Android.Widget.Toast.MakeText(this, message, Android.Widget.ToastLength.Short).Show();
                });

        }
    }
}
