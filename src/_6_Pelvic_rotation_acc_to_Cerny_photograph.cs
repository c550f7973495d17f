/*
 * Shows a camera or gallery photo with three draggable markers whose vertical lines lie over it,
 * and reports an angle computed from the markers' horizontal spacing. The first OnDraw pass sizes
 * every icon, menu cell and marker start position from the canvas, and later passes reuse those
 * fields. OnTouchEvent opens or closes the colour and stroke menus, applies a picked slot, or
 * selects a marker on Down. It drags the selected marker on Move and releases it on Up, calling
 * Invalidate so OnDraw repaints. Each repaint calls Angles before drawing the text, and picked
 * colours and strokes go both into shared preferences and into the shared Tools paints.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using System.IO;

namespace SCODIAC
{
    /// <summary>
    /// Touch state and layout live in instance fields shared by OnTouchEvent, OnDraw and Angles;
    /// layout fields stay zero until the first OnDraw, so touches before that match no region.
    /// </summary>
    public class _6_Pelvic_rotation_acc_to_Cerny_photograph : View
    {
        /// <summary>
        /// Value meaning no finger is tracked; Cancel resets the active pointer to it.
        /// </summary>
        static readonly int InvalidPointerId = -1;
        /// <summary>
        /// Loaded once in the constructor and drawn over the colour-menu toggle cell on every
        /// repaint.
        /// </summary>
        Drawable color_ch;
        /// <summary>
        /// True until the first OnDraw has derived the layout from the canvas size; the layout is
        /// not recomputed later, so a later size change keeps the first values.
        /// </summary>
        bool start = true;
        /// <summary>
        /// Finger whose motion drives dragging; set on Down and handed to the other finger on
        /// PointerUp when this one lifts.
        /// </summary>
        int _activePointerId = InvalidPointerId;

        float _lastTouchX;
        float _lastTouchY;
        float _posX;
        float _posY;

        /// <summary>
        /// Selected marker: 1, 2 or 3 while dragging, 0 when none; Up and Cancel clear it.
        /// </summary>
        int ss;
        /// <summary>
        /// sx1 to sx3 are the left edges of the three marker icons and change with horizontal
        /// drags.
        /// </summary>
        int sx1;     int sx2;     int sx3;     int sx4;     int sx5;     int sx6;
        /// <summary>
        /// sy1 to sy3 are the icon tops; only sy2 changes after layout, because only marker 2 is
        /// dragged vertically.
        /// </summary>
        int sy1;     int sy2;     int sy3;     int sy4;     int sy5;     int sy6;
        /// <summary>
        /// cx and cy are the top-left corner of the bottom-right menu cell, whose side is ci; the
        /// icon sizes derive from the canvas height.
        /// </summary>
        int cx;      int cy;      int height;  int width;   int iconx;   int icony;
        int thirdx;  int thirdy;  int halfx;   int halfy;   int ci;
        
        /// <summary>
        /// Which menu is open; every Down branch leaves at most one of the two true.
        /// </summary>
        bool ChooseS, ChooseC;

        ISharedPreferences pref = Android.App.Application.Context.GetSharedPreferences("Userinfo", FileCreationMode.Private);

        /// <summary>
        /// Inputs and result of Angles; the x and y declared inside the Move case are separate
        /// local floats.
        /// </summary>
        double x, y, alpha;

        public _6_Pelvic_rotation_acc_to_Cerny_photograph(Context context) : base(context)
        {
            color_ch = context.Resources.GetDrawable(Resource.Drawable.Ccolor);
        }

        public override Boolean OnTouchEvent(MotionEvent ev)
        {
            // Masking strips the pointer-index bits, so a secondary finger's up event reaches the
            // PointerUp case.
            MotionEventActions action = ev.Action & MotionEventActions.Mask;
            String path = Android.OS.Environment.ExternalStorageDirectory + Java.IO.File.Separator + "SCODIAC";
            string filename = System.IO.Path.Combine(path, "ScodiacSettings_Stroke.txt");
            string filename2 = System.IO.Path.Combine(path, "ScodiacSettings_Color.txt");

            switch (action)
            {

                // Regions are tested in order and the first match wins: colour slots, then stroke
                // slots (each only while its menu is open), then markers, then the two toggle
                // cells, and anything else closes both menus. Down never calls Invalidate, so a
                // menu change appears on the next Move or Up repaint.
                case MotionEventActions.Down:
                    _lastTouchX = ev.GetX();
                    _lastTouchY = ev.GetY();
                    _activePointerId = ev.GetPointerId(0);

                    // Colour slot k spans x from cx to cx+ci and y from cy-k*ci to cy-(k-1)*ci.
                    // With height 2000 and width 1000, ci is 200, cx 800 and cy 1800, so slot 1 is
                    // y 1600–1800 and slot 6 is y 600–800. Comparisons are strict, so a touch
                    // exactly on a boundary falls through to later tests.
                    if (_lastTouchX > cx && _lastTouchX < cx + ci &&
                        _lastTouchY > cy - ci && _lastTouchY < cy && ChooseC)
                    {
                        try
                        {
                            // The slot number is stored under "Color" and Apply writes it in the
                            // background; the drawing and text paints then both take the slot's
                            // colour, and the pick closes both menus.
                            ISharedPreferencesEditor prefEdit = pref.Edit();
                            prefEdit.PutInt("Color", 1);
                            prefEdit.Apply();
                            Tools.ToolP.Color = Tools.C1.Color;
                            Tools.TextP.Color = Tools.C1.Color;
                            ChooseC = false;
                            ChooseS = false;
                        }
                        catch (Exception e) {}
                    }
                    else if (_lastTouchX > cx && _lastTouchX < cx + ci &&
                             _lastTouchY > cy - 2 * ci && _lastTouchY < cy - ci && ChooseC)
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
                        catch (Exception e) {}
                    }
                    else if (_lastTouchX > cx && _lastTouchX < cx + ci &&
                             _lastTouchY > cy - 3 * ci && _lastTouchY < cy - 2 * ci && ChooseC)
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
                        catch (Exception e) {}
                    }
                    else if (_lastTouchX > cx && _lastTouchX < cx + ci &&
                             _lastTouchY > cy - 4 * ci && _lastTouchY < cy - 3 * ci && ChooseC)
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
                        catch (Exception e) {}
                    }
                    else if (_lastTouchX > cx && _lastTouchX < cx + ci &&
                             _lastTouchY > cy - 5 * ci && _lastTouchY < cy - 4 * ci && ChooseC)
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
                        catch (Exception e) {}
                    }
                    else if (_lastTouchX > cx && _lastTouchX < cx + ci &&
                             _lastTouchY > cy - 6 * ci && _lastTouchY < cy - 5 * ci && ChooseC)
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
                        catch (Exception e) {}
                    }
                    else if (_lastTouchX > cx - ci && _lastTouchX < cx &&
                            _lastTouchY > cy - ci && _lastTouchY < cy && ChooseS)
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
                        catch (Exception e) {}
                    }
                    else if (_lastTouchX > cx - ci && _lastTouchX < cx &&
                             _lastTouchY > cy - 2 * ci && _lastTouchY < cy - ci && ChooseS)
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
                        catch (Exception e) {}
                    }
                    else if (_lastTouchX > cx - ci && _lastTouchX < cx &&
                             _lastTouchY > cy - 3 * ci && _lastTouchY < cy - 2 * ci && ChooseS)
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
                        catch (Exception e) {}
                    }
                    else if ((_lastTouchX > sx1) && (_lastTouchX < (sx1 + icony)) &&
                             (_lastTouchY > (sy1 + 4 * thirdx)) && (_lastTouchY < (sy1 + 8 * thirdx)))
                    {
                        ss = 1;
                        ChooseC = false;
                        ChooseS = false;
                    }
                    else if ((_lastTouchX > sx2) && (_lastTouchX < (sx2 + icony)) &&
                             (_lastTouchY > (sy2 + 4 * thirdx)) && (_lastTouchY < (sy2 + 8 * thirdx)))
                    {
                        ss = 2;
                        ChooseC = false;
                        ChooseS = false;
                    }
                    else if ((_lastTouchX > sx3) && (_lastTouchX < (sx3 + icony)) &&
                            (_lastTouchY > (sy3 + 4 * thirdx)) && (_lastTouchY < (sy3 + 8 * thirdx)))
                    {
                        ss = 3;
                        ChooseC = false;
                        ChooseS = false;
                    }
                    else if (_lastTouchX > cx && _lastTouchX < cx + ci &&
                             _lastTouchY > cy && _lastTouchY < cy + ci)
                    {
                        if (ChooseC)
                        {
                            ChooseC = false;
                            ChooseS = false;
                        }
                        else
                        {
                            ChooseC = true;
                            ChooseS = false;
                        }
                    }
                    else if (_lastTouchX > cx - ci && _lastTouchX < cx &&
                             _lastTouchY > cy && _lastTouchY < cy + ci)
                    {
                        if (ChooseS)
                        {
                            ChooseC = false;
                            ChooseS = false;
                        }
                        else
                        {
                            ChooseC = false;
                            ChooseS = true;
                        }
                    }
                    else
                    {
                        ChooseC = false;
                        ChooseS = false;
                    }
                    break;

                // Lifting the finger ends the drag and repaints, which is also when a menu change
                // made on Down becomes visible.
                case MotionEventActions.Up:
                    ss = 0;
                    Invalidate();
                    break;

                case MotionEventActions.Move:
                    // Position of the tracked finger; dx and dy are measured from the last applied
                    // position.
                    int pointerIndex = ev.FindPointerIndex(_activePointerId);
                    float x = ev.GetX(pointerIndex);
                    float y = ev.GetY(pointerIndex);
                    float dx = x - _lastTouchX;
                    float dy = y - _lastTouchY;

                    // Markers 1 and 3 follow only horizontal motion; marker 2 also moves
                    // vertically, carrying the horizontal reference line drawn at sy2 -
                    // 0.15*height. The int cast drops the fraction of each step.
                    if (ss == 1) {
                        sx1 = sx1 + (int)dx;
                    }
                    else if (ss == 2) {
                        sx2 = sx2 + (int)dx;
                        sy2 = sy2 + (int)dy;
                    }
                    else if (ss == 3) {
                        sx3 = sx3 + (int)dx;
                    }

                    // These totals take the full float deltas, and the view repaints even when no
                    // marker is selected.
                    _posX += dx;
                    _posY += dy;
                    Invalidate();
                    // The last position advances by the whole pixels applied after every Move, so
                    // dx and dy are changes since the previous event, with the fraction left over.
                    _lastTouchX += (int)dx;
                    _lastTouchY += (int)dy;
                    break;

                // Cancel drops the tracked finger and the selection but does not repaint.
                case MotionEventActions.Cancel:
                    _activePointerId = InvalidPointerId;
                    ss = 0;
                    break;

                case MotionEventActions.PointerUp:
                    // The lifted finger's index is packed into the action bits and shifted out
                    // here.
                    int pointerIndex2 = ((int) ev.Action & (int) MotionEventActions.PointerIndexMask) >> (int) MotionEventActions.PointerIndexShift;
                    int pointerId = ev.GetPointerId(pointerIndex2);

                    if (pointerId == _activePointerId)
                    {
                        // Tracking passes to the other of the first two fingers, and its position
                        // becomes the new reference, so the next Move does not jump by the
                        // distance between fingers.
                        int newPointerIndex = pointerIndex2 == 0 ? 1 : 0;
                        _lastTouchX = ev.GetX(newPointerIndex);
                        _lastTouchY = ev.GetY(newPointerIndex);
                        _activePointerId = ev.GetPointerId(newPointerIndex);
                    }
                    break;
            }
            // Returning true claims the gesture, so Android keeps delivering its Move and Up
            // events to this view.
            return true;
        }
        
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            try
            {
                // Example for a 1000 x 2000 canvas: icony 100, iconx 300, halfy 50, thirdx 50, ci
                // 200, cy 1800, cx 800. height/10*7 divides first, giving 1400, and sx1, sx2, sx3
                // come to 200, 450, 700, so the icon centres (sx + halfy) fall on the quarter
                // points 250, 500, 750.
                if (start) {
                    DisplayMetrics dm = Resources.DisplayMetrics;
                    height = canvas.Height;
                    width = canvas.Width;
                    
                    icony = (height/20);
                    iconx = icony * 3;

                    halfx = iconx/2;
                    halfy = icony/2;
                    
                    thirdx = iconx/6;
                    thirdy = icony/6;
                    
                    ci = Convert.ToInt32(height * 0.1);
                    cy = height - ci;
                    cx = width - ci;

                    sy1 = height/10 * 7;
                    sy2 = height/10 * 7;
                    sy3 = height/10 * 7;
                    sx1 = (width/4) - halfy;
                    sx2 = (width/4 * 2) - halfy;
                    sx3 = (width/4 * 3) - halfy;

                    start = false;
                }

                // Tools.st picks the camera bitmap over the gallery one; either is drawn unscaled
                // from the top-left corner.
                if(Tools.st)
                {
                    //Drawing photo taken with the camera
                    canvas.DrawBitmap(Tools.Cameramap, 0, 0, null);
                }
                else if(!Tools.st)
                {
                    //Drawing photo from gallery
                    canvas.DrawBitmap(Tools.Loadmap, 0, 0, null);
                }
                
                
                // Runs before the text below so the displayed rotation matches the markers being
                // drawn.
                Angles();
                // The light rectangle starts slightly lower than the coloured one, which leaves a
                // thin coloured strip along the top edge of the bottom text panel.
                canvas.DrawRect(0, height - (height * 0.115F), width, height, Tools.C);
                canvas.DrawRect(0, height - (height * 0.112F), width, height, Tools.Panel);
                canvas.DrawLine(0, sy2 - (height * 0.15F), width, sy2 - (height * 0.15F), Tools.ToolP);
                // Each vertical line runs from its icon up to the top edge at sx + thirdx; thirdx
                // is iconx/6 = 3*icony/6, which in integer division always equals halfy, so the
                // lines pass through the icon centres.
                canvas.DrawLine(sx1 + thirdx, sy1 + thirdx, sx1 + thirdx, 0, Tools.ToolP);
                canvas.DrawLine(sx2 + thirdx, sy2 + thirdx, sx2 + thirdx, 0, Tools.ToolP);
                canvas.DrawLine(sx3 + thirdx, sy3 + thirdx, sx3 + thirdx, 0, Tools.ToolP);


                Tools.ToolD(canvas, sx1, sy1, halfy, icony, iconx);
                Tools.ToolD(canvas, sx2, sy2, halfy, icony, iconx);
                Tools.ToolD(canvas, sx3, sy3, halfy, icony, iconx);

                // Both menus are redrawn with the current open flags; the stroke menu also gets
                // the current drawing colour.
                Tools.Cchooser(canvas, height, width, ci, ChooseC);
                Tools.Schooser(canvas, height, width, ci, Tools.ToolP.Color, ChooseS);

                //Text output
                canvas.DrawText("Pelvic rotation(image)", halfy, height -  Convert.ToInt32(height * 0.065F), Tools.TextBlack);
                // alpha already holds degrees rounded to one decimal.
                canvas.DrawText("rotation = " + alpha.ToString() + "°", halfy, height -  Convert.ToInt32(height * 0.025F), Tools.TextBlack);

                //Fill of circle color chooser
                color_ch.SetBounds(width - Convert.ToInt32(height * 0.1F), height - Convert.ToInt32(height * 0.1075F), width, height - Convert.ToInt32(height * 0.0075F));
                // The bounds form a square of side 0.1*height at the right edge, raised
                // 0.0075*height above the bottom; for 1000 x 2000 that is left 800, top 1785,
                // right 1000, bottom 1985.
                color_ch.Draw(canvas);
            }
            catch(Exception ex)
            {
                //Error loading image alert
                AlertDialog.Builder alert = new AlertDialog.Builder(Context);
                // Any failure while drawing shows the exception message, and the OK button starts
                // MainActivity.
                alert.SetTitle("Error loading image, restart app");
                alert.SetMessage(ex.Message);
                alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    Context.StartActivity(typeof(MainActivity));
                });
                Dialog dialog = alert.Create();
                dialog.Show();
            }
            
        }

        /// <summary>
        /// x and y are the gaps sx2-sx1 and sx3-sx2 (the halfy terms cancel). The larger gap minus
        /// the smaller, over twice the smaller, gives the tangent, and alpha is its arctangent in
        /// degrees to one decimal. Example: sx 200, 500, 650 gives gaps 300 and 150, so 150/300 =
        /// 0.5 and atan 0.5 is 26.565°, shown as 26.6; swapping the gaps gives the same value.
        /// Equal gaps give 0, and a zero denominator sets alpha to 0.
        /// </summary>
        public void Angles()
        {
            try
            { 
                x = sx2 + halfy - (sx1 + halfy);
                y = sx3 + halfy - (sx2 + halfy);
                if (x >= y)
                {
                    x = x - y;
                    y = 2 * y;
                    if (y != 0)
                    {
                        // Abs keeps the angle non-negative when markers are dragged past each
                        // other and a gap turns negative.
                        alpha = Math.Atan(Math.Abs((x) / y));
                    }
                    else
                    {
                        alpha = 0f;
                    }
                    // Converts radians to degrees before rounding.
                    alpha = alpha * 180;
                    alpha = alpha / Math.PI;
                    alpha = Math.Round(alpha, 1);
                }
                else
                {
                    y = y - x;
                    x = 2 * x;
                    if (x != 0)
                    {
                        alpha = Math.Atan(Math.Abs((y) / x));
                    }
                    else
                    {
                        alpha = 0f;
                    }
                    alpha = alpha * 180;
                    alpha = alpha / Math.PI;
                    alpha = Math.Round(alpha, 1);
                }
            }
            catch 
            {
                // An exception while computing leaves this view for the MetodChooser activity.
                Context.StartActivity(typeof(MetodChooser));
            }           
        }
    }
}
