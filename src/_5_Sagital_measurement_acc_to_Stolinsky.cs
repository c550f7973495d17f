/*
 * Shows a background bitmap with nine draggable markers, joins them with lines, and prints five
 * angle readouts computed from where the markers sit. OnTouchEvent checks each press against these
 * targets in order: the open color or line menu, then the markers, then the side switch, then the
 * two menu toggles. It stores in ss which marker the press grabbed; Move shifts that marker and Up
 * clears ss and redraws. OnDraw lays the markers out from the canvas size on the first frame and
 * after each side switch. It then calls Angles, which feeds marker spans through ca1–ca5 into
 * alpha1–alpha5 before the text is drawn. Paints, colors and bitmaps are static members of Tools
 * shared with other code, and color and line choices are also saved to the Userinfo preferences.
 */
using System;
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.IO;

namespace SCODIAC
{
    /// <summary>
    /// All layout values are whole pixels derived from the canvas size, so integer division and
    /// truncation shape every position and hit box below.
    /// </summary>
    public class _5_Sagital_measurement_acc_to_Stolinsky : View
    {
        /// <summary>
        /// Icon drawn over the bottom-right cell that toggles the color menu; its bounds are set on
        /// every frame from the canvas size.
        /// </summary>
        readonly Drawable color_ch;
        readonly Drawable rotate;
        float _lastTouchX;
        float _lastTouchY;
        float _posX;
        float _posY;
        private static readonly int InvalidPointerId = -1;
        /// <summary>
        /// Id of the pointer whose motion drives drags; it is replaced when that pointer lifts
        /// while another stays down.
        /// </summary>
        private int _activePointerId = InvalidPointerId;
        /// <summary>
        /// Marker grabbed by the current press: 1–9 select sx1/sy1 to sx9/sy9, and 0 means Move
        /// shifts nothing.
        /// </summary>
        private int ss;
        /// <summary>
        /// Each sxN/syN pair is a marker position handed to the Tools drawing calls and used as the
        /// anchor of that marker's hit box and line ends.
        /// </summary>
        private int sx1;
        private int sx2;
        private int sx3;
        private int sx4;
        private int sx5;
        private int sx6;
        private int sx7;
        private int sx8;
        private int sx9;
        private int sx;
        private int sy1;
        private int sy2;
        private int sy3;
        private int sy4;
        private int sy5;
        private int sy6;
        private int sy7;
        private int sy8;
        private int sy9;
        private int sy;
        /// <summary>
        /// cx and cy are the top-left of the bottom-right cell, one cell of size ci in from the
        /// right and bottom edges; the menu cells stack upward from there.
        /// </summary>
        private int cx;
        private int cy;
        private int height;
        private int width;
        /// <summary>
        /// icony is a twentieth of the height and iconx three times that; the marker hit boxes,
        /// line ends and text positions are multiples of these.
        /// </summary>
        private int iconx;
        private int icony;
        /// <summary>
        /// A sixth of iconx and of icony; line ends sit thirdx or 5 * thirdx right of a marker's x.
        /// </summary>
        private int thirdx;
        private int thirdy;
        private int halfx;
        private int halfy;
        /// <summary>
        /// Side of a menu cell, a tenth of the canvas height rounded to the nearest pixel.
        /// </summary>
        private int ci;
        /// <summary>
        /// At most one menu is open: every branch that opens one clears the other, and every choice
        /// clears both.
        /// </summary>
        private bool ChooseS;
        private bool ChooseC;
        /// <summary>
        /// While true, the next OnDraw recomputes the layout and puts every marker back at its
        /// start position.
        /// </summary>
        private bool start = true;
        /// <summary>
        /// x and y are scratch spans reused by Angles; alpha1–alpha5 hold the last angles in
        /// degrees, shown by OnDraw.
        /// </summary>
        private double x, y, alpha1, alpha2, alpha3, alpha4, alpha5;
        /// <summary>
        /// Selects which side the single marker 1 and the column of markers 2–9 start on, and which
        /// way the hit boxes and line ends face.
        /// </summary>
        private bool rotation;
        /// <summary>
        /// Private preferences store that receives the Color (1–6) and Line (10, 7 or 4) choices.
        /// </summary>
        private ISharedPreferences pref = Android.App.Application.Context.GetSharedPreferences("Userinfo", FileCreationMode.Private);

        public _5_Sagital_measurement_acc_to_Stolinsky(Context context)
            : base(context, null, 0)
        {
            // Loaded once here and reused on every frame.
            color_ch = context.Resources.GetDrawable(Resource.Drawable.color_chooser);

        }

        /// <summary>
        /// Every event is consumed. A press picks a target, a drag moves the picked marker, a
        /// release ends the drag, and a second finger can take over when the first lifts.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent ev)
        {
            MotionEventActions actionMasked = (ev.Action & MotionEventActions.Mask);
            string Scans = Android.OS.Environment.ExternalStorageDirectory + Java.IO.File.Separator + "SCODIAC";
            string path = System.IO.Path.Combine(Scans, "ScodiacSettings_Stroke.txt");
            string path1 = System.IO.Path.Combine(Scans, "ScodiacSettings_Color.txt");

            switch (actionMasked)
            {
                case MotionEventActions.Down:
                    _lastTouchX = ev.GetX();
                    _lastTouchY = ev.GetY();
                    _activePointerId = ev.GetPointerId(0);

                    // The six color cells exist only while ChooseC is set and stack upward from
                    // the toggle cell. With height 1000 and width 600, ci is 100, cx 500 and cy
                    // 900. Color 1 then covers x 500–600, y 800–900, and color 6 covers y 300–400.
                    // The bounds are strict, so a touch exactly on a cell edge falls through to
                    // the later checks.
                    if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - ci) && _lastTouchY < cy && ChooseC) //change to black(1)
                    {
                        try
                        {
                            // Apply updates the preferences in memory at once and writes to
                            // storage in the background. The color is then copied into both the
                            // line paint and the text paint.
                            var editor = pref.Edit();
                            editor.PutInt("Color", 1);
                            editor.Apply();

                            Tools.ToolP.Color = Tools.C1.Color;
                            Tools.TextP.Color = Tools.C1.Color; ChooseC = false; ChooseS = false;
                        }
                        catch (Exception){ }

                    }


                    else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - 2 * ci) && _lastTouchY < (cy - ci) && ChooseC) //change to red(2)
                    {
                        try
                        {
                            var editor = pref.Edit();
                            editor.PutInt("Color", 2);
                            editor.Apply();
                            
                            Tools.ToolP.Color = Tools.C2.Color;
                            Tools.TextP.Color = Tools.C2.Color; ChooseC = false; ChooseS = false;
                        }
                        catch (Exception){ }

                    }

                    else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - 3 * ci) && _lastTouchY < (cy - 2 * ci) && ChooseC) //change to blue(3)
                    {
                        try
                        {
                            var editor = pref.Edit();
                            editor.PutInt("Color", 3);
                            editor.Apply();
                            
                            Tools.ToolP.Color = Tools.C3.Color;
                            Tools.TextP.Color = Tools.C3.Color; ChooseC = false; ChooseS = false;
                        }
                        catch (Exception){ }

                    }

                    else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - 4 * ci) && _lastTouchY < (cy - 3 * ci) && ChooseC) //change to yellow(4)
                    {
                        try
                        {
                            var editor = pref.Edit();
                            editor.PutInt("Color", 4);
                            editor.Apply();
                            
                            Tools.ToolP.Color = Tools.C4.Color;
                            Tools.TextP.Color = Tools.C4.Color; ChooseC = false; ChooseS = false;
                        }
                        catch (Exception){ }

                    }

                    else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - 5 * ci) && _lastTouchY < (cy - 4 * ci) && ChooseC) //change to orange(5)
                    {
                        try
                        {
                            var editor = pref.Edit();
                            editor.PutInt("Color", 5);
                            editor.Apply();
                            
                            Tools.ToolP.Color = Tools.C5.Color;
                            Tools.TextP.Color = Tools.C5.Color; ChooseC = false; ChooseS = false;
                        }
                        catch (Exception){ }

                    }

                    else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - 6 * ci) && _lastTouchY < (cy - 5 * ci) && ChooseC) //change to green(6)
                    {
                        try
                        {
                            var editor = pref.Edit();
                            editor.PutInt("Color", 6);
                            editor.Apply();
                            
                            Tools.ToolP.Color = Tools.C6.Color;
                            Tools.TextP.Color = Tools.C6.Color; ChooseC = false; ChooseS = false;
                        }
                        catch (Exception){ }

                    }

                    else if (_lastTouchX > (cx - ci) && _lastTouchX < cx && _lastTouchY > (cy - ci) && _lastTouchY < cy && ChooseS)
                    {
                        try
                        {
                            // The three line cells sit in the column left of the color cells, x
                            // from cx - ci to cx. The lowest sets stroke L3 and saves 10, the next
                            // L2 and 7, and the top L1 and 4; only the line paint changes.
                            Tools.ToolP.StrokeWidth = Tools.L3.StrokeWidth; ;
                            var editor = pref.Edit();
                            editor.PutInt("Line", 10); 
                            editor.Apply();

                            ChooseC = false; ChooseS = false;
                        }
                        catch (Exception){ }

                    }

                    else if (_lastTouchX > (cx - ci) && _lastTouchX < cx && _lastTouchY > (cy - 2 * ci) && _lastTouchY < (cy - ci) && ChooseS)

                    {
                        try
                        {
                            Tools.ToolP.StrokeWidth = Tools.L2.StrokeWidth;
                            var editor = pref.Edit();
                            editor.PutInt("Line", 7);
                            editor.Apply();
                            ChooseC = false; ChooseS = false;
                        }
                        catch (Exception){}

                    }

                    else if (_lastTouchX > (cx - ci) && _lastTouchX < cx && _lastTouchY > (cy - 3 * ci) && _lastTouchY < (cy - 2 * ci) && ChooseS)

                    {
                        try
                        {
                            Tools.ToolP.StrokeWidth = Tools.L1.StrokeWidth;
                            var editor = pref.Edit();
                            editor.PutInt("Line", 4); 
                            editor.Apply();

                            ChooseC = false; ChooseS = false;
                        }
                        catch (Exception){ }

                    }

                    else if (_lastTouchX > (sx1 - 2 * thirdx) && _lastTouchX < (sx1 + 2 * thirdx) && _lastTouchY > sy1 && _lastTouchY < (sy1 + icony) && !rotation) // Moving the points
                    {
                        // Marker hit boxes are tested in number order, so where two overlap the
                        // lower number wins. With the default layout (height 1000, width 600),
                        // marker 1 answers at x 25–125, y 250–300. Markers 2–8 answer four to
                        // eight thirdx right of their x, e.g. marker 2 at x 475–575, y 200–250.
                        ss = 1;
                    }

                    else if (_lastTouchX > (sx2 + 4 * thirdx) && _lastTouchX < (sx2 + 8 * thirdx) && _lastTouchY > sy2 && _lastTouchY < (sy2 + icony) && !rotation)
                    {
                        ss = 2;
                    }

                    else if (_lastTouchX > (sx3 + 4 * thirdx) && _lastTouchX < (sx3 + 8 * thirdx) && _lastTouchY > sy3 && _lastTouchY < (sy3 + icony) && !rotation)
                    {
                        ss = 3;
                    }

                    else if (_lastTouchX > (sx4 + 4 * thirdx) && _lastTouchX < (sx4 + 8 * thirdx) && _lastTouchY > sy4 && _lastTouchY < (sy4 + icony) && !rotation)
                    {
                        ss = 4;
                    }

                    else if (_lastTouchX > (sx5 + 4 * thirdx) && _lastTouchX < (sx5 + 8 * thirdx) && _lastTouchY > sy5 && _lastTouchY < (sy5 + icony) && !rotation)
                    {
                        ss = 5;
                    }

                    else if (_lastTouchX > (sx6 + 4 * thirdx) && _lastTouchX < (sx6 + 8 * thirdx) && _lastTouchY > sy6 && _lastTouchY < (sy6 + icony) && !rotation)
                    {
                        ss = 6;
                    }

                    else if (_lastTouchX > (sx7 + 4 * thirdx) && _lastTouchX < (sx7 + 8 * thirdx) && _lastTouchY > sy7 && _lastTouchY < (sy7 + icony) && !rotation)
                    {
                        ss = 7;
                    }

                    else if (_lastTouchX > (sx8 + 4 * thirdx) && _lastTouchX < (sx8 + 8 * thirdx) && _lastTouchY > sy8 && _lastTouchY < (sy8 + icony) && !rotation)
                    {
                        ss = 8;
                    }

                    else if (_lastTouchX > sx9 && _lastTouchX < (sx9 + icony) && _lastTouchY > (sy9 - 2 * thirdx) && _lastTouchY < (sy9 + 2 * thirdx) && !rotation)
                    {
                        // Marker 9's box is turned: it spans icony across and four thirdx down,
                        // centred on sy9, so with defaults x 375–425 and y 0–100.
                        ss = 9;
                    }

                    else if (_lastTouchX > (sx1 + 4 * thirdx) && _lastTouchX < (sx1 + 8 * thirdx) && _lastTouchY > sy1 && _lastTouchY < (sy1 + icony) && rotation)
                    {
                        // With the sides switched the box shapes swap: marker 1 takes the offset
                        // box and markers 2–8 take the centred one.
                        ss = 1;
                    }

                    else if (_lastTouchX > (sx2 - 2 * thirdx) && _lastTouchX < (sx2 + 2 * thirdx) && _lastTouchY > sy2 && _lastTouchY < (sy2 + icony) && rotation)
                    {
                        ss = 2;
                    }

                    else if (_lastTouchX > (sx3 - 2 * thirdx) && _lastTouchX < (sx3 + 2 * thirdx) && _lastTouchY > sy3 && _lastTouchY < (sy3 + icony) && rotation)
                    {
                        ss = 3;
                    }

                    else if (_lastTouchX > (sx4 - 2 * thirdx) && _lastTouchX < (sx4 + 2 * thirdx) && _lastTouchY > sy4 && _lastTouchY < (sy4 + icony) && rotation)
                    {
                        ss = 4;
                    }

                    else if (_lastTouchX > (sx5 - 2 * thirdx) && _lastTouchX < (sx5 + 2 * thirdx) && _lastTouchY > sy5 && _lastTouchY < (sy5 + icony) && rotation)
                    {
                        ss = 5;
                    }

                    else if (_lastTouchX > (sx6 - 2 * thirdx) && _lastTouchX < (sx6 + 2 * thirdx) && _lastTouchY > sy6 && _lastTouchY < (sy6 + icony) && rotation)
                    {
                        ss = 6;
                    }

                    else if (_lastTouchX > (sx7 - 2 * thirdx) && _lastTouchX < (sx7 + 2 * thirdx) && _lastTouchY > sy7 && _lastTouchY < (sy7 + icony) && rotation)
                    {
                        ss = 7;
                    }

                    else if (_lastTouchX > (sx8 - 2 * thirdx) && _lastTouchX < (sx8 + 2 * thirdx) && _lastTouchY > sy8 && _lastTouchY < (sy8 + icony) && rotation)
                    {
                        ss = 8;
                    }

                    else if (_lastTouchX > sx9 && _lastTouchX < (sx9 + icony) && _lastTouchY > (sy9 - 2 * thirdx) && _lastTouchY < (sy9 + 2 * thirdx) && rotation)
                    {
                        ss = 9;
                    }

                    else if (_lastTouchX > (thirdy / 3 + iconx * 1.2f) && _lastTouchX < (cx - ci) && _lastTouchY > (height - icony * 0.9f) && _lastTouchY < (cy + ci)) //Sides changer
                    {
                        // The switch band lies in the bottom panel and ends at cx - ci, where the
                        // line toggle starts. With height 1000 and width 600 it spans x 182–400
                        // and y 955–1000. Switching closes both menus.
                        if (!rotation)
                        {
                            rotation = true;
                            ChooseC = false; ChooseS = false;
                        }

                        else
                        {
                            rotation = false;
                            ChooseC = false; ChooseS = false;
                        }

                        // Forces a fresh layout on the next draw, which also drops any marker
                        // positions set by dragging.
                        start = true;
                    }

                    else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > cy && _lastTouchY < (cy + ci)) //Paint chooser
                    {

                        // Pressing the bottom-right cell opens the color menu, closing the line
                        // menu, or closes both if the color menu was already open.
                        if (!ChooseC)
                        {
                            ChooseC = true; ChooseS = false;
                        }

                        else { ChooseC = false; ChooseS = false; }
                    }

                    else if (_lastTouchX > (cx - ci) && _lastTouchX < cx && _lastTouchY > cy && _lastTouchY < (cy + ci))
                    {

                        // Same toggle for the line menu in the cell left of it.
                        if (!ChooseS)
                        {
                            ChooseC = false; ChooseS = true;
                        }

                        else { ChooseC = false; ChooseS = false; }
                    }

                    // A press itself does not redraw; the menu and side changes made here show
                    // once Up calls Invalidate.
                    break;

                case MotionEventActions.Up:

                    // Ending the drag here means a later Move with no new press shifts no marker.
                    ss = 0;
                    Invalidate();
                    break;

                case MotionEventActions.Move:

                    // Find the index of the active pointer and fetch its position
                    int pointerIndex = ev.FindPointerIndex(_activePointerId);
                    // Reads the tracked pointer rather than index 0, so a second finger does not
                    // disturb the drag.
                    float x = ev.GetX(pointerIndex);
                    float y = ev.GetY(pointerIndex);

                    // Calculate the distance moved
                    float dx = x - _lastTouchX;
                    float dy = y - _lastTouchY;

                    // Only the marker in ss moves, by the whole-pixel part of the delta; with ss
                    // at 0 the view is still redrawn.
                    if (ss == 1)

                    {
                        sx1 = sx1 + (int)dx;
                        sy1 = sy1 + (int)dy;
                    }
                    else if (ss == 2)

                    {
                        sx2 = sx2 + (int)dx;
                        sy2 = sy2 + (int)dy;
                    }
                    else if (ss == 3)

                    {
                        sx3 = sx3 + (int)dx;
                        sy3 = sy3 + (int)dy;
                    }
                    else if (ss == 4)

                    {
                        sx4 = sx4 + (int)dx;
                        sy4 = sy4 + (int)dy;
                    }
                    else if (ss == 5)

                    {
                        sx5 = sx5 + (int)dx;
                        sy5 = sy5 + (int)dy;
                    }
                    else if (ss == 6)

                    {
                        sx6 = sx6 + (int)dx;
                        sy6 = sy6 + (int)dy;
                    }
                    else if (ss == 7)

                    {
                        sx7 = sx7 + (int)dx;
                        sy7 = sy7 + (int)dy;
                    }
                    else if (ss == 8)

                    {
                        sx8 = sx8 + (int)dx;
                        sy8 = sy8 + (int)dy;
                    }
                    else if (ss == 9)
                    {
                        sx9 = sx9 + (int)dx;
                        sy9 = sy9 + (int)dy;
                    }


                    _posX += dx;
                    _posY += dy;
                    Invalidate();

                    // The reference point advances by the whole pixels applied after every Move,
                    // so the next delta is step by step and keeps the fraction left over.
                    _lastTouchX += (int)dx;
                    _lastTouchY += (int)dy;

                    break;

                case MotionEventActions.Cancel:
                    // A cancelled gesture drops both the tracked pointer and the grabbed marker.
                    _activePointerId = InvalidPointerId;
                    ss = 0;
                    break;

                case MotionEventActions.PointerUp:
                    // Extract the index of the pointer that left the touch sensor
                    int pointerIndex1 = ((int)ev.Action & (int)MotionEventActions.PointerIndexMask) >> (int)MotionEventActions.PointerIndexShift;

                    if (ev.GetPointerId(pointerIndex1) == _activePointerId)
                    {
                        // Only two pointers are considered: if index 0 lifted, index 1 takes over,
                        // otherwise index 0. Resetting the reference point to the new finger keeps
                        // the next delta from jumping.
                        int newPointerIndex = pointerIndex1 == 0 ? 1 : 0;
                        _lastTouchX = ev.GetX(newPointerIndex);
                        _lastTouchY = ev.GetY(newPointerIndex);
                        _activePointerId = ev.GetPointerId(newPointerIndex);
                    }
                    break;
            }

            return true;

        }

        /// <summary>
        /// Each frame lays out if needed, draws the background, recomputes the angles, then draws
        /// the panel, lines, markers, menus, readouts and the color icon. Anything thrown inside is
        /// reported in a dialog.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            try
            {
                if (start)
                {
                    DisplayMetrics dm = Resources.DisplayMetrics;

                    // Example with a 600 × 1000 canvas: icony 50, iconx 150, halfx 75, halfy 25,
                    // thirdx 25, thirdy 8, ci 100, cy 900, cx 500.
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
                    cx = width - (ci);

                    sx = width - 4 * ci;
                    sy = height - ci;

                    // Integer division runs left to right: height 1000 gives sy1 250, sy2–sy8 at
                    // 200 to 800 and sy9 50. Height 1234 gives 123 per tenth, so sy1 is 307 and
                    // sy2 246.
                    sy1 = height / 10 * 5 / 2;
                    sy2 = height / 10 * 2;
                    sy3 = height / 10 * 3;
                    sy4 = height / 10 * 4;
                    sy5 = height / 10 * 5;
                    sy6 = height / 10 * 6;
                    sy7 = height / 10 * 7;
                    sy8 = height / 10 * 8;
                    sy9 = height / 20;


                    if (!rotation)
                    {


                        // 3 * iconx / 2 is evaluated as (3 * iconx) / 2, so with width 600 marker
                        // 1 starts at x 75 and markers 2–9 at 375.
                        sx1 = iconx / 2;

                        sx2 = width - 3 * iconx / 2;
                        sx3 = width - 3 * iconx / 2;
                        sx4 = width - 3 * iconx / 2;
                        sx5 = width - 3 * iconx / 2;
                        sx6 = width - 3 * iconx / 2;
                        sx7 = width - 3 * iconx / 2;
                        sx8 = width - 3 * iconx / 2;
                        sx9 = width - 3 * iconx / 2;

                    }


                    else

                    {

                        // Mirrored start: marker 1 at 375, markers 2–8 at 75, and marker 9 at 175
                        // with the 600 × 1000 example.
                        sx1 = width - (iconx / 2 + iconx);

                        sx2 = 3 * iconx / 2 - iconx;
                        sx3 = 3 * iconx / 2 - iconx;
                        sx4 = 3 * iconx / 2 - iconx;
                        sx5 = 3 * iconx / 2 - iconx;
                        sx6 = 3 * iconx / 2 - iconx;
                        sx7 = 3 * iconx / 2 - iconx;
                        sx8 = 3 * iconx / 2 - iconx;
                        sx9 = 3 * iconx / 2 - icony;
                    }
                    // Cleared so that later frames keep the dragged positions.
                    start = false;
                }

                // Draw the background
                if (Tools.st == true) { canvas.DrawBitmap(Tools.Cameramap, 0, 0, null); }
                else if (Tools.st == false) { canvas.DrawBitmap(Tools.Loadmap, 0, 0, null); }

                // Run before the text is drawn, so each frame's readouts match the marker
                // positions being shown.
                Angles();

                //Tools
                canvas.DrawRect(0, height - (height * 0.115f), width, height, Tools.C); //Field for icons

                canvas.DrawRect(0, height - (height * 0.112f), width, height, Tools.Panel); //Line

                //each line
                if (!rotation)
                {
                    // The first two lines join marker 9 and marker 1 to marker 2. The third runs
                    // from marker 1 level at sy1 as a horizontal reference. The others join
                    // markers 3–4, 5–6 and 7–8.
                    canvas.DrawLine(sx9 + thirdx, sy9 + 5 * thirdx, sx2 + thirdx, sy2 + halfy, Tools.ToolP);
                    canvas.DrawLine(sx1 + 5 * thirdx, sy1 + halfy, sx2 + thirdx, sy2 + halfy, Tools.ToolP);
                    canvas.DrawLine(sx1 + 5 * thirdx, sy1 + halfy, sx2 + thirdx, sy1 + halfy, Tools.ToolP);

                    canvas.DrawLine(sx3 + thirdx, sy3 + halfy, sx4 + thirdx, sy4 + halfy, Tools.ToolP);
                    canvas.DrawLine(sx5 + thirdx, sy5 + halfy, sx6 + thirdx, sy6 + halfy, Tools.ToolP);
                    canvas.DrawLine(sx7 + thirdx, sy7 + halfy, sx8 + thirdx, sy8 + halfy, Tools.ToolP);

                    //each point
                    Tools.ToolL(canvas, sx1, sy1, halfy, icony, iconx);
                    // Markers are drawn after the lines so that they sit on top.
                    Tools.ToolR(canvas, sx2, sy2, halfy, icony, iconx);
                    Tools.ToolR(canvas, sx3, sy3, halfy, icony, iconx);
                    Tools.ToolR(canvas, sx4, sy4, halfy, icony, iconx);
                    Tools.ToolR(canvas, sx5, sy5, halfy, icony, iconx);
                    Tools.ToolR(canvas, sx6, sy6, halfy, icony, iconx);
                    Tools.ToolR(canvas, sx7, sy7, halfy, icony, iconx);
                    Tools.ToolR(canvas, sx8, sy8, halfy, icony, iconx);
                    Tools.ToolU(canvas, sx9, sy9, halfy, icony, iconx);

                }

                else
                {
                    // Mirrored version: the line ends move to the other side of each marker,
                    // matching the swapped hit boxes.
                    canvas.DrawLine(sx9 + thirdx, sy9 + 5 * thirdx, sx2 + 5 * thirdx, sy2 + halfy, Tools.ToolP);
                    canvas.DrawLine(sx1 + thirdx, sy1 + halfy, sx2 + 5 * thirdx, sy2 + halfy, Tools.ToolP);
                    canvas.DrawLine(sx1 + thirdx, sy1 + halfy, sx2 + 5 * thirdx, sy1 + halfy, Tools.ToolP);

                    canvas.DrawLine(sx3 + 5 * thirdx, sy3 + halfy, sx4 + 5 * thirdx, sy4 + halfy, Tools.ToolP);
                    canvas.DrawLine(sx5 + 5 * thirdx, sy5 + halfy, sx6 + 5 * thirdx, sy6 + halfy, Tools.ToolP);
                    canvas.DrawLine(sx7 + 5 * thirdx, sy7 + halfy, sx8 + 5 * thirdx, sy8 + halfy, Tools.ToolP);

                    Tools.ToolR(canvas, sx1, sy1, halfy, icony, iconx);
                    Tools.ToolL(canvas, sx2, sy2, halfy, icony, iconx);
                    Tools.ToolL(canvas, sx3, sy3, halfy, icony, iconx);
                    Tools.ToolL(canvas, sx4, sy4, halfy, icony, iconx);
                    Tools.ToolL(canvas, sx5, sy5, halfy, icony, iconx);
                    Tools.ToolL(canvas, sx6, sy6, halfy, icony, iconx);
                    Tools.ToolL(canvas, sx7, sy7, halfy, icony, iconx);
                    Tools.ToolL(canvas, sx8, sy8, halfy, icony, iconx);
                    Tools.ToolU(canvas, sx9, sy9, halfy, icony, iconx);

                }

                // The menus receive the open flags, and the line menu also gets the current line
                // color.
                Tools.Cchooser(canvas, height, width, ci, ChooseC);
                Tools.Schooser(canvas, height, width, ci, Tools.ToolP.Color, ChooseS);

                // Two columns of three rows: SSp, HPp and TKp on the left; CIp, LLp and the switch
                // label on the right. TKp shows alpha3 + alpha4 and LLp shows alpha5 + alpha4.
                canvas.DrawText("HPp=" + alpha1.ToString() + "°", thirdy / 3, height - icony * 0.9f, Tools.TextBlack);
                canvas.DrawText("CIp=" + alpha2.ToString() + "°", thirdy / 3 + iconx * 1.4f, height - icony * 1.6f, Tools.TextBlack);
                canvas.DrawText("TKp=" + (alpha3 + alpha4).ToString() + "°", thirdy / 3, height - icony * 0.2f, Tools.TextBlack);
                canvas.DrawText("LLp=" + (alpha5 + alpha4).ToString() + "°", thirdy / 3 + iconx * 1.4f, height - icony * 0.9f, Tools.TextBlack);
                // TextBlack is shared, so bold is switched on only around the switch label and
                // reset at once.
                Tools.TextBlack.FakeBoldText = true;
                canvas.DrawText(">Switch sides<", thirdy / 3 + iconx * 1.1f, height - icony * 0.2f, Tools.TextBlack);
                Tools.TextBlack.FakeBoldText = false;
                canvas.DrawText("SSp=" + alpha5.ToString() + "°", thirdy / 3, height - icony * 1.6f, Tools.TextBlack);

                // With a 1200 × 2000 canvas the icon covers x 1000–1200 and y 1785–1985, over the
                // color toggle cell at y 1800–2000.
                color_ch.SetBounds(width - Convert.ToInt32(height * 0.10f), height - Convert.ToInt32(height * 0.1075f), width, height - Convert.ToInt32(height * 0.0075f));
                color_ch.Draw(canvas);
            }

            catch (Exception ex)
            {
                // Any failure above, such as a missing shared bitmap, shows its message. Pressing
                // Ok starts MainActivity.
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Context);
                alert.SetTitle("Error loading image, restart app");
                alert.SetMessage(ex.Message);
                alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    Context.StartActivity(typeof(MainActivity));
                });
                Android.App.Dialog dialog = alert.Create();
                dialog.Show();
            }
        }

        /// <summary>
        /// alpha1 is the angle of the line from the horizontal: atan(d/d2) with d the vertical and
        /// d2 the horizontal span, turned into degrees with no sign and rounded to 0.1. For
        /// example, d=30 and d2=40 give atan(0.75) = 36.87°, which is 36.9. If d2 is 0, the line
        /// is vertical and the result is 90.
        /// </summary>
        public void ca1(double d, double d2)
        {
            if (d2 != 0)
            {
                this.alpha1 = Math.Atan(d / d2);
            }
            else
            {
                this.alpha1 = Math.PI / 2;
            }
            this.alpha1 = this.alpha1 * 180 / Math.PI;
            this.alpha1 = (Math.Round((Math.Abs(this.alpha1)), 1));
        }

        /// <summary>
        /// Same steps as ca1, writing alpha2: angle of the span from the horizontal, 90 when the
        /// horizontal span is 0.
        /// </summary>
        public void ca2(double d, double d2)
        {
            if (d2 != 0)
            {
                this.alpha2 = Math.Atan(d / d2);
            }
            else
            {
                this.alpha2 = Math.PI / 2;
            }
            this.alpha2 = this.alpha2 * 180 / Math.PI;
            this.alpha2 = (Math.Round((Math.Abs(this.alpha2)), 1));
        }

        /// <summary>
        /// Measures from the vertical instead: atan(d2/d) with d the vertical and d2 the horizontal
        /// span. For example d=40 and d2=30 give 36.87°, shown as 36.9.
        /// </summary>
        public void ca3(double d, double d2)
        {
            if (d != 0)
            {
                this.alpha3 = Math.Atan(d2 / d);
            }
            else
            {
                // With no vertical span the division is skipped and the angle is 0.
                this.alpha3 = 0;
            }
            this.alpha3 = this.alpha3 * 180 / Math.PI;
            this.alpha3 = (Math.Round((Math.Abs(this.alpha3)), 1));
        }

        /// <summary>
        /// Same as ca3 but writes alpha4, which both TKp and LLp add in.
        /// </summary>
        public void ca4(double d, double d2)
        {
            if (d != 0)
            {
                this.alpha4 = Math.Atan(d2 / d);
            }
            else
            {
                this.alpha4 = 0;
            }
            this.alpha4 = this.alpha4 * 180 / Math.PI;
            this.alpha4 = (Math.Round((Math.Abs(this.alpha4)), 1));
        }
        /// <summary>
        /// Same as ca3 but writes alpha5, shown alone as SSp and added to alpha4 for LLp.
        /// </summary>
        public void ca5(double d, double d2)
        {
            if (d != 0)
            {
                this.alpha5 = Math.Atan(d2 / d);
            }
            else
            {
                this.alpha5 = 0;
            }
            this.alpha5 = this.alpha5 * 180 / Math.PI;
            this.alpha5 = (Math.Round((Math.Abs(this.alpha5)), 1));
        }

        /// <summary>
        /// Each of the five angles takes the horizontal and vertical spans between the line ends of
        /// one marker pair and passes them vertical first. Both spans are absolute, so direction
        /// does not matter. The ends use thirdx or 5 * thirdx depending on rotation, mirroring
        /// OnDraw.
        /// </summary>
        public void Angles()
        {
            try
            {
                if (!rotation)
                {

                    //First angle
                    this.x = (Math.Abs((sx2 + thirdx) - (sx9 + halfy)));
                    this.y = (Math.Abs((sy2 + halfy) - (sy9 + 5 * thirdx)));
                    // With the 600 × 1000 start layout, markers 9 and 2 share x 400, so x is 0 and
                    // HPp starts at 90.
                    ca1(this.y, this.x);

                    //Second angle
                    this.x = (Math.Abs((sx2 + thirdx) - (sx1 + 5 * thirdx)));
                    this.y = (Math.Abs((sy1 + halfy) - (sy2 + halfy)));
                    // Start layout example: x = |400 - 200| = 200 and y = |275 - 225| = 50, so
                    // atan(0.25) gives CIp 14.0.
                    ca2(this.y, this.x);

                    //Third angle
                    this.x = (Math.Abs((sx4 + thirdx) - (sx3 + thirdx)));
                    this.y = (Math.Abs((sy4 + halfy) - (sy3 + halfy)));
                    // At start markers 3 and 4 share x, so x is 0 and y is 100. ca3(100, 0) gives
                    // atan(0) = 0, and so do the other two pairs.
                    ca3(this.y, this.x);

                    //Fourth angle
                    this.x = (Math.Abs((sx6 + thirdx) - (sx5 + thirdx)));
                    this.y = (Math.Abs((sy6 + halfy) - (sy5 + halfy)));
                    ca4(this.y, this.x);

                    //Fifth angle
                    this.x = (Math.Abs((sx8 + thirdx) - (sx7 + thirdx)));
                    this.y = (Math.Abs((sy8 + halfy) - (sy7 + halfy)));
                    ca5(this.y, this.x);



                }
                else
                {
                    //First angle
                    this.x = (Math.Abs((sx2 + 5 * thirdx) - (sx9 + halfy)));
                    this.y = (Math.Abs((sy2 + halfy) - (sy9 + 5 * thirdx)));
                    // The mirrored ends give the same spans at start, e.g. marker 2 at 75 + 125
                    // and marker 9 at 175 + 25 both give 200.
                    ca1(this.y, this.x);

                    //Second angle
                    this.x = (Math.Abs((sx2 + 5 * thirdx) - (sx1 + thirdx)));
                    this.y = (Math.Abs((sy1 + halfy) - (sy2 + halfy)));
                    ca2(this.y, this.x);

                    //Third angle
                    this.x = (Math.Abs((sx4 + 5 * thirdx) - (sx3 + 5 * thirdx)));
                    this.y = (Math.Abs((sy4 + halfy) - (sy3 + halfy)));
                    ca3(this.y, this.x);

                    //Fourth angle
                    this.x = (Math.Abs((sx6 + 5 * thirdx) - (sx5 + 5 * thirdx)));
                    this.y = (Math.Abs((sy6 + halfy) - (sy5 + halfy)));
                    ca4(this.y, this.x);

                    //Fifth angle
                    this.x = (Math.Abs((sx8 + 5 * thirdx) - (sx7 + 5 * thirdx)));
                    this.y = (Math.Abs((sy8 + halfy) - (sy7 + halfy)));
                    ca5(this.y, this.x);
                }
            }

            catch (Exception ex)
            {
                // On failure the MetodChooser activity is started and alpha1–alpha5 keep their
                // last values for this frame.
                Context.StartActivity(typeof(MetodChooser));
            }
        }
    }
}
