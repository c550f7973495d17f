/*
 * Shows a background bitmap with eight draggable markers joined by guide lines, and prints a
 * score, ATSI/POTSI, computed from where the markers sit. On its first call only, OnDraw derives
 * marker positions and panel sizes from the canvas. On every call it recomputes the score through
 * Angles, then draws the background, lines, markers, choosers and score text. OnTouchEvent shares
 * the marker coordinates and the two chooser flags with OnDraw: a press picks a colour or stroke
 * from an open chooser, selects a marker to drag, or toggles a chooser, and later moves shift the
 * selected marker. Chosen colour and stroke are saved to shared preferences and set on paints in
 * Tools.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Xamarin.Essentials;
using Environment = Android.OS.Environment;

namespace SCODIAC
{
    /// <summary>
    /// A custom View whose state lives in instance fields; until the first OnDraw sets the layout,
    /// every coordinate is zero, so hit tests compare against zeros.
    /// </summary>
    public class _4_ATSI_POTSI : View
    {
        public _4_ATSI_POTSI(Context context)
            : base(context)
        {
            // Loaded once; OnDraw sets its bounds in the bottom-right corner on every frame, over
            // the square that toggles the colour chooser.
            color_ch = context.Resources.GetDrawable(Resource.Drawable.Icon2);
        }
        readonly Drawable color_ch;
        /// <summary>
        /// True until the first OnDraw has derived the layout from the canvas; the size is not read
        /// again after that, so a later size change keeps the old layout.
        /// </summary>
        private bool start = true;
        float _lastTouchX;
        float _lastTouchY;
        float _posX;
        float _posY;
        /// <summary>
        /// Marker n sits at (sxn, syn); ss is the marker being dragged, 0 for none. cx and cy are
        /// the top-left of the colour toggle and ci is the side of each chooser cell; the other
        /// sizes derive from icony in OnDraw.
        /// </summary>
        int ss, sx1, sx2, sx3, sx4, sx5, sx6, sx7, sx8, sy1, sy2, sy3, sy4, sy5, sy6, sy7, sy8, cx, cy, height, width, iconx, icony, thirdx, thirdy, halfx, halfy, ci;
        /// <summary>
        /// At most one chooser is open: every branch that sets one flag true sets the other false.
        /// </summary>
        bool ChooseS = false, ChooseC = false;
        /// <summary>
        /// x and y hold the differences Angles sets before each ca call; alpha1 to alpha6 are the
        /// six percentage terms and TSI is their sum.
        /// </summary>
        double x, y, z, alpha1, alpha2, alpha3, alpha4, alpha5, alpha6, TSI,s1,s2,s3,s4;
        private static readonly int InvalidPointerId = -1;
        /// <summary>
        /// Id of the pointer that drags the marker; PointerUp hands it to another finger and Cancel
        /// clears it.
        /// </summary>
        int _activePointerId = InvalidPointerId;
        /// <summary>
        /// Preferences file where the chosen colour index, 1 to 6, and the stroke value, 10, 7 or
        /// 4, are saved under the keys Color and Line.
        /// </summary>
        ISharedPreferences pref = Application.Context.GetSharedPreferences("Userinfo", FileCreationMode.Private);

        /// <summary>
        /// Always returns true, so the view keeps getting the Move and Up events of each gesture
        /// that begins on it.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent ev)
        {
            var action = ev.Action;
            // Masking removes the pointer-index bits, so a lift of any secondary finger matches
            // PointerUp.
            MotionEventActions actions = action & MotionEventActions.Mask;
            string Filep = Environment.ExternalStorageDirectory + Java.IO.File.Separator + "SCODIAC";
            string stroke = System.IO.Path.Combine(Filep, "ScodiacSettings_Stroke.txt");
            string color = System.IO.Path.Combine(Filep, "ScodiacSettings_Color.txt");

            switch (actions)
            {
                // Hit tests run in a fixed order and the first match wins: cells of an open
                // chooser, then the eight markers, then the two chooser toggles; a press anywhere
                // else closes both choosers. Down does not redraw, so the new state shows when Up
                // invalidates.
                case MotionEventActions.Down:
                    _lastTouchX = ev.GetX();
                    _lastTouchY = ev.GetY();
                    _activePointerId = ev.GetPointerId(0);
                    // Colour cells stack upward from the toggle in the column cx to cx + ci, and
                    // cell k spans cy - k*ci to cy - (k-1)*ci. With height 2000 and width 1000, ci
                    // is 200 and cy is 1800, so a press at (900, 1700) picks colour 1 and one at
                    // (900, 1500) picks colour 2. The bounds are strict, so a press exactly on a
                    // cell edge matches no cell.
                    if (_lastTouchX > cx && _lastTouchX < cx + ci && _lastTouchY > cy - ci && _lastTouchY < cy && ChooseC == true)
                    {
                        try
                        {
                            ISharedPreferencesEditor wr = pref.Edit();
                            wr.PutInt("Color", 1);
                            // Apply updates the in-memory preferences at once and writes them to
                            // storage in the background.
                            wr.Apply();
                            // The same colour goes to the line paint and the text paint, so guide
                            // lines and text drawn with TextP change together.
                            Tools.ToolP.Color = Tools.C1.Color;
                            Tools.TextP.Color = Tools.C1.Color;
                            // A pick closes both choosers, so the next press goes back to the
                            // marker and toggle tests.
                            ChooseC = false;
                            ChooseS = false;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else if (_lastTouchX > cx && _lastTouchX < cx + ci && _lastTouchY > cy - 2 * ci && _lastTouchY < cy - ci && ChooseC == true)
                    {
                        try
                        {
                            ISharedPreferencesEditor wr = pref.Edit();
                            wr.PutInt("Color", 2);
                            wr.Apply();
                            Tools.ToolP.Color = Tools.C2.Color;
                            Tools.TextP.Color = Tools.C2.Color;
                            ChooseC = false;
                            ChooseS = false;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else if (_lastTouchX > cx && _lastTouchX < cx + ci && _lastTouchY > cy - 3 * ci && _lastTouchY < cy - 2 * ci && ChooseC == true)
                    {
                        try
                        {
                            ISharedPreferencesEditor wr = pref.Edit();
                            wr.PutInt("Color", 3);
                            wr.Apply();
                            Tools.ToolP.Color = Tools.C3.Color;
                            Tools.TextP.Color = Tools.C3.Color;
                            ChooseC = false;
                            ChooseS = false;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else if (_lastTouchX > cx && _lastTouchX < cx + ci && _lastTouchY > cy - 4 * ci && _lastTouchY < cy - 3 * ci && ChooseC == true)
                    {
                        try
                        {
                            ISharedPreferencesEditor wr = pref.Edit();
                            wr.PutInt("Color", 4);
                            wr.Apply();
                            Tools.ToolP.Color = Tools.C4.Color;
                            Tools.TextP.Color = Tools.C4.Color;
                            ChooseC = false;
                            ChooseS = false;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else if (_lastTouchX > cx && _lastTouchX < cx + ci && _lastTouchY > cy - 5 * ci && _lastTouchY < cy - 4 * ci && ChooseC == true)
                    {
                        try
                        {
                            var wr = pref.Edit();
                            wr.PutInt("Color", 5);
                            wr.Apply();
                            Tools.ToolP.Color = Tools.C5.Color;
                            Tools.TextP.Color = Tools.C5.Color;
                            ChooseC = false;
                            ChooseS = false;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else if (_lastTouchX > cx && _lastTouchX < cx + ci && _lastTouchY > cy - 6 * ci && _lastTouchY < cy - 5 * ci && ChooseC == true)
                    {
                        try
                        {
                            var wr = pref.Edit();
                            wr.PutInt("Color", 6);
                            wr.Apply();
                            Tools.ToolP.Color = Tools.C6.Color;
                            Tools.TextP.Color = Tools.C6.Color;
                            ChooseC = false;
                            ChooseS = false;
                        }
                        catch (Exception)
                        {
                        }
                    }

                    else if (_lastTouchX > cx - ci && _lastTouchX < cx && _lastTouchY > cy - ci && _lastTouchY < cy && ChooseS == true)
                    {
                        // Stroke cells stack upward in the column just left of the colour column,
                        // cx - ci to cx. The cell nearest the toggle sets L3 and saves 10, the
                        // next sets L2 and 7, the third sets L1 and 4. Only three cells exist, so
                        // a higher press with the stroke chooser open falls through to the marker
                        // tests.
                        try
                        {
                            // Only the line paint's width changes; TextP keeps its own stroke.
                            Tools.ToolP.StrokeWidth = Tools.L3.StrokeWidth;
                            var wr = pref.Edit();
                            wr.PutInt("Line", 10);
                            wr.Apply();
                            ChooseC = false;
                            ChooseS = false;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else if (_lastTouchX > cx - ci && _lastTouchX < cx && _lastTouchY > cy - 2 * ci && _lastTouchY < cy - ci && ChooseS == true)
                    {
                        try
                        {
                            Tools.ToolP.StrokeWidth = Tools.L2.StrokeWidth;
                            var wr = pref.Edit();
                            wr.PutInt("Line", 7);
                            wr.Apply();
                            ChooseC = false;
                            ChooseS = false;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else if (_lastTouchX > cx - ci && _lastTouchX < cx && _lastTouchY > cy - 3 * ci && _lastTouchY < cy - 2 * ci && ChooseS == true)
                    {
                        try
                        {
                            Tools.ToolP.StrokeWidth = Tools.L1.StrokeWidth;
                            var wr = pref.Edit();
                            wr.PutInt("Line", 4);
                            wr.Apply();
                            ChooseC = false;
                            ChooseS = false;
                        }
                        catch (Exception)
                        {
                        }
                    }

                    else if (_lastTouchX > sx1 - 2 * thirdx && _lastTouchX < sx1 + 2 * thirdx && _lastTouchY > sy1 && _lastTouchY < sy1 + icony)
                    {
                        // Markers 1, 3 and 5 are hit from 2*thirdx left of their x to 2*thirdx
                        // right of it, in a band icony tall below their y. In the start layout for
                        // 2000 by 1000, marker 1 at (50, 333) answers to x in (-50, 150) and y in
                        // (333, 433).
                        ss = 1;
                    }
                    else if (_lastTouchX > sx2 + 4 * thirdx && _lastTouchX < sx2 + 8 * thirdx && _lastTouchY > sy2 && _lastTouchY < sy2 + icony)
                    {
                        // Markers 2, 4 and 6 are hit from 4*thirdx to 8*thirdx right of their x;
                        // for marker 2 at (650, 333) that is x in (850, 1050).
                        ss = 2;
                    }
                    else if (_lastTouchX > sx3 - 2 * thirdx && _lastTouchX < sx3 + 2 * thirdx && _lastTouchY > sy3 && _lastTouchY < sy3 + icony)
                    {
                        ss = 3;
                    }
                    else if (_lastTouchX > sx4 + 4 * thirdx && _lastTouchX < sx4 + 8 * thirdx && _lastTouchY > sy4 && _lastTouchY < sy4 + icony)
                    {
                        ss = 4;
                    }
                    else if (_lastTouchX > sx5 - 2 * thirdx && _lastTouchX < sx5 + 2 * thirdx && _lastTouchY > sy5 && _lastTouchY < sy5 + icony)
                    {
                        ss = 5;
                    }
                    else if (_lastTouchX > sx6 + 4 * thirdx && _lastTouchX < sx6 + 8 * thirdx && _lastTouchY > sy6 && _lastTouchY < sy6 + icony)
                    {
                        ss = 6;
                    }
                    else if (_lastTouchX > sx7 && _lastTouchX < sx7 + icony && _lastTouchY > sy7 - 2 * thirdx && _lastTouchY < sy7 + 2 * thirdx)
                    {
                        // Markers 7 and 8 are hit in a box icony wide starting at their x. Marker
                        // 7's box reaches 2*thirdx above and below its y, and marker 8's box runs
                        // from 4*thirdx to 8*thirdx below its y.
                        ss = 7;
                    }
                    else if (_lastTouchX > sx8 && _lastTouchX < sx8 + icony && _lastTouchY > sy8 + 4 * thirdx && _lastTouchY < sy8 + 8 * thirdx)
                    {
                        ss = 8;

                    }
                    else if (_lastTouchX > cx && _lastTouchX < cx + ci && _lastTouchY > cy && _lastTouchY < cy + ci)
                    {
                        // The colour toggle is the ci square in the bottom-right corner, from (cx,
                        // cy) to the view edges. A press there opens the colour chooser and closes
                        // the stroke one, or closes both if the colour chooser was open.
                        if (ChooseC == false) { ChooseC = true; ChooseS = false; } else { ChooseC = false; ChooseS = false; }
                    }
                    else if (_lastTouchX > cx - ci && _lastTouchX < cx && _lastTouchY > cy && _lastTouchY < cy + ci)
                    {
                        // The stroke toggle is the ci square just left of the colour toggle and
                        // follows the same rule.
                        if (ChooseS == false) { ChooseC = false; ChooseS = true; } else { ChooseC = false; ChooseS = false; }
                    }


                    else { ChooseC = false; ChooseS = false; }
                    break;

                case MotionEventActions.Up:

                    // Releasing ends any drag; the redraw here also shows a chooser opened or
                    // closed by the Down before it.
                    ss = 0;
                    Invalidate();
                    break;
                case MotionEventActions.Move:
                    // The tracked pointer is looked up by id, since its index can change as other
                    // fingers go down or up.
                    var pointerIndex = ev.FindPointerIndex(_activePointerId);
                    // These locals shadow the fields x and y, so a drag leaves the values Angles
                    // sets untouched.
                    var x = ev.GetX(pointerIndex);
                    var y = ev.GetY(pointerIndex);
                    var dx = x - _lastTouchX;
                    var dy = y - _lastTouchY;
                    // Deltas are truncated to int on every event, and the fraction is carried to
                    // the next. For example, ten moves of 0.6 px shift a marker by about 6 px.
                    if (ss == 1)
                    {
                        sx1 += (int)dx;
                        sy1 += (int)dy;
                    }
                    else if (ss == 2)
                    {
                        sx2 += (int)dx;
                        sy2 += (int)dy;
                    }
                    else if (ss == 3)
                    {
                        sx3 += (int)dx;
                        sy3 += (int)dy;
                    }
                    else if (ss == 4)
                    {
                        sx4 += (int)dx;
                        sy4 += (int)dy;
                    }
                    else if (ss == 5)
                    {
                        sx5 += (int)dx;
                        sy5 += (int)dy;
                    }
                    else if (ss == 6)
                    {
                        sx6 += (int)dx;
                        sy6 += (int)dy;
                    }
                    else if (ss == 7)
                    {
                        sx7 += (int)dx;
                        sy7 += (int)dy;
                    }
                    else if (ss == 8)
                    {
                        sx8 += (int)dx;
                        sy8 += (int)dy;
                    }
                    _posX += dx;
                    _posY += dy;
                    // The redraw runs Angles again, so the score follows the moved marker.
                    Invalidate();
                    // The last touch advances by the whole pixels applied, so each Move adds the
                    // motion since the previous event and the fraction left over.
                    _lastTouchX += (int)dx;
                    _lastTouchY += (int)dy;
                    break;
                case MotionEventActions.Cancel:
                    // ss is reset, so a marker moves again only after a new Down selects it; no
                    // redraw happens here.
                    _activePointerId = InvalidPointerId;
                    ss = 0;
                    break;

                case MotionEventActions.PointerUp:
                    // The action word holds the index of the lifted finger in the bits under
                    // PointerIndexMask; shifting by PointerIndexShift turns those bits into the
                    // index.
                    int pointerIndex1 = (int)(ev.Action & MotionEventActions.PointerIndexMask) >> (int)MotionEventActions.PointerIndexShift;
                    int pointerId = ev.GetPointerId(pointerIndex1);
                    if (pointerId == _activePointerId)
                    {
                        int newPointerIndex;
                        // Tracking passes to the other of the first two pointers: lifting index 0
                        // hands over to index 1, and lifting any other index hands over to 0.
                        if (pointerIndex1 == 0)
                            newPointerIndex = 1;
                        else
                            newPointerIndex = 0;
                        // Using the new finger's position as the last touch stops the next Move
                        // delta from jumping by the gap between the two fingers.
                        _lastTouchX = ev.GetX(newPointerIndex);
                        _lastTouchY = ev.GetY(newPointerIndex);
                        _activePointerId = ev.GetPointerId(newPointerIndex);
                    }
                    break;
            }
            return true;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            try
            {
                // Layout from the canvas size. With height 2000 and width 1000 this gives icony
                // 100, iconx 300, halfy and thirdx 50, thirdy 16, ci 200, cx 800 and cy 1800.
                // iconx is three times icony, so thirdx always equals halfy.
                if (start)
                {
                    DisplayMetrics dpi = Resources.DisplayMetrics;
                    height = canvas.Height;
                    width = canvas.Width;
                    icony = height / 20;
                    iconx = icony * 3;
                    halfx = iconx / 2;
                    halfy = icony / 2;
                    thirdx = iconx / 6;
                    thirdy = icony / 6;
                    ci = Convert.ToInt32(height * 0.1);
                    cy = height - ci;
                    cx = width - ci;
                    // Markers pair up by rows: 1 and 2 at one sixth of the height, 3 and 4 at two
                    // sixths, 5 and 6 at three sixths, 7 near the top and 8 at four sixths. The
                    // division comes first, so height 2000 gives 333, 666, 999, 111 and 1332.
                    sy1 = height / 6;
                    sy2 = height / 6;
                    sy3 = height / 6 * 2;
                    sy4 = height / 6 * 2;
                    sy5 = height / 6 * 3;
                    sy6 = height / 6 * 3;
                    sy7 = height / 18;
                    sy8 = height / 6 * 4;
                    // Markers 7 and 8 start on the centre column; sx, thirdx right of them, is the
                    // axis that the guide lines meet.
                    sx7 = width / 2 - halfy;
                    sx8 = width / 2 - halfy;
                    var sx = sx8 + thirdx;
                    // Left markers start 9*thirdx left of the axis and right markers 3*thirdx
                    // right of it; with width 1000 the axis is at 500, so sx1 is 50 and sx2 is
                    // 650.
                    sx1 = (sx - 3 * thirdx) - 6 * thirdx;
                    sx2 = sx + 3 * thirdx;
                    sx3 = (sx - 3 * thirdx) - 6 * thirdx;
                    sx4 = sx + 3 * thirdx;
                    sx5 = (sx - 3 * thirdx) - 6 * thirdx;
                    sx6 = sx + 3 * thirdx;
                    // It is cleared last, so if a step above throws, the next draw repeats the
                    // layout.
                    start = false;
                }

                // Tools.st picks which stored bitmap fills the background; it is drawn at the
                // origin at its own size, without scaling to the view.
                if (Tools.st)
                {
                    canvas.DrawBitmap(Tools.Cameramap, 0, 0, null);
                }
                else if (!Tools.st)
                {
                    canvas.DrawBitmap(Tools.Loadmap, 0, 0, null);
                }
                // The score is recomputed on every frame from the current marker positions, before
                // the text that shows it is drawn.
                Angles();


                //Face
                canvas.DrawRect(0, height - (height * 0.115f), width, height, Tools.C);
                // A thin band of Tools.C shows above the light bar: 0.115 minus 0.112 of the
                // height, which is 6 px at height 2000.
                canvas.DrawRect(0, height - (height * 0.112f), width, height, Tools.Panel);
                // Each left marker gets a horizontal guide halfy below its y, from 5*thirdx right
                // of its x to the axis at sx8 + thirdx; right markers run from thirdx right of
                // their x back to the axis. In the start layout for width 1000 these span 300 to
                // 500 and 700 to 500.
                canvas.DrawLine(sx1 + 5 * thirdx, sy1 + halfy, sx8 + thirdx, sy1 + halfy, Tools.ToolP);
                canvas.DrawLine(sx2 + thirdx, sy2 + halfy, sx8 + thirdx, sy2 + halfy, Tools.ToolP);
                canvas.DrawLine(sx3 + 5 * thirdx, sy3 + halfy, sx8 + thirdx, sy3 + halfy, Tools.ToolP);
                canvas.DrawLine(sx4 + thirdx, sy4 + halfy, sx8 + thirdx, sy4 + halfy, Tools.ToolP);
                // Vertical guides rise from the inner ends of the row 3 and row 4 guides to the
                // crossbar at sy7 + 5*thirdx, which is 361 at height 2000.
                canvas.DrawLine(sx3 + 5 * thirdx, sy3 + halfy, sx3 + 5 * thirdx, sy7 + 5 * thirdx, Tools.ToolP);
                canvas.DrawLine(sx4 + thirdx, sy4 + halfy, sx4 + thirdx, sy7 + 5 * thirdx, Tools.ToolP);

                canvas.DrawLine(sx5 + 5 * thirdx, sy5 + halfy, sx8 + thirdx, sy5 + halfy, Tools.ToolP);
                canvas.DrawLine(sx6 + thirdx, sy6 + halfy, sx8 + thirdx, sy6 + halfy, Tools.ToolP);

                // The crossbar joins marker 7's column to marker 8's, and the axis runs from
                // marker 8 up to the crossbar. Since thirdx equals halfy, sx8 + halfy is the same
                // x as the ends of the horizontal guides.
                canvas.DrawLine(sx7 + halfy, sy7 + 5 * thirdx, sx8 + halfy, sy7 + 5 * thirdx, Tools.ToolP);
                canvas.DrawLine(sx8 + halfy, sy8 + thirdx, sx8 + halfy, sy7 + 5 * thirdx, Tools.ToolP);

                //Values
                Tools.ToolL(canvas, sx1, sy1, halfy, icony, iconx);
                // Markers are drawn after the guide lines, so they cover the line ends.
                Tools.ToolR(canvas, sx2, sy2, halfy, icony, iconx);
                Tools.ToolL(canvas, sx3, sy3, halfy, icony, iconx);
                Tools.ToolR(canvas, sx4, sy4, halfy, icony, iconx);
                Tools.ToolL(canvas, sx5, sy5, halfy, icony, iconx);
                Tools.ToolR(canvas, sx6, sy6, halfy, icony, iconx);
                Tools.ToolU(canvas, sx7, sy7, halfy, icony, iconx);
                Tools.ToolD(canvas, sx8, sy8, halfy, icony, iconx);
                //Color chooser
                Tools.Cchooser(canvas, height, width, ci, ChooseC);
                //Stroke chooser
                Tools.Schooser(canvas, height, width, ci, Tools.ToolP.Color, ChooseS);
                //Surface text
                canvas.DrawText("ATSI/POTSI = " + TSI.ToString(), thirdy, height - Convert.ToInt32(height * 0.045f), Tools.TextBlack);
                //Color icon
                color_ch.SetBounds(width - Convert.ToInt32(height * 0.1f), height - Convert.ToInt32(height * 0.1075f), width, height - Convert.ToInt32(height * 0.0075f));
                // The icon's box is ci wide at the right edge and sits 0.0075 of the height above
                // the bottom. At height 2000 it covers y 1785 to 1985, while its touch square
                // covers 1800 to 2000.
                color_ch.Draw(canvas);
            }
            catch (Exception exc)
            {
                // Any exception while drawing stops the frame at the failed step and shows a
                // dialog with the message; pressing Ok starts MainActivity.
                var builder = new Android.App.AlertDialog.Builder(Context);
                builder.SetTitle("Error loading image, restart app");
                builder.SetMessage(exc.Message);
                builder.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    Context.StartActivity(typeof(MainActivity));
                });
                builder.Create().Show();
                return;
            }
        }

        /// <summary>
        /// Takes the fields x over y as an absolute percentage rounded to one decimal. Angles sets
        /// x to marker 7's horizontal offset from the axis and y to the gap between the row 3 and
        /// row 4 guide ends. Marker 7 moved 20 px right with a 400 px gap gives 5.0, and a y of 0
        /// gives 0.
        /// </summary>
        public void ca1(double X, double Y)
        {
            if (y != 0)
            {
                alpha1 = x / y;
            }
            else
            {
                alpha1 = 0;
            }
            alpha1 = alpha1 * 100;
            alpha1 = Math.Round(Math.Abs(alpha1), 1);
        }
        /// <summary>
        /// Symmetry term (x - y)/(x + y) on the fields, as an absolute percentage rounded to one
        /// decimal. Angles sets x to the distance from the row 3 guide end to the axis and y to the
        /// distance from the axis to the row 4 guide end. With 240 and 200 it gives 40/440, so 9.1;
        /// equal distances give 0, as does an x + y of 0.
        /// </summary>
        public void ca2(double X, double Y)
        {
            if (x + y != 0)
            {
                alpha2 = (x - y) / (x + y);
            }
            else
            {
                alpha2 = 0;
            }
            alpha2 = alpha2 * 100;
            alpha2 = Math.Round(Math.Abs(alpha2), 1);
        }
        /// <summary>
        /// Same formula as ca2, which Angles applies to rows 5 and 6.
        /// </summary>
        public void ca3(double X, double Y)
        {
            if (x + y != 0)
            {
                alpha3 = (x - y) / (x + y);
            }
            else
            {
                alpha3 = 0;
            }
            alpha3 = alpha3 * 100;
            alpha3 = Math.Round(Math.Abs(alpha3), 1);
        }
        /// <summary>
        /// Fields x over y as an absolute percentage rounded to one decimal, where x is marker 2's
        /// vertical offset from marker 1 and y is the axis length from the crossbar to marker 8. At
        /// height 2000 y starts at 1021, so a 102 px offset gives 10.0.
        /// </summary>
        public void ca4(double X, double Y)
        {
            if (y != 0)
            {
                alpha4 = x / y;
            }
            else
            {
                alpha4 = 0;
            }
            alpha4 = (alpha4) * 100;
            alpha4 = Math.Round(Math.Abs(alpha4), 1);
        }
        /// <summary>
        /// ca5 uses its arguments. Angles passes (y, x), so the result is x/y as a percentage, like
        /// ca4 and ca6, made absolute and rounded. For example, x = 20 and y = 400 give 5.0. A zero
        /// X gives 0.
        /// </summary>
        public void ca5(double X, double Y)
        {
            if (X != 0)
            {
                alpha5 = Y / X;
            }
            else
            {
                alpha5 = 0;
            }
            alpha5 = alpha5 * 100;
            alpha5 = Math.Round(Math.Abs(alpha5), 1);
        }
        /// <summary>
        /// Same as ca4, which Angles applies to rows 5 and 6.
        /// </summary>
        public void ca6(double X, double Y)
        {
            if (y != 0)
            {
                alpha6 = x / y;
            }
            else
            {
                alpha6 = 0;
            }
            alpha6 = alpha6 * 100;
            alpha6 = Math.Round(Math.Abs(alpha6), 1);
        }
        /// <summary>
        /// Turns six distances between markers into terms. Each ca call must follow the x and y
        /// assignments just before it, because ca1 to ca4 and ca6 read those fields. In the start
        /// layout every term is 0, so TSI starts at 0.
        /// </summary>
        public void Angles()
        {
            try
            {
                x = (sx7 + thirdx) - (sx8 + halfy);
                y = (sx4 + thirdx) - (sx3 + 5 * thirdx);
                ca1(y, x);
                x = (sx8 + thirdx) - (sx3 + 5 * thirdx);
                y = (sx4 + thirdx) - (sx8 + thirdx);
                ca2(y, x);
                x = (sx8 + thirdx) - (sx5 + 5 * thirdx);
                y = (sx6 + thirdx) - (sx8 + thirdx);
                ca3(y, x);
                // thirdx cancels, leaving sy2 - sy1; y is the distance from the crossbar down to
                // thirdx below marker 8.
                x = (sy2 + thirdx) - (sy1 + thirdx);
                y = (sy8 + thirdx) - (sy7 + 5 * thirdx);
                ca4(y, x);
                x = (sy4 + thirdx) - (sy3 + thirdx);
                y = (sy8 + thirdx) - (sy7 + 5 * thirdx);
                ca5(y, x);
                x = (sy6 + thirdx) - (sy5 + thirdx);
                y = (sy8 + thirdx) - (sy7 + 5 * thirdx);
                ca6(y, x);
                // TSI is the plain sum of the six terms, each a non-negative percentage.
                TSI = alpha1 + alpha2 + alpha3 + alpha4 + alpha5 + alpha6;

            }
            catch (Exception)
            {
                // If an exception occurs here, MetodChooser is opened and TSI keeps its last
                // value.
                Context.StartActivity(typeof(MetodChooser));
            }
        }
    }
}
