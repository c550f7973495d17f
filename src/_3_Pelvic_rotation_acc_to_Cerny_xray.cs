/*
 * A full-screen Android view lets the user place four vertical lines over a stored image and shows
 * an angle derived from their horizontal spacing, labelled as pelvic rotation. OnDraw sets up all
 * sizes from the canvas on its first call. On every call it paints the background bitmap, the
 * bottom panel, the lines, their icons, the colour and stroke choosers and the text, and it calls
 * Angles to refresh alpha from sx1..sx4. OnTouchEvent works on the same fields. A press selects a
 * line, opens or closes a chooser, or picks a chooser option. A move shifts the selected line
 * sideways, and a release clears the selection and triggers the redraw. Colour and stroke picks
 * change the shared Tools paints and are also saved to preferences.
 */
using System;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using Android.Net;
using Android.Graphics.Drawables;
using String = System.String;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using static Android.Icu.Text.Transliterator;
using File = Java.IO.File;
using System.IO;
using static Android.Graphics.Bitmap;
using Android.Provider;
using Android.Runtime;
using EmailAttachments = Xamarin.Essentials.EmailAttachment;
using EmailMessage = Xamarin.Essentials.EmailMessage;

namespace SCODIAC
{
    public class _3_Pelvic_rotation_acc_to_Cerny_xray : View
    {
        /// <summary>
        /// Drawable shown over the bottom-right chooser square; it is loaded once in the
        /// constructor and given its bounds on every draw.
        /// </summary>
        Drawable color_ch;
        /// <summary>
        /// Sentinel for "no tracked pointer"; Cancel sets the active pointer back to it.
        /// </summary>
        private static readonly int InvalidPointerId = -1;

        private float _lastTouchX;
        private float _lastTouchY;

        private float _posX;
        private float _posY;

        /// <summary>
        /// Id of the pointer whose movement drags a line. It is taken on Down and handed over to
        /// the other finger on PointerUp.
        /// </summary>
        private int _activePointerId = InvalidPointerId;

        /// <summary>
        /// Which line is being dragged: 1 to 4 for sx1..sx4, 0 for none. It is set on Down, read on
        /// Move, and cleared on Up and Cancel.
        /// </summary>
        int ss;

        int sx1;
        int sx2;
        int sx3;
        int sx4;
        int sx5;
        int sx6;

        /// <summary>
        /// Vertical reference of each line icon. OnDraw sets it once to 70% of the height and no
        /// touch code changes it.
        /// </summary>
        int sy1;
        int sy2;
        int sy3;
        int sy4;
        int sy5;
        int sy6;

        /// <summary>
        /// Top-left corner of the bottom-right square of side ci that holds the colour toggle. The
        /// stroke toggle is the square to its left, and each chooser's options stack upward from it
        /// in cells of height ci.
        /// </summary>
        int cx;
        int cy;
        int height;
        int width;
        int iconx;
        /// <summary>
        /// Icon height, a twentieth of the canvas height; iconx is three times that. Both are fixed
        /// on the first draw.
        /// </summary>
        int icony;
        int thirdx;
        int thirdy;
        int halfx;
        int halfy;
        /// <summary>
        /// Side of a chooser cell: 10% of the canvas height, rounded by Convert.ToInt32.
        /// </summary>
        int ci;

        /// <summary>
        /// Scratch values for Angles: the two line spacings, which are then reshaped in place into
        /// the opposite and adjacent sides of the angle.
        /// </summary>
        double x;
        double y;
        /// <summary>
        /// Last computed angle in degrees, rounded to one decimal. OnDraw prints it.
        /// </summary>
        double alpha;

        /// <summary>
        /// True until the first OnDraw has computed the layout. Later size changes do not recompute
        /// it.
        /// </summary>
        bool start = true;
        /// <summary>
        /// Open flags for the stroke and colour choosers. Every branch that sets one to true sets
        /// the other to false, so at most one panel is open at a time.
        /// </summary>
        bool ChooseS;
        bool ChooseC;

        /// <summary>
        /// Preferences store where the chosen colour index ("Color") and line setting ("Line") are
        /// written.
        /// </summary>
        private ISharedPreferences pref = Application.Context.GetSharedPreferences("Userinfo", FileCreationMode.Private);

        public _3_Pelvic_rotation_acc_to_Cerny_xray(Context context) : base(context)
        {
            // Loaded once per view; OnDraw only resizes and paints it.
            color_ch = context.Resources.GetDrawable(Resource.Drawable.color_chooser3);
        }

        /// <summary>
        /// Handles one touch stream. Down hit-tests in a fixed order, and the first matching region
        /// wins. Move drags the selected line horizontally. Up ends the drag and redraws. Down
        /// changes state but does not invalidate, so chooser changes appear on the next redraw.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent ev)
        {
            MotionEventActions action = ev.Action & MotionEventActions.Mask;
            File directoryPath = new File(Android.OS.Environment.ExternalStorageDirectory + File.Separator + "SCODIAC");
            string path = System.IO.Path.Combine(directoryPath.ToString(), "ScodiacSettings_Stroke.txt");
            string path2 = System.IO.Path.Combine(directoryPath.ToString(), "ScodiacSettings_Color.txt");

            switch (action)
            {
                case MotionEventActions.Down:
                    {
                        _lastTouchX = ev.GetX();
                        _lastTouchY = ev.GetY();
                        // Pointer index 0 on Down is the first finger, and Move then follows this
                        // id.
                        _activePointerId = ev.GetPointerId(0);

                        // Open-colour-panel options are tested before the lines and toggles. While
                        // the panel is open, a tap in one of its cells picks a colour even if a
                        // line's grab area overlaps it. Cell k spans y from cy - k*ci to cy -
                        // (k-1)*ci, so option 1 sits just above the toggle.
                        if (_lastTouchX > cx && _lastTouchX < cx + ci && _lastTouchY > cy - ci && _lastTouchY < cy && ChooseC == true)
                        {
                            try
                            {
                                ISharedPreferencesEditor editor = pref.Edit();
                                // Apply saves the index without blocking the UI thread. The colour
                                // itself is set on the shared paints right below.
                                editor.PutInt("Color", 1);
                                editor.Apply();
                                // ToolP paints the lines and TextP the text, so both switch to the
                                // picked colour together. Schooser is also drawn with ToolP's
                                // colour.
                                Tools.ToolP.Color = Tools.C1.Color;
                                Tools.TextP.Color = Tools.C1.Color;
                                // Any successful pick closes both panels.
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else if (_lastTouchX > cx && _lastTouchX < cx + ci && _lastTouchY > cy - 2 * ci && _lastTouchY < cy - ci && ChooseC == true)
                        {
                            try
                            {
                                ISharedPreferencesEditor editor = pref.Edit();
                                editor.PutInt("Color", 2);
                                editor.Apply();
                                Tools.ToolP.Color = Tools.C2.Color;
                                Tools.TextP.Color = Tools.C2.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else if (_lastTouchX > cx && _lastTouchX < cx + ci && _lastTouchY > cy - 3 * ci && _lastTouchY < cy - 2 * ci && ChooseC == true)
                        {
                            try
                            {
                                ISharedPreferencesEditor editor = pref.Edit();
                                editor.PutInt("Color", 3);
                                editor.Apply();
                                Tools.ToolP.Color = Tools.C3.Color;
                                Tools.TextP.Color = Tools.C3.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else if (_lastTouchX > cx && _lastTouchX < cx + ci && _lastTouchY > cy - 4 * ci && _lastTouchY < cy - 3 * ci && ChooseC == true)
                        {
                            try
                            {
                                ISharedPreferencesEditor editor = pref.Edit();
                                editor.PutInt("Color", 4);
                                editor.Apply();
                                Tools.ToolP.Color = Tools.C4.Color;
                                Tools.TextP.Color = Tools.C4.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else if (_lastTouchX > cx && _lastTouchX < cx + ci && _lastTouchY > cy - 5 * ci && _lastTouchY < cy - 4 * ci && ChooseC == true)
                        {
                            try
                            {
                                ISharedPreferencesEditor editor = pref.Edit();
                                editor.PutInt("Color", 5);
                                editor.Apply();
                                Tools.ToolP.Color = Tools.C5.Color;
                                Tools.TextP.Color = Tools.C5.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else if (_lastTouchX > cx && _lastTouchX < cx + ci && _lastTouchY > cy - 6 * ci && _lastTouchY < cy - 5 * ci && ChooseC == true)
                        {
                            try
                            {
                                ISharedPreferencesEditor editor = pref.Edit();
                                editor.PutInt("Color", 6);
                                editor.Apply();
                                Tools.ToolP.Color = Tools.C6.Color;
                                Tools.TextP.Color = Tools.C6.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else if (_lastTouchX > cx - ci && _lastTouchX < cx && _lastTouchY > cy - ci && _lastTouchY < cy && ChooseS == true)
                        {
                            try
                            {
                                // Stroke cells stack upward like the colour cells: the lowest
                                // gives L3, the next L2 and the top one L1, each saved under
                                // "Line" with its own value.
                                Tools.ToolP.StrokeWidth = Tools.L3.StrokeWidth;
                                ISharedPreferencesEditor editor = pref.Edit();
                                // The stored value is written as given; the width applied now
                                // comes from the Tools paint above.
                                editor.PutInt("Line", 10);
                                editor.Apply();
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else if (_lastTouchX > cx - ci && _lastTouchX < cx && _lastTouchY > cy - 2 * ci && _lastTouchY < cy - ci && ChooseS == true)
                        {
                            try
                            {
                                Tools.ToolP.StrokeWidth = Tools.L2.StrokeWidth;
                                ISharedPreferencesEditor editor = pref.Edit();
                                editor.PutInt("Line", 7);
                                editor.Apply();
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else if (_lastTouchX > cx - ci && _lastTouchX < cx && _lastTouchY > cy - 3 * ci && _lastTouchY < cy - 2 * ci && ChooseS == true)
                        {
                            try
                            {
                                Tools.ToolP.StrokeWidth = Tools.L1.StrokeWidth;
                                ISharedPreferencesEditor editor = pref.Edit();
                                editor.PutInt("Line", 4);
                                editor.Apply();
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else if (_lastTouchX > sx1 && _lastTouchX < sx1 + icony && _lastTouchY > sy1 + 4 * thirdx && _lastTouchY < sy1 + 8 * thirdx)
                        {
                            // Grab areas are icony wide from sx and lie below the icon reference,
                            // from sy + 4*thirdx to sy + 8*thirdx. With a height of 2000: icony is
                            // 100, thirdx is 50 and sy is 1400, so the area spans y 1600 to 1800.
                            // Picking a line leaves the chooser flags unchanged.
                            ss = 1;
                        }
                        else if (_lastTouchX > sx2 && _lastTouchX < sx2 + icony && _lastTouchY > sy2 + 4 * thirdx && _lastTouchY < sy2 + 8 * thirdx)
                        {
                            ss = 2;
                        }
                        else if (_lastTouchX > sx3 && _lastTouchX < sx3 + icony && _lastTouchY > sy3 + 4 * thirdx && _lastTouchY < sy3 + 8 * thirdx)
                        {
                            ss = 3;
                        }
                        else if (_lastTouchX > sx4 && _lastTouchX < sx4 + icony && _lastTouchY > sy4 + 4 * thirdx && _lastTouchY < sy4 + 8 * thirdx)
                        {
                            ss = 4;
                        }
                        else if (_lastTouchX > cx && _lastTouchX < cx + ci && _lastTouchY > cy && _lastTouchY < cy + ci)
                        {
                            // The colour toggle switches its own panel open or shut and always
                            // closes the stroke panel.
                            if (ChooseC == false)
                            {
                                ChooseC = true;
                                ChooseS = false;
                            }
                            else
                            {
                                ChooseC = false;
                                ChooseS = false;
                            }
                        }
                        else if (_lastTouchX > cx - ci && _lastTouchX < cx && _lastTouchY > cy && _lastTouchY < cy + ci)
                        {
                            if (ChooseS == false)
                            {
                                // Opening the stroke panel closes the colour panel.
                                ChooseC = false;
                                ChooseS = true;
                            }
                            else
                            {
                                ChooseC = false;
                                ChooseS = false;
                            }
                        }
                        else
                        {
                            // A press anywhere else closes both panels.
                            ChooseC = false;
                            ChooseS = false;
                        }

                        break;
                    }

                case MotionEventActions.Up:
                    // Clearing ss stops any drag, and Invalidate redraws the lines and the new
                    // angle along with any chooser change made on Down.
                    ss = 0;
                    Invalidate();
                    break;

                case MotionEventActions.Move:
                    {
                        // The position comes from the tracked pointer, not from index 0, so a
                        // second finger does not move the line.
                        var pointerIndex = ev.FindPointerIndex(_activePointerId);
                        var x = ev.GetX(pointerIndex);
                        var y = ev.GetY(pointerIndex);

                        var dx = x - _lastTouchX;
                        var dy = y - _lastTouchY;

                        // Only the x coordinate changes. The markers stay vertical lines, and
                        // their y (sy1..sy4) is never changed after layout. The (int) cast cuts
                        // off the fractional part of each step and leaves it for the next.
                        if (ss == 1)
                        {
                            sx1 = sx1 + (int)dx;
                        }
                        if (ss == 2)
                        {
                            sx2 = sx2 + (int)dx;
                        }
                        if (ss == 3)
                        {
                            sx3 = sx3 + (int)dx;
                        }
                        if (ss == 4)
                        {
                            sx4 = sx4 + (int)dx;
                        }

                        _posX += dx;
                        _posY += dy;

                        Invalidate();

                        // The last position advances by the whole pixels applied, so dx is the
                        // step since the previous event, and not since Down, with its fraction.
                        _lastTouchX += (int)dx;
                        _lastTouchY += (int)dy;

                        break;
                    }

                case MotionEventActions.Cancel:
                    {
                        // Cancel resets tracking and the drag but does not redraw.
                        _activePointerId = InvalidPointerId;
                        ss = 0;
                        break;
                    }

                case MotionEventActions.PointerUp:
                    {
                        // Reads the index of the finger that lifted from the action's
                        // pointer-index bits.
                        var pointerIndex = ((int)ev.Action & (int)MotionEventActions.PointerIndexMask) >> (int)MotionEventActions.PointerIndexShift;
                        var pointerId = ev.GetPointerId(pointerIndex);

                        if (pointerId == _activePointerId)
                        {
                            // This was our active pointer going up. Choose a new
                            // active pointer and adjust accordingly.
                            var newPointerIndex = pointerIndex == 0 ? 1 : 0;
                            // Resetting the last position to the remaining finger keeps the next
                            // Move delta from jumping by the distance between the two fingers.
                            _lastTouchX = ev.GetX(newPointerIndex);
                            _lastTouchY = ev.GetY(newPointerIndex);
                            _activePointerId = ev.GetPointerId(newPointerIndex);
                        }

                        break;
                    }
            }

            // Returning true for every event keeps this view receiving the Move and Up events that
            // follow a Down.
            return true;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            try
            {
                // Layout needs the real canvas size, which is only known during drawing, so it is
                // done once here and not in the constructor.
                if (start == true)
                {
                    DisplayMetrics displaymetrics = Resources.DisplayMetrics;

                    height = canvas.Height;
                    width = canvas.Width;

                    // Example with a 1000×2000 canvas: icony is 100, iconx is 300, halfx is 150,
                    // halfy is 50, thirdx is 50, thirdy is 16, ci is 200, cx is 800 and cy is
                    // 1800.
                    icony = height / 20;
                    iconx = icony * 3;
                    halfx = iconx / 2;
                    halfy = icony / 2;
                    // With the 1/6 and 1/2 integer divisions, thirdx equals halfy when icony is
                    // even, so each line runs through the middle of its grab area.
                    thirdx = iconx / 6;
                    thirdy = icony / 6;
                    ci = Convert.ToInt32(height * 0.1);
                    cy = height - ci;
                    cx = width - ci;

                    // Integer division comes first. A height of 2005 gives 200 * 7 = 1400, not
                    // 1403.
                    sy1 = height / 10 * 7;
                    sy2 = height / 10 * 7;
                    sy3 = height / 10 * 7;
                    sy4 = height / 10 * 7;

                    // Lines start at 1/5, 2/5, 3/5 and 4/5 of the width. Each sx is shifted left
                    // by halfy so the line, at sx + thirdx, falls on that fraction. For a width of
                    // 1000: sx1 is 150, sx2 is 350, sx3 is 550 and sx4 is 750. Both spacings are
                    // then 200, so the angle starts at 0.
                    sx1 = width / 5 - halfy;
                    sx2 = width / 5 * 2 - halfy;
                    sx3 = width / 5 * 3 - halfy;
                    sx4 = width / 5 * 4 - halfy;

                    start = false;
                }

                // Tools.st selects which shared bitmap is the background. It is drawn unscaled at
                // the top-left corner.
                if (Tools.st == true)
                {
                    canvas.DrawBitmap(Tools.Cameramap, 0, 0, null);
                }
                else if (Tools.st == false)
                {
                    canvas.DrawBitmap(Tools.Loadmap, 0, 0, null);
                }

                // The angle is recomputed on every draw, so the printed value always matches the
                // line positions being painted.
                Angles();

                // The coloured band starts slightly higher than the light band drawn over it. Only
                // a thin strip (0.003 of the height) of Tools.C stays visible as a top border.
                canvas.DrawRect(0, height - (height * 0.115f), width, height, Tools.C);
                canvas.DrawRect(0, height - (height * 0.112f), width, height, Tools.Panel);

                // Each line runs from just below its icon reference (sy + thirdx) straight up to
                // the top edge, at x = sx + thirdx.
                canvas.DrawLine(sx1 + thirdx, sy1 + thirdx, sx1 + thirdx, 0, Tools.ToolP);
                canvas.DrawLine(sx2 + thirdx, sy2 + thirdx, sx2 + thirdx, 0, Tools.ToolP);
                canvas.DrawLine(sx3 + thirdx, sy3 + thirdx, sx3 + thirdx, 0, Tools.ToolP);
                canvas.DrawLine(sx4 + thirdx, sy4 + thirdx, sx4 + thirdx, 0, Tools.ToolP);

                // Marker icons that show the tool used for every line
                Tools.ToolD(canvas, sx1, sy1, halfy, icony, iconx);
                // The icons are drawn after the lines so they sit on top of them.
                Tools.ToolD(canvas, sx2, sy2, halfy, icony, iconx);
                Tools.ToolD(canvas, sx3, sy3, halfy, icony, iconx);
                Tools.ToolD(canvas, sx4, sy4, halfy, icony, iconx);
               
                // These are the choosers for the color and linestroke
                Tools.Cchooser(canvas, height, width, ci, ChooseC);
                // Chooser drawing receives the open flags, so an open panel appears on the draw
                // after the toggle.
                Tools.Schooser(canvas, height, width, ci, Tools.ToolP.Color, ChooseS);

                canvas.DrawText("Pelvic rotation(x-ray)", halfy, height - Convert.ToInt32(height * 0.065f), Tools.TextBlack);
                // alpha is printed as formatted by double.ToString, already rounded to one decimal
                // by Angles.
                canvas.DrawText("rotation = " + alpha.ToString() + "°", halfy, height - Convert.ToInt32(height * 0.025f), Tools.TextBlack);
                
                // The drawable's square is the ci-wide square at cx, raised by 0.75% of the
                // height. For a height of 2000 it spans y 1785 to 1985 instead of 1800 to 2000.
                color_ch.SetBounds(width - Convert.ToInt32(height * 0.1f),height - Convert.ToInt32(height * 0.1075f), width, height - Convert.ToInt32(height * 0.0075f));
                color_ch.Draw(canvas);
            }
            catch (Exception o)
            {
                // Any exception while drawing, such as a missing background bitmap, shows a dialog
                // with the exception message.
                var error = new AlertDialog.Builder(Context);

                error.SetTitle("Error loading image, restart app");
                error.SetMessage(o.Message);
                error.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    // Pressing Ok starts MainActivity through this view's context.
                    StartActivity(typeof(MainActivity));
                });

                error.Create().Show();
            }
        }

        public void Angles()
        {
            try
            {
                // halfy cancels out, so x is sx2 - sx1 and y is sx4 - sx3: the gap between the
                // first pair of lines and the gap between the second pair.
                x = sx2 + halfy - (sx1 + halfy);
                y = sx4 + halfy - (sx3 + halfy);

                // The smaller gap m and the larger gap M give alpha = atan((M - m) / (2m)).
                // Example: x = 200 and y = 100 give 100 / 200, atan(0.5) = 26.565°, printed as
                // 26.6. Equal gaps give 0.
                if (x >= y)
                {
                    x = x - y;
                    y = 2 * y;

                    if (y != 0)
                    {
                        // Abs makes the result non-negative when a gap is negative because lines
                        // were dragged past each other.
                        alpha = Math.Atan(Math.Abs(x / y));
                    }
                    else
                    {
                        alpha = 0;
                    }
                    // Converts radians to degrees. A zero denominator was already mapped to 0
                    // above.
                    alpha = alpha * 180;
                    alpha = alpha / Math.PI;
                    // Rounds to one decimal with the default banker's rounding of Math.Round.
                    alpha = Math.Round(alpha, 1);
                }
                else
                {
                    // Mirror branch for when the second gap is larger: the opposite side becomes y
                    // - x and the adjacent side twice the smaller gap x.
                    y = y - x;
                    x = 2 * x;

                    if (x != 0)
                    {
                        // Same arctangent as the other branch, with the roles of the two gaps
                        // swapped, so swapping which pair has the larger gap gives the same angle.
                        alpha = Math.Atan(Math.Abs(y / x));
                    }
                    else
                    {
                        alpha = 0;
                    }
                    alpha = alpha * 180;
                    alpha = alpha / Math.PI;

                    alpha = Math.Round(alpha, 1);
                }
            }
            catch (Exception)
            {
                // Any exception here sends the user to MetodChooser.
                StartActivity(typeof(MetodChooser));
            }
        }

        private void StartActivity(Type type)
        {
            // A View cannot start activities itself, so the call goes through its Context.
            Context.StartActivity(type);
        }
    }
}
