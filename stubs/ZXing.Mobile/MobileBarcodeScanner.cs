// Stand-in for ZXing.Net.Mobile's camera scanner, which is not served: the camera is one line of the
// phone's input naming an image file, decoded with ZXing.Net; an empty line is a cancelled scan.
using System.Drawing;
using System.Threading.Tasks;
using Android;
using Android.App;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanner
    {
        public bool UseCustomOverlay;
        public string TopText;

        public static void Initialize(Application app) { }

        public Task<Result> Scan()
        {
            AndroidHost.Out.WriteLine("camera: image file to scan (empty line: cancel)");
            var file = AndroidHost.In.ReadLine();
            if (string.IsNullOrEmpty(file))
                return Task.FromResult<Result>(null);
            using (var image = new Bitmap(file))
                return Task.FromResult(new BarcodeReader().Decode(image));
        }
    }
}
