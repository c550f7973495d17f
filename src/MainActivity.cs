using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace SCODIAC
{
    /// <summary>
    /// The app's start. It loads the saved tool paint, then offers a photo from the camera or an
    /// image from the gallery; either picture is fitted to the display and MetodChooser opens.
    /// </summary>
    [Activity(Label = "Scodiac", MainLauncher = true)]
    public class MainActivity : Activity
    {
        private const int CameraRequest = 0;
        private const int GalleryRequest = 1;

        private Button camera, gallery;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                // Every view saves its width and colour choice in "Userinfo"; 7 is the middle width
                // and 0 keeps the default colour of a new Paint.
                ISharedPreferences pref = Application.Context.GetSharedPreferences("Userinfo", FileCreationMode.Private);
                Tools.Start(pref.GetInt("Line", 7), pref.GetInt("Color", 0));

                SetContentView(Resource.Layout.activity_main);

                camera = FindViewById<Button>(Resource.Id.Camera);
                gallery = FindViewById<Button>(Resource.Id.Gallery);

                camera.Click += Camera;
                gallery.Click += Gallery;
            }
            catch (Exception ex)
            {
                Error(ex);
            }
        }

        /// <summary>
        /// The camera writes its photo into Tools._file, a new file in Tools._dir.
        /// </summary>
        public void Camera(object sender, EventArgs eventArgs)
        {
            try
            {
                Tools._dir = new Java.IO.File(Android.OS.Environment.ExternalStorageDirectory + Java.IO.File.Separator + "SCODIAC");
                if (!Tools._dir.Exists())
                {
                    Tools._dir.Mkdirs();
                }
                Tools._file = new Java.IO.File(Tools._dir, "SCODIAC_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".jpg");

                Intent intent = new Intent(MediaStore.ActionImageCapture);
                intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(Tools._file));
                StartActivityForResult(intent, CameraRequest);
            }
            catch (Exception ex)
            {
                Error(ex);
            }
        }

        public void Gallery(object sender, EventArgs eventArgs)
        {
            try
            {
                Intent intent = new Intent(Intent.ActionPick);
                intent.SetType("image/*");
                StartActivityForResult(intent, GalleryRequest);
            }
            catch (Exception ex)
            {
                Error(ex);
            }
        }

        /// <summary>
        /// A cancelled request stays here. Otherwise the picture is decoded, fitted to the display
        /// and stored for the views, and MetodChooser opens.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode != Result.Ok)
            {
                return;
            }
            try
            {
                Bitmap picture;
                if (requestCode == CameraRequest)
                {
                    picture = BitmapFactory.DecodeFile(Tools._file.Path);
                }
                else
                {
                    using (System.IO.Stream stream = ContentResolver.OpenInputStream(data.Data))
                    {
                        picture = BitmapFactory.DecodeStream(stream);
                    }
                }

                // Every view draws the picture unscaled at 0,0, so it is fitted to the display
                // here, keeping its proportions so that the measured angles stay true.
                DisplayMetrics metrics = Resources.DisplayMetrics;
                double scale = Math.Min((double)metrics.WidthPixels / picture.Width, (double)metrics.HeightPixels / picture.Height);
                picture = Bitmap.CreateScaledBitmap(picture, Convert.ToInt32(picture.Width * scale), Convert.ToInt32(picture.Height * scale), true);

                if (requestCode == CameraRequest)
                {
                    Tools.Cameramap = picture;
                    Tools.st = true;
                }
                else
                {
                    Tools.Loadmap = picture;
                    Tools.st = false;
                }
                StartActivity(typeof(MetodChooser));
            }
            catch (Exception ex)
            {
                Error(ex);
            }
        }

        /// <summary>
        /// The same dialog as MetodChooser's; confirming starts MainActivity afresh.
        /// </summary>
        private void Error(Exception ex)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("Error, please contact developer");
            alert.SetMessage(ex.Message);
            alert.SetPositiveButton("Ok", (senderAlert, args) =>
            {
                StartActivity(typeof(MainActivity));
            });
            alert.Create().Show();
        }
    }
}
