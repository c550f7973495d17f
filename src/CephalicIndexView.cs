/*
 * Draws a full-screen measuring view on Android: a background bitmap, eight draggable markers
 * joined in pairs by four lines, and a bottom panel showing two percentages plus colour and stroke
 * choosers. The first OnDraw sets the layout sizes and starting marker positions from the canvas
 * size. Each later OnDraw calls Angles to recompute alpha and beta from the current marker
 * positions before drawing. OnTouchEvent shares fields with drawing: Down either picks a chooser
 * option, opens or closes a chooser, or selects a marker into ss. Move shifts the selected marker,
 * and Up clears the selection and requests a redraw.
 */
using System;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Views;
using System.IO;
using Android.Content;
using Android.Hardware.Camera2.Params;

namespace SCODIAC
{
    public class CephalicIndexView: View
    {
        /// <summary>
        /// Sentinel stored in _activePointerId when no pointer is being tracked, set on Cancel.
        /// </summary>
        private static readonly int InvalidPointerId = -1;
        /// <summary>
        /// Loaded once in the constructor and drawn in the bottom-right corner over the chooser
        /// column on every OnDraw.
        /// </summary>
        readonly Android.Graphics.Drawables.Drawable color_ch;
        /// <summary>
        /// Id of the finger whose movement drives dragging. It is set on Down and handed to another
        /// finger on PointerUp when that finger lifts.
        /// </summary>
        int _activePointerId = InvalidPointerId;
        /// <summary>
        /// Last touch position used as the origin for the next Move delta.
        /// </summary>
        private float _lastTouchX;
        private float _lastTouchY;
        private float _posX;
        private float _posY;

        /// <summary>
        /// True until the first OnDraw has laid out sizes and marker positions. After that,
        /// positions persist and are not recomputed if the canvas size changes.
        /// </summary>
        bool start = true;

        /// <summary>
        /// Number of the marker being dragged, 1 to 8, or 0 when none is selected. Down sets it, Up
        /// and Cancel reset it, and Move reads it.
        /// </summary>
        int ss;

        /// <summary>
        /// Top-left x of each marker. The hit boxes in OnTouchEvent, the lines in OnDraw and the
        /// lengths in Angles are all offsets from these.
        /// </summary>
        int sx1;
        int sx2;
        int sx3;
        int sx4;
        int sx5;
        int sx6;
        int sx7;
        int sx8;

        /// <summary>
        /// Y coordinates of the markers, paired by number with sx1 to sx8.
        /// </summary>
        int sy1;
        int sy2;
        int sy3;
        int sy4;
        int sy5;
        int sy6;
        int sy7;
        int sy8;

        /// <summary>
        /// Layout sizes derived from the canvas height in the first OnDraw, for example a height of
        /// 2000 gives icony 100 and ci 200. All are zero until then, so a tap before the first draw
        /// matches no region and just closes both choosers.
        /// </summary>
        int cx, cy, height, width, iconx, icony, thirdx, thirdy, halfx, halfy, ci;

        /// <summary>
        /// Preferences file written when a colour or stroke option is tapped, keys "Color" and
        /// "Line".
        /// </summary>
        ISharedPreferences pref = Application.Context.GetSharedPreferences("Userinfo", FileCreationMode.Private);

        /// <summary>
        /// alpha and beta hold the last results of Angles, rounded to one decimal and printed in
        /// the bottom panel.
        /// </summary>
        double x, y, alpha, beta;

        /// <summary>
        /// Open state of the stroke chooser (ChooseS) and colour chooser (ChooseC). Every Down
        /// branch leaves at most one of them true, and both are passed to the Tools chooser drawing
        /// calls.
        /// </summary>
        bool ChooseS;
        bool ChooseC;
        public CephalicIndexView(Context context) : base(context)
        {
            color_ch = context.Resources.GetDrawable(Resource.Drawable.colorchooser);
        }

        /// <summary>
        /// Always returns true so the view keeps receiving the rest of the gesture after Down. Down
        /// only changes state and does not redraw, so chooser changes become visible when Up calls
        /// Invalidate.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent ev)
        {
            var action = ev.Action;
            // Masks off the pointer-index bits so secondary-finger events compare against the
            // plain action codes.
            var actionCode = action & MotionEventActions.Mask;

            string globalpath = Android.OS.Environment.ExternalStorageDirectory.ToString() + Java.IO.File.Separator + "SCODIAC";
            string file = System.IO.Path.Combine(globalpath, "ScodiacSettings_Stroke.txt");
            string file2 = System.IO.Path.Combine(globalpath, "ScodiacSettings_Color.txt");

            switch (actionCode)
            {
                case MotionEventActions.Down:
                    {
                        _lastTouchX = ev.GetX();
                        _lastTouchY = ev.GetY();
                        _activePointerId = ev.GetPointerId(0);

                        // Colour options are tested first and only while the colour chooser is
                        // open, so an open panel takes priority over markers underneath. Cells are
                        // ci tall, stacked upward from cy in the column from cx to cx+ci. With
                        // height 2000 and width 1000, option 1 spans y 1600 to 1800 and option 6
                        // spans y 600 to 800, at x 800 to 1000.
                        if (_lastTouchX > cx && (_lastTouchX < (cx + ci) && (_lastTouchY > (cy - ci) && _lastTouchY < cy)) && ChooseC)
                        {
                            try
                            {
                                // Apply writes the preference asynchronously, while the two paints
                                // change at once for the next draw.
                                ISharedPreferencesEditor prefEdit = pref.Edit();
                                prefEdit.PutInt("Color", 1);
                                prefEdit.Apply();
                                Tools.ToolP.Color = Tools.C1.Color;
                                Tools.TextP.Color = Tools.C1.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception Ex)
                            {

                            }
                        }
                        else
                        if (_lastTouchX > cx && (_lastTouchX < (cx + ci) && (_lastTouchY > (cy - 2 * ci) && _lastTouchY < (cy - ci))) && ChooseC)
                        {
                            try
                            {
                                ISharedPreferencesEditor prefEdit = pref.Edit();
                                prefEdit.PutInt("Color", 2);
                                prefEdit.Apply();
                                Tools.ToolP.Color = Tools.C2.Color;
                                Tools.TextP.Color = Tools.C2.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception Ex)
                            {

                            }
                        }
                        else
                        if (_lastTouchX > cx && (_lastTouchX < (cx + ci) && (_lastTouchY > (cy - 3 * ci) && _lastTouchY < (cy - 2 * ci))) && ChooseC)
                        {
                            try
                            {
                                ISharedPreferencesEditor prefEdit = pref.Edit();
                                prefEdit.PutInt("Color", 3);
                                prefEdit.Apply();
                                Tools.ToolP.Color = Tools.C3.Color;
                                Tools.TextP.Color = Tools.C3.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception Ex)
                            {

                            }
                        }
                        else
                        if (_lastTouchX > cx && (_lastTouchX < (cx + ci) && (_lastTouchY > (cy - 4 * ci) && _lastTouchY < (cy - 3 * ci))) && ChooseC)
                        {
                            try
                            {
                                ISharedPreferencesEditor prefEdit = pref.Edit();
                                prefEdit.PutInt("Color", 4);
                                prefEdit.Apply();
                                Tools.ToolP.Color = Tools.C4.Color;
                                Tools.TextP.Color = Tools.C4.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception Ex)
                            {

                            }
                        }
                        else
                        if (_lastTouchX > cx && (_lastTouchX < (cx + ci) && (_lastTouchY > (cy - 5 * ci) && _lastTouchY < (cy - 4 * ci))) && ChooseC)
                        {
                            try
                            {
                                ISharedPreferencesEditor prefEdit = pref.Edit();
                                prefEdit.PutInt("Color", 5);
                                prefEdit.Apply();
                                Tools.ToolP.Color = Tools.C5.Color;
                                Tools.TextP.Color = Tools.C5.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception Ex)
                            {

                            }
                        }
                        else
                        if (_lastTouchX > cx && (_lastTouchX < (cx + ci) && (_lastTouchY > (cy - 6 * ci) && _lastTouchY < (cy - 5 * ci))) && ChooseC)
                        {
                            try
                            {
                                ISharedPreferencesEditor prefEdit = pref.Edit();
                                prefEdit.PutInt("Color", 6);
                                prefEdit.Apply();
                                Tools.ToolP.Color = Tools.C6.Color;
                                Tools.TextP.Color = Tools.C6.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception Ex)
                            {

                            }
                        }
                        else
                        if (_lastTouchX > (cx - ci) && (_lastTouchX < cx && (_lastTouchY > (cy - ci) && _lastTouchY < cy)) && ChooseS)
                        {
                            try
                            {
                                Tools.ToolP.StrokeWidth = Tools.L3.StrokeWidth;
                                ISharedPreferencesEditor prefEdit = pref.Edit();
                                prefEdit.PutInt("Line", 10);
                                prefEdit.Apply();
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception Ex)
                            {

                            }
                        }
                        else
                        if (_lastTouchX > (cx - ci) && (_lastTouchX < cx && (_lastTouchY > (cy - 2 * ci) && _lastTouchY < (cy - ci))) && ChooseS)
                        {
                            try
                            {
                                Tools.ToolP.StrokeWidth = Tools.L2.StrokeWidth;
                                ISharedPreferencesEditor prefEdit = pref.Edit();
                                prefEdit.PutInt("Line", 7);
                                prefEdit.Apply();
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception Ex)
                            {

                            }
                        }
                        else
                        if (_lastTouchX > (cx - ci) && (_lastTouchX < cx && (_lastTouchY > (cy - 3 * ci) && _lastTouchY < (cy - 2 * ci))) && ChooseS)
                        {
                            try
                            {
                                Tools.ToolP.StrokeWidth = Tools.L1.StrokeWidth;
                                ISharedPreferencesEditor prefEdit = pref.Edit();
                                prefEdit.PutInt("Line", 4);
                                prefEdit.Apply();
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception Ex)
                            {

                            }
                        }
                        else
                        if (_lastTouchX > sx1 && (_lastTouchX < (sx1 + icony) && (_lastTouchY > (sy1 - 2 * thirdx) && _lastTouchY < (sy1 + 2 * thirdx))))
                        {
                            ss = 1;
                            ChooseC = false;
                            ChooseS = false;
                        }
                        else
                            if (_lastTouchX > sx2 && (_lastTouchX < (sx2 + icony) && (_lastTouchY > (sy2 - 2 * thirdx) && _lastTouchY < (sy2 + 2 * thirdx))))
                        {
                            ss = 2;
                            ChooseC = false;
                            ChooseS = false;
                        }
                        else
                            if (_lastTouchX > sx3 && (_lastTouchX < (sx3 + icony) && (_lastTouchY > (sy3 + 4 * thirdx) && _lastTouchY < (sy3 + 8 * thirdx))))
                        {
                            ss = 3;
                            ChooseC = false;
                            ChooseS = false;
                        }
                        else
                            if (_lastTouchX > sx4 && (_lastTouchX < (sx4 + icony) && (_lastTouchY > (sy4 + 4 * thirdx) && _lastTouchY < (sy4 + 8 * thirdx))))
                        {
                            ss = 4;
                            ChooseC = false;
                            ChooseS = false;
                        }
                        else
                            if (_lastTouchX > sx5 && (_lastTouchX < (sx5 + icony) && (_lastTouchY > (sy5 + 4 * thirdx) && _lastTouchY < (sy5 + 8 * thirdx))))
                        {
                            ss = 5;
                            ChooseC = false;
                            ChooseS = false;
                        }
                        else
                            if (_lastTouchX > sx6 && (_lastTouchX < (sx6 + icony) && (_lastTouchY > (sy6 + 4 * thirdx) && _lastTouchY < (sy6 + 8 * thirdx))))
                        {
                            ss = 6;
                            ChooseC = false;
                            ChooseS = false;
                        }
                        else
                            if (_lastTouchX > sx7 && (_lastTouchX < (sx7 + icony) && (_lastTouchY > (sy7 + 4 * thirdx) && _lastTouchY < (sy7 + 8 * thirdx))))
                        {
                            ss = 7;
                            ChooseC = false;
                            ChooseS = false;
                        }
                        else
                            if (_lastTouchX > sx8 && (_lastTouchX < (sx8 + icony) && (_lastTouchY > (sy8 - 2 * thirdx) && _lastTouchY < (sy8 + 2 * thirdx))))
                        {
                            ss = 8;
                            ChooseC = false;
                            ChooseS = false;
                        }
                        else
                            if (_lastTouchX > cx && (_lastTouchX < (cx + ci) && (_lastTouchY > cy && _lastTouchY < (cy + ci))))
                        {
                            if (!ChooseC)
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

                        else

                        if (_lastTouchX > (cx - ci) && (_lastTouchX < cx && (_lastTouchY > cy && _lastTouchY < (cy + ci))))
                        {
                            if (!ChooseS)
                            {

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
                            ChooseC = false;
                            ChooseS = false;
                        }

                        break;
                    }

                case MotionEventActions.Up:
                    {
                        // Ends the drag and redraws, which also shows any chooser opened or closed
                        // on Down.
                        ss = 0;
                        this.Invalidate();
                        break;
                    }

                case MotionEventActions.Move:
                    {
                        // Uses the tracked pointer id rather than index 0, so after PointerUp the
                        // remaining finger keeps dragging.
                        var pointerIndex = ev.FindPointerIndex(_activePointerId);
                        var x = ev.GetX(pointerIndex);
                        var y = ev.GetY(pointerIndex);
                        
                        var dx = x - _lastTouchX;
                        var dy = y - _lastTouchY;

                        if (ss == 1)
                        {
                            // Movement is truncated to whole pixels each event, and the last
                            // touch point advances by the same whole pixels.
                            sx1 = sx1 + (int)(dx);
                            sy1 = sy1 + (int)(dy);
                        }
                        else if (ss == 2)
                        {
                            sx2 = sx2 + (int)(dx);
                            sy2 = sy2 + (int)(dy);
                        }
                        else if (ss == 3)
                        {
                            sx3 = sx3 + (int)(dx);
                            sy3 = sy3 + (int)(dy);
                        }
                        else if (ss == 4)
                        {
                            sx4 = sx4 + (int)(dx);
                            sy4 = sy4 + (int)(dy);
                        }
                        else if (ss == 5)
                        {
                            sx5 = sx5 + (int)(dx);
                            sy5 = sy5 + (int)(dy);
                        }
                        else if (ss == 6)
                        {
                            sx6 = sx6 + (int)(dx);
                            sy6 = sy6 + (int)(dy);
                        }
                        else if (ss == 7)
                        {
                            sx7 = sx7 + (int)(dx);
                            sy7 = sy7 + (int)(dy);
                        }
                        else if (ss == 8)
                        {
                            sx8 = sx8 + (int)(dx);
                            sy8 = sy8 + (int)(dy);
                        }

                        // When ss is 0, no marker moves, but the view still redraws and the touch
                        // origin still advances.
                        _posX += dx;
                        _posY += dy;

                        Invalidate();

                        // Updated after the marker shift so each Move applies the delta since the
                        // previous event, with the fraction the last one left over.
                        _lastTouchX += (int)dx;
                        _lastTouchY += (int)dy;

                        break;
                    }
                case MotionEventActions.Cancel:
                    {
                        // Clears tracking and selection without a redraw, so a cancelled drag
                        // leaves the marker where it last moved.
                        _activePointerId = InvalidPointerId;
                        ss = 0;
                        break;
                    }

                case MotionEventActions.PointerUp:
                    {
                        // Extracts which pointer lifted from the index bits of the action value.
                        var pointerIndex = ((int)ev.Action & (int)MotionEventActions.PointerIndexMask) >> (int)MotionEventActions.PointerIndexShift;
                        var pointerId = ev.GetPointerId(pointerIndex);

                        if (pointerId == _activePointerId)
                        {
                            // If the tracked finger lifted, tracking moves to the other of the
                            // first two pointers. Its position becomes the new origin, so the next
                            // Move delta does not jump by the distance between the fingers.
                            var newPointerIndex = pointerIndex == 0 ? 1 : 0;
                            _lastTouchX = ev.GetX(newPointerIndex);
                            _lastTouchY = ev.GetY(newPointerIndex);
                            _activePointerId = ev.GetPointerId(newPointerIndex);
                        }

                        break;
                    }
            }

            return true;
        }

        protected override void OnDraw(Android.Graphics.Canvas canvas)
        {
            base.OnDraw(canvas);
            try
            {
                // One-time layout from the canvas size. Example with height 2000 and width 1000:
                // icony 100, iconx 300, halfy 50, thirdx 50, ci 200, cx 800, cy 1800.
                if (start == true)
                {
                    Android.Util.DisplayMetrics displayMetrics = Resources.DisplayMetrics;
                    height = canvas.Height;
                    width = canvas.Width;

                    icony = height / 20;
                    iconx = icony * 3;
                    halfx = iconx / 2;
                    halfy = icony / 2;
                    thirdx = iconx / 6;
                    thirdy = icony / 6;
                    // Rounded 10% of the height, used as the side of each chooser cell and of the
                    // corner drawable.
                    ci = Convert.ToInt32(height * 0.1);

                    // The chooser columns are anchored one cell up and left from the bottom-right
                    // corner.
                    cy = height - ci;
                    cx = width - ci;

                    // Starting positions as fractions of the height. With height 2000, markers 1
                    // and 2 start at y 200, markers 3 and 4 at 1200, markers 5 and 6 at 800,
                    // marker 7 at 1300 and marker 8 at 100.
                    sy1 = height / 10;
                    sy2 = height / 10;
                    sy3 = height / 10 * 6;
                    sy4 = height / 10 * 6;
                    sy5 = height / 2 - 2 * icony;
                    sy6 = height / 2 - 2 * icony;
                    sy7 = height / 10 * 6 + icony;
                    sy8 = height / 10 - icony;


                    // Starting x positions, shifted left by halfy. With width 1000, marker 1
                    // starts at 150, marker 2 at 750, marker 5 at 0, marker 6 at 900 and markers 7
                    // and 8 at 450.
                    sx1 = width / 5 - halfy;
                    sx2 = width / 5 * 4 - halfy;
                    sx3 = width / 5 - halfy;
                    sx4 = width / 5 * 4 - halfy;
                    sx5 = 0;
                    sx6 = width - icony;
                    sx7 = width / 2 - halfy;
                    sx8 = width / 2 - halfy;
                    start = false;
                }
                // Draws Tools.Cameramap when Tools.st is true, otherwise Tools.Loadmap, at the
                // top-left with no scaling.
                if (Tools.st == true)
                    canvas.DrawBitmap(Tools.Cameramap, 0, 0, null);
                else
                    if (Tools.st == false)
                    canvas.DrawBitmap(Tools.Loadmap, 0, 0, null);

                // Recomputed before the text is drawn, so the printed values always match the
                // marker positions shown on this frame.
                Angles();


                // The coloured bar is drawn first and the light bar slightly shorter over it. This
                // leaves a thin strip (0.3% of the height) in Tools.C along the top edge of the
                // bar.
                canvas.DrawRect(0, height - (float)(height * 0.115), width, height, Tools.C);


                // Covers the bottom 11.2% of the height, leaving the strip described above.
                canvas.DrawRect(0, height - (float)(height * 0.112), width, height, Tools.Panel);

                // The four lines pair marker 1 with 4, 2 with 3, 5 with 6 and 8 with 7. Their
                // endpoints use the same offsets as Angles: 5*thirdx down for markers 1, 2 and 8,
                // and thirdx for the rest. If one changes, the other must change with it.
                canvas.DrawLine(sx1 + thirdx, sy1 + 5 * thirdx, sx4 + thirdx, sy4 + thirdx, Tools.ToolP);
                canvas.DrawLine(sx2 + thirdx, sy2 + 5 * thirdx, sx3 + thirdx, sy3 + thirdx, Tools.ToolP);
                canvas.DrawLine(sx5 + thirdx, sy5 + thirdx, sx6 + thirdx, sy6 + thirdx, Tools.ToolP);
                canvas.DrawLine(sx8 + thirdx, sy8 + 5 * thirdx, sx7 + thirdx, sy7 + thirdx, Tools.ToolP);

                // ToolU is used for markers 1, 2 and 8 and ToolD for the others, matching the two
                // hit-box shapes in OnTouchEvent.
                Tools.ToolU(canvas, sx1, sy1, halfy, icony, iconx);
                Tools.ToolU(canvas, sx2, sy2, halfy, icony, iconx);
                Tools.ToolD(canvas, sx3, sy3, halfy, icony, iconx);
                Tools.ToolD(canvas, sx4, sy4, halfy, icony, iconx);
                Tools.ToolD(canvas, sx5, sy5, halfy, icony, iconx);
                Tools.ToolD(canvas, sx6, sy6, halfy, icony, iconx);
                Tools.ToolD(canvas, sx7, sy7, halfy, icony, iconx);
                Tools.ToolU(canvas, sx8, sy8, halfy, icony, iconx);

                // Drawn after the markers so the chooser panels appear on top of them.
                Tools.Cchooser(canvas, height, width, ci, ChooseC);
                Tools.Schooser(canvas, height, width, ci, Tools.ToolP.Color, ChooseS);

                // Both values are printed in the panel at 6.5% and 2.5% of the height above the
                // bottom, indented by halfy.
                canvas.DrawText("Cephalic index = " + alpha.ToString(), halfy, height - Convert.ToInt32(height * 0.065), Tools.TextBlack);

                canvas.DrawText("CVAI = " + beta.ToString(), halfy, height - Convert.ToInt32(height * 0.025), Tools.TextBlack);

                // Bounds fill the colour-toggle corner. With height 2000 and width 1000, that is x
                // 800 to 1000 and y 1785 to 1985.
                color_ch.SetBounds(width - Convert.ToInt32(height * 0.1), height - Convert.ToInt32(height * 0.1075), width, height - Convert.ToInt32(height * 0.0075));
                color_ch.Draw(canvas);

            }
            catch (Exception Ex)
            {
                // Any failure while drawing shows a dialog whose Ok button opens MainActivity
                // through the local StartActivity helper.
                AlertDialog.Builder builder = new AlertDialog.Builder(Context);
                builder.SetTitle("Error loading image, restart app");
                builder.SetMessage(Ex.Message);
                builder.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                   
                    StartActivity(typeof(MainActivity));
                    
                });
                builder.Create().Show();
            }

           
        }

        /// <summary>
        /// Computes alpha and beta from the distances between the marker anchor points and stores
        /// both, rounded, for OnDraw to print. Any exception opens MetodChooser instead.
        /// </summary>
        public void Angles()
        {
           
            try
            {
                // Anchor points use the same offsets as the lines drawn in OnDraw, so each length
                // here is the length of a line on screen.
                var pat1x = (double)sx1 + thirdx;
                var pat2x = (double)sx2 + thirdx;
                var pat3x = (double)sx3 + thirdx;
                var pat4x = (double)sx4 + thirdx;
                var pat1y = (double)sy1 + 5 * thirdx;
                var pat2y = (double)sy2 + 5 * thirdx;
                var pat3y = (double)sy3 + thirdx;
                var pat4y = (double)sy4 + thirdx;


                var pat5y = (double)sy5 + thirdx;
                var pat6y = (double)sy6 + thirdx;
                var pat7y = (double)sy7 + thirdx;
                var pat8y = (double)sy8 + 5 * thirdx;

                var pat5x = (double)sx5 + thirdx;
                var pat6x = (double)sx6 + thirdx;
                var pat7x = (double)sx7 + thirdx;
                var pat8x = (double)sx8 + thirdx;

                // Lengths of the two lines joining markers 1 to 4 and 2 to 3.
                var pat_a1 = Math.Sqrt(Math.Pow(pat1x - pat4x, 2) + Math.Pow(pat1y - pat4y, 2));
                var pat_a2 = Math.Sqrt(Math.Pow(pat2x - pat3x, 2) + Math.Pow(pat2y - pat3y, 2));

                // Lengths of the lines joining markers 5 to 6 and 7 to 8. With the starting layout
                // at height 2000 and width 1000, these are 900 and 1000.
                var pat_b1 = Math.Sqrt(Math.Pow(pat5x - pat6x, 2) + Math.Pow(pat5y - pat6y, 2));
                var pat_b2 = Math.Sqrt(Math.Pow(pat7x - pat8x, 2) + Math.Pow(pat7y - pat8y, 2));

                // alpha is the shorter of b1 and b2 divided by the longer, times 100, so it stays
                // within 0 to 100. With 900 and 1000 it is 90. A zero-length line gives 0 instead
                // of dividing by zero.
                if (pat_b1 != 0 && pat_b2 != 0)
                {
                    if (pat_b1 < pat_b2)
                    {
                        alpha = (pat_b1 / pat_b2) * 100;
                    }
                    else if (pat_b2 < pat_b1)
                    {
                        alpha = (pat_b2 / pat_b1) * 100;
                    }
                    else if (pat_b1 == pat_b2)
                    {
                        alpha = 100;
                    }
                }
                else
                {
                    alpha = 0;
                }


                // beta is the difference between a1 and a2 as a percentage of the shorter one. For
                // example, 1000 and 1050 give 5. The starting layout has both at 1000, giving 0. A
                // zero-length line also gives 0.
                if ((pat_a1 != 0) && (pat_a2 != 0))
                {
                    if (pat_a1 < pat_a2)
                    {
                        beta = ((pat_a2 - pat_a1) / pat_a1) * 100;
                    }
                    else if (pat_a2 < pat_a1)
                    {
                        beta = ((pat_a1 - pat_a2) / pat_a2) * 100;
                    }
                    else if (pat_a1 == pat_a2)
                    {
                        beta = 0;
                    }
                }
                else
                {
                    beta = 0;
                }

                // Rounding to one decimal keeps the printed text short, since ToString would
                // otherwise print the full double.
                alpha = Math.Round(alpha, 1);
                beta = Math.Round(beta, 1);
            }
            catch (Exception Ex)
            {
                StartActivity(typeof(MetodChooser));
            }
        }

        /// <summary>
        /// View has no StartActivity of its own, so this builds an explicit Intent for the given
        /// activity type and starts it through the view's Context.
        /// </summary>
        private void StartActivity(Type type)
        {
            Context.StartActivity(new Intent(Context, type));
        }
    }
}
