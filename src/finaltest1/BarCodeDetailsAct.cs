/*
 * Looks up an asset by the barcode text passed in MyData and shows its details. OnCreate sets the
 * layout and starts WebService.BrCodeScanAsync, and barcodeComp handles the answer: it finds the
 * text views again by id, fills them when the result's CheckAsset is "1", and otherwise shows the
 * service's msg as a toast. A call error is shown as a toast before the result is read.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using BLLClass;
using Android.Content;
using finaltest1.andservice;

namespace finaltest1
{
    [Activity(Label = "BarCodeDetailsAct")]
    public class BarCodeDetailsAct : Activity
    {
        string barcode;

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate (savedInstanceState);

            SetContentView(Resource.Layout.BarcodeDetailsLayout);

            TextView txtAID = FindViewById<TextView>(Resource.Id.textViewAID_BarDetails);
            TextView txtANAME = FindViewById<TextView>(Resource.Id.textViewANAME_BarDetails);
            TextView txtTYPE = FindViewById<TextView>(Resource.Id.textViewTYPE_BarDetails);
            TextView txtCOUNTRYM = FindViewById<TextView>(Resource.Id.textViewCOUNTRYM_BarDetails);
            TextView txtSUPPLIER = FindViewById<TextView>(Resource.Id.textViewSUPPLIER_BarDetails);
            TextView txtDEPATRMENT = FindViewById<TextView>(Resource.Id.textViewDEPATrement_BarDetails);
            TextView txtUNIT = FindViewById<TextView>(Resource.Id.textViewUNIT_BarDetails);
            TextView txtCOST = FindViewById<TextView>(Resource.Id.textViewCOST_BarDetails);
            TextView txtLIFETIME = FindViewById<TextView>(Resource.Id.textViewLIFETIME_BarDetails);
            TextView txtBYDATE = FindViewById<TextView>(Resource.Id.textViewBYDATE_BarDetails);
            TextView txtDESCRIPTION = FindViewById<TextView>(Resource.Id.textViewDESCRIPTION_BarDetails);


            // When the extra is missing, the fallback text is sent to the service as the barcode.
            barcode = Intent.GetStringExtra("MyData") ?? "Data not available";

            // A new WebService is made for each lookup, and barcodeComp is tied to that instance's
            // BrCodeScanCompleted event.
            WebService webService = new WebService();
            webService.BrCodeScanAsync(barcode);
            webService.BrCodeScanCompleted += new finaltest1.andservice.BrCodeScanCompletedEventHandler(barcodeComp);

        }
        private void barcodeComp(object sender, finaltest1.andservice.BrCodeScanCompletedEventArgs e)
        {
            var txtAID = FindViewById<TextView>(Resource.Id.textViewAID_BarDetails);
            var txtANAME = FindViewById<TextView>(Resource.Id.textViewANAME_BarDetails);
            var txtTYPE = FindViewById<TextView>(Resource.Id.textViewTYPE_BarDetails);
            var txtCOUNTRYM = FindViewById<TextView>(Resource.Id.textViewCOUNTRYM_BarDetails);
            var txtSUPPLIER = FindViewById<TextView>(Resource.Id.textViewSUPPLIER_BarDetails);
            var txtDEPATRMENT = FindViewById<TextView>(Resource.Id.textViewDEPATrement_BarDetails);
            var txtUNIT = FindViewById<TextView>(Resource.Id.textViewUNIT_BarDetails);
            var txtCOST = FindViewById<TextView>(Resource.Id.textViewCOST_BarDetails);
            var txtLIFETIME = FindViewById<TextView>(Resource.Id.textViewLIFETIME_BarDetails);
            var txtBYDATE = FindViewById<TextView>(Resource.Id.textViewBYDATE_BarDetails);
            var txtDESCRIPTION = FindViewById<TextView>(Resource.Id.textViewDESCRIPTION_BarDetails);
            // Each id here must exist in BarcodeDetailsLayout: a missing view makes FindViewById
            // return null, and the assignment below then throws.
            var txtCATEGORYNAME = FindViewById<TextView>(Resource.Id.textViewCATEGORYNAME_BarDetails);


            // Result is read only after Error has been checked, so a failed call never reaches the
            // asset fields.
            if (e.Error != null)
            {
                Toast.MakeText(this, e.Error.Message, ToastLength.Long).Show();
                return;
            }
            // CheckAsset is compared as the string "1"; any other value, null included, takes the
            // msg branch.
            if (e.Result.CheckAsset == "1")
            {
                txtAID.Text = e.Result.AssetID.ToString();
                txtANAME.Text = e.Result.NameOfAsset.ToString();
                txtTYPE.Text =e.Result.AssetTypeName.ToString();
                txtCOUNTRYM.Text = e.Result.CountryManufacturing.ToString();
                txtSUPPLIER.Text = e.Result.SupplierName.ToString();
                txtDEPATRMENT.Text = e.Result.Depatrment.ToString();
                txtUNIT.Text = e.Result.Unit.ToString();
                txtCOST.Text = e.Result.TotalCost.ToString();
                txtLIFETIME.Text = e.Result.Lifetime.ToString();
                // ByDate is shown as dd-MM-yyyy: two-digit day and month and a four-digit year,
                // separated by hyphens.
                txtBYDATE.Text = string.Format("{0:dd-MM-yyyy}", e.Result.ByDate);
                txtDESCRIPTION.Text = e.Result.DescriptionAsset.ToString();
                txtCATEGORYNAME.Text = e.Result.CategoryName.ToString();
            }
            else
            { 
                // When no asset matches, the detail views keep whatever they held and only the
                // service's msg text is shown.
                Toast.MakeText(this, e.Result.msg.ToString(), ToastLength.Long).Show();
            }

           
           
        }
    }
}
