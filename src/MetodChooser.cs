/*
 * Shows a full-screen menu of eight buttons, each sized to one eighth of the display height. Each
 * click replaces the activity's whole content with a different custom view, built with this
 * activity as its context. OnCreate must inflate the layout before it looks up the buttons,
 * because the button fields come from that layout and are used only there. If setup fails, an
 * alert with the exception message appears and its Ok starts MainActivity. If building a view
 * fails, the Ok starts a fresh MetodChooser instead.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace SCODIAC
{
    /// <summary>
    /// Uses the light theme with no title bar in fullscreen, so the display height below is not
    /// reduced by a title bar.
    /// </summary>
    [Activity(Label = "Scodiac", Theme = "@android:style/Theme.Light.NoTitleBar.Fullscreen")]
    public class MetodChooser : Activity
    {
        /// <summary>
        /// Filled from the inflated layout in OnCreate and wired to M1 through M8 in matching
        /// order.
        /// </summary>
        private Button b1, b2, b3, b4, b5, b6, b7, b8;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                // The base call sits inside the try, so an exception from it also ends in the
                // error alert rather than escaping OnCreate.
                base.OnCreate(savedInstanceState);

                DisplayMetrics metrics = Resources.DisplayMetrics;
                // The full display height in pixels, divided below among the eight buttons.
                int height = metrics.HeightPixels;
                int width = metrics.WidthPixels;

                // Must come before FindViewById; without an inflated layout the lookups return
                // null and the first height assignment throws, which the catch turns into the
                // error alert.
                SetContentView(Resource.Layout.activity_metod_chooser);

                b1 = FindViewById<Button>(Resource.Id.M1);
                b2 = FindViewById<Button>(Resource.Id.M2);
                b3 = FindViewById<Button>(Resource.Id.M3);
                b4 = FindViewById<Button>(Resource.Id.M4);
                b5 = FindViewById<Button>(Resource.Id.M5);
                b6 = FindViewById<Button>(Resource.Id.M6);
                b7 = FindViewById<Button>(Resource.Id.M7);
                b8 = FindViewById<Button>(Resource.Id.M8);

                // Divides by 8d so the quotient stays fractional, and Convert.ToInt32 rounds to
                // the nearest integer, halves to even: 1920 gives 240, 1012 gives 126.5 and then
                // 126. The layout parameters are changed before the first layout pass.
                b1.LayoutParameters.Height = Convert.ToInt32(height / 8d);
                b2.LayoutParameters.Height = Convert.ToInt32(height / 8d);
                b3.LayoutParameters.Height = Convert.ToInt32(height / 8d);
                b4.LayoutParameters.Height = Convert.ToInt32(height / 8d);
                b5.LayoutParameters.Height = Convert.ToInt32(height / 8d);
                b6.LayoutParameters.Height = Convert.ToInt32(height / 8d);
                b7.LayoutParameters.Height = Convert.ToInt32(height / 8d);
                b8.LayoutParameters.Height = Convert.ToInt32(height / 8d);

                // Button bN is wired to MN, so the order of buttons in the layout decides which
                // view each one opens.
                b1.Click += M1;
                b2.Click += M2;
                b3.Click += M3;
                b4.Click += M4;
                b5.Click += M5;
                b6.Click += M6;
                b7.Click += M7;
                b8.Click += M8;

            }
            catch (Exception ex)
            {
                // The alert shows only ex.Message. Its Ok starts MainActivity, and this activity
                // is not finished here.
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

        /// <summary>
        /// Replaces the whole content, button menu included, with a new view. The activity itself
        /// does not change, so the menu buttons are no longer on screen.
        /// </summary>
        public void M1(object sender, EventArgs eventArgs)
        {
            try
            {
                SetContentView(new _1_Cobb_s_angle(this));
            }
            catch (Exception ex)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Error, please contact developer");
                alert.SetMessage(ex.Message);
                alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    // Starts a new MetodChooser, whose OnCreate rebuilds the button menu. The
                    // current instance is not finished.
                    StartActivity(typeof(MetodChooser));
                });
                alert.Create().Show();
            }
        }
        /// <summary>
        /// Follows the same pattern as M1 for the second button, with the same error path back to a
        /// new chooser.
        /// </summary>
        public void M2(object sender, EventArgs eventArgs)
        {
            try
            {
                SetContentView(new _2_Verbetal_rotation_acc_to_Cerny(this));
            }
            catch (Exception ex)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Error, please contact developer");
                alert.SetMessage(ex.Message);
                alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    StartActivity(typeof(MetodChooser));
                });
                alert.Create().Show();
            }
        }
        /// <summary>
        /// Opens the view for the third button. A failure in its constructor is reported through
        /// the alert.
        /// </summary>
        public void M3(object sender, EventArgs eventArgs)
        {
            try
            {
                SetContentView(new _3_Pelvic_rotation_acc_to_Cerny_xray(this));
            }
            catch (Exception ex)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Error, please contact developer");
                alert.SetMessage(ex.Message);
                alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    StartActivity(typeof(MetodChooser));
                });
                alert.Create().Show();
            }
        }
        /// <summary>
        /// Opens the view for the fourth button in place of the menu.
        /// </summary>
        public void M4(object sender, EventArgs eventArgs)
        {
            try
            {
                SetContentView(new _4_ATSI_POTSI(this));
            }
            catch (Exception ex)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Error, please contact developer");
                alert.SetMessage(ex.Message);
                alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    StartActivity(typeof(MetodChooser));
                });
                alert.Create().Show();
            }
        }
        /// <summary>
        /// Opens the view for the fifth button in place of the menu.
        /// </summary>
        public void M5(object sender, EventArgs eventArgs)
        {
            try
            {
                SetContentView(new _5_Sagital_measurement_acc_to_Stolinsky(this));
            }
            catch (Exception ex)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Error, please contact developer");
                alert.SetMessage(ex.Message);
                alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    StartActivity(typeof(MetodChooser));
                });
                alert.Create().Show();
            }
        }
        /// <summary>
        /// Opens the view for the sixth button in place of the menu.
        /// </summary>
        public void M6(object sender, EventArgs eventArgs)
        {
            try
            {
                SetContentView(new _6_Pelvic_rotation_acc_to_Cerny_photograph(this));
            }
            catch (Exception ex)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Error, please contact developer");
                alert.SetMessage(ex.Message);
                alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    StartActivity(typeof(MetodChooser));
                });
                alert.Create().Show();
            }
        }
        /// <summary>
        /// Opens CephalicIndexView for the seventh button, built with this activity as context.
        /// </summary>
        public void M7(object sender, EventArgs eventArgs)
        {
            try
            {
                SetContentView(new CephalicIndexView(this));
            }
            catch (Exception ex)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Error, please contact developer");
                alert.SetMessage(ex.Message);
                alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    StartActivity(typeof(MetodChooser));
                });
                alert.Create().Show();
            }
        }
        /// <summary>
        /// Opens the view for the eighth and last button. Its Ok on error also starts a new
        /// chooser.
        /// </summary>
        public void M8(object sender, EventArgs eventArgs)
        {
            try
            {
                SetContentView(new _8_Common_angles(this));
            }
            catch (Exception ex)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Error, please contact developer");
                alert.SetMessage(ex.Message);
                alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    StartActivity(typeof(MetodChooser));
                });
                alert.Create().Show();
            }
        }
    }
}
