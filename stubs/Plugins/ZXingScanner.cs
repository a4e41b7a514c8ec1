// Stand-in for ZXing.Net.Mobile.Forms, which no registry here serves: the scanner page takes the
// device camera's frames through Frame and decodes them with ZXing.Net under its options.
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public bool AutoRotate { get; set; }
        public bool UseFrontCameraIfAvailable { get; set; }
        public bool TryHarder { get; set; }
        public List<BarcodeFormat> PossibleFormats { get; set; }
    }
}

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingDefaultOverlay : Grid
    {
        public string TopText { get; set; }
        public string BottomText { get; set; }
#pragma warning disable 67 // the stand-in camera has no flash button
        public event EventHandler FlashButtonClicked;
#pragma warning restore 67
    }

    public class ZXingScannerPage : ContentPage
    {
        readonly MobileBarcodeScanningOptions options;

        public ZXingScannerPage(MobileBarcodeScanningOptions options, View customOverlay)
        {
            this.options = options;
            // Content becomes the overlay alone, with no camera view beneath it, whereas the
            // library's page lays the overlay over its scanner view.
            Content = customOverlay;
        }

        public bool IsTorchOn { get; set; }
        public bool IsScanning { get; set; } = true;
        public event Action<Result> OnScanResult;

        public void Frame(byte[] bgra, int width, int height)
        {
            if (!IsScanning)
                return;
            var reader = new BarcodeReaderGeneric { AutoRotate = options.AutoRotate };
            reader.Options.TryHarder = options.TryHarder;
            reader.Options.PossibleFormats = options.PossibleFormats;
            var result = reader.Decode(new RGBLuminanceSource(bgra, width, height, RGBLuminanceSource.BitmapFormat.BGRA32));
            if (result != null)
                OnScanResult?.Invoke(result);
        }
    }
}
