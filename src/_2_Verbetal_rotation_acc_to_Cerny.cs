/*
 * Shows six draggable handles over a camera or loaded bitmap and, on each redraw, turns their
 * positions into rotation angles printed in a bottom bar. OnTouchEvent tests a press against the
 * open menus, then the handles, then the bottom-bar buttons, in a fixed order. A drag then moves
 * the selected handle and invalidates the view. OnDraw sizes the layout once from the first
 * canvas, then calls Tanx. Tanx projects handles 5 and 6 onto the upper edge between handles 1 and
 * 2, places handles 3 and 4, and fills Salpha, Palpha1, Palpha2, Calpha1 and Calpha2. Color and
 * stroke choices go to the shared paints in Tools and to the "Userinfo" preferences.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

namespace SCODIAC
{
    
    /// <summary>
    /// Keeps all layout, menu and result state in instance fields. Touch handling writes this state
    /// and OnDraw and Tanx read it, so a change shows only after the next redraw.
    /// </summary>
    public class _2_Verbetal_rotation_acc_to_Cerny : View
    {
       

        /// <summary>
        /// Index of the handle being dragged, 1 to 6, or 0 when none. Down sets it, Up and Cancel
        /// clear it, and Move reads it.
        /// </summary>
        int ss;
        /// <summary>
        /// Top-left corners of the six handle icons in view pixels, set on the first draw and moved
        /// by drags. Tanx rewrites sx3 and sx4 on every draw.
        /// </summary>
        int sx1, sx2, sx3, sx4, sx5, sx6;
        /// <summary>
        /// Y positions of the same handles. Drags change sy1 to sy4 but never sy5 or sy6.
        /// </summary>
        int sy1, sy2, sy3, sy4, sy5, sy6;

        /// <summary>
        /// Top-left corner of the rightmost bottom-bar square of side ci. The chooser rows stack
        /// upward from cy and the buttons sit below it.
        /// </summary>
        private int cx, cy;
        private int sx, sy;

        /// <summary>
        /// Icon drawn over the color button in the bottom-right corner.
        /// </summary>
        private readonly Drawable color_ch;

        private readonly Drawable settings;

        /// <summary>
        /// Canvas size taken on the first draw. Every hit box and panel is placed as a fraction of
        /// these.
        /// </summary>
        private int height, width;

        /// <summary>
        /// Handle icon sizes derived from height. icony is a twentieth of it, iconx is three times
        /// icony, and thirdx is a sixth of iconx; thirdx and halfy give the offset from a handle's
        /// corner to its line anchor.
        /// </summary>
        int iconx, icony, thirdx, thirdy, halfx, halfy;
        /// <summary>
        /// Side of each bottom-bar button and of each chooser row: 10% of height, rounded.
        /// </summary>
        int ci;

        /// <summary>
        /// Marks that no pointer is tracked, as after Cancel.
        /// </summary>
        private static readonly int InvalidPointerId = -1;

        /// <summary>
        /// Position the next Move delta is measured from. A drag advances it only by whole-pixel
        /// steps.
        /// </summary>
        private float _lastTouchX;
        private float _lastTouchY;
        private float _posX;
        private float _posY;
        private int _activePointerId = InvalidPointerId;

       

        /// <summary>
        /// True until the first OnDraw has sized the layout from the canvas.
        /// </summary>
        bool start=true;

        /// <summary>
        /// Menu flags. ChooseC opens the color chooser, ChooseS the stroke chooser, Set the method
        /// panel, and Stokes the level list inside that panel. Each tap clears the flags it does
        /// not open.
        /// </summary>
        bool ChooseS, ChooseC, Set, Stokes;

        /// <summary>
        /// Selects which results OnDraw prints: 0 prints Salpha, 1 prints Palpha1 and Palpha2, and
        /// 2 (the default) prints Calpha1 and Calpha2 with the tick lines.
        /// </summary>
        int metod = 2;
        /// <summary>
        /// Level label printed with Salpha. The taps that set it also set smetod, so the two stay
        /// in step.
        /// </summary>
        string stmetod = "T4";

        /// <summary>
        /// Feet on the upper edge line: lx1/ly1 belong to handle 6 and lx2/ly2 to handle 5. Tanx
        /// computes them and OnDraw draws lines to them.
        /// </summary>
        int lx1, lx2, ly1, ly2;
        double alpha, prealpha;
         

        /// <summary>
        /// Displayed results in degrees, each rounded to one decimal by Tanx.
        /// </summary>
        double Salpha, Palpha1, Palpha2, Calpha1, Calpha2;

        /// <summary>
        /// Index 0 to 12 of the chosen level. Tanx maps it to the factor sA.
        /// </summary>
        int smetod;

        /// <summary>
        /// Ends of the two short tick lines drawn beside the feet when metod is 2.
        /// </summary>
        int vx1, vx2, vx3, vx4, vy1, vy2, vy3, vy4;


        /// <summary>
        /// Preferences file that stores the chosen color index under "Color" and the line width
        /// under "Line".
        /// </summary>
        ISharedPreferences pref = Application.Context.GetSharedPreferences("Userinfo", FileCreationMode.Private);


        public _2_Verbetal_rotation_acc_to_Cerny(Context context) : base(context)
        {
            // Only the icon is loaded here. All sizes depend on the canvas and wait for the first
            // OnDraw.
            color_ch = context.Resources.GetDrawable(Resource.Drawable.icon_color_r2);

        }



        /// <summary>
        /// Handles one motion event. It returns true for every event so the view keeps receiving
        /// the rest of each gesture.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent ev)
        {
            // Masking strips the pointer-index bits, so a secondary pointer's action matches its
            // base action.
            var actionMasked = ev.Action & MotionEventActions.Mask;

            switch (actionMasked)
            {

                // A press only updates state; the redraw that shows it comes from the following
                // Move or Up, which call Invalidate. Branches are tested top to bottom and the
                // first match wins, so open menus take the tap before handles and buttons do.
                case MotionEventActions.Down:    
                    {

                        // Stored for the hit tests below and as the base of the first Move delta.
                        _lastTouchX = ev.GetX();
                        _lastTouchY = ev.GetY();

                        // Index 0 is the first finger down, and Move follows this id.
                        _activePointerId = ev.GetPointerId(0);

                        // Color rows lie in the column from cx to cx+ci. Row k spans cy - k*ci to
                        // cy - (k-1)*ci, so row 1 sits right above the color button. The rows
                        // respond only while ChooseC is set.
                        if (_lastTouchX > cx && _lastTouchX < cx + ci 
                            && _lastTouchY > cy - ci && _lastTouchY < cy 
                            && ChooseC)
                        {
                            try
                            {

                                // Stores the row index so the choice persists. Apply writes in the
                                // background without blocking.
                                ISharedPreferencesEditor colorEdit = pref.Edit();
                                colorEdit.PutInt("Color", 1);
                                colorEdit.Apply();

                                // The drawing paint and the text paint both take the chosen color,
                                // then both choosers close.
                                Tools.ToolP.Color = Tools.C1.Color;
                                Tools.TextP.Color = Tools.C1.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }

                        }
                        else if (_lastTouchX > cx && _lastTouchX < cx + ci 
                            && _lastTouchY > cy - 2 * ci && _lastTouchY < cy - ci 
                            && ChooseC)
                        {

                            try
                            {

                                // Row 2, from cy - 2*ci to cy - ci. Rows 3 to 6 below follow the
                                // same pattern.
                                ISharedPreferencesEditor colorEdit = pref.Edit();
                                colorEdit.PutInt("Color", 2);
                                colorEdit.Apply();

                                Tools.ToolP.Color = Tools.C2.Color;
                                Tools.TextP.Color = Tools.C2.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }

                        }
                        else if (_lastTouchX > cx && _lastTouchX < cx + ci 
                            && _lastTouchY > cy - 3 * ci && _lastTouchY < cy - 2 * ci 
                            && ChooseC)
                        {


                            try
                            {
                                ISharedPreferencesEditor colorEdit = pref.Edit();
                                colorEdit.PutInt("Color", 3);
                                colorEdit.Apply();

                                Tools.ToolP.Color = Tools.C3.Color;
                                Tools.TextP.Color = Tools.C3.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }

                        }
                        else if (_lastTouchX > cx && _lastTouchX < cx + ci 
                            && _lastTouchY > cy - 4 * ci && _lastTouchY < cy - 3 * ci 
                            && ChooseC)
                        {


                            try
                            {
                                ISharedPreferencesEditor colorEdit = pref.Edit();
                                colorEdit.PutInt("Color", 4);
                                colorEdit.Apply();

                                Tools.ToolP.Color = Tools.C4.Color;
                                Tools.TextP.Color = Tools.C4.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }

                        }
                        else if (_lastTouchX > cx && _lastTouchX < cx + ci 
                            && _lastTouchY > cy - 5 * ci && _lastTouchY < cy - 4 * ci 
                            && ChooseC)
                        {


                            try
                            {
                                ISharedPreferencesEditor colorEdit = pref.Edit();
                                colorEdit.PutInt("Color", 5);
                                colorEdit.Apply();

                                Tools.ToolP.Color = Tools.C5.Color;
                                Tools.TextP.Color = Tools.C5.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }

                        }
                        else if (_lastTouchX > cx && _lastTouchX < cx + ci 
                            && _lastTouchY > cy - 6 * ci && _lastTouchY < cy - 5 * ci 
                            && ChooseC)
                        {


                            try
                            {
                                ISharedPreferencesEditor colorEdit = pref.Edit();
                                colorEdit.PutInt("Color", 6);
                                colorEdit.Apply();

                                Tools.ToolP.Color = Tools.C6.Color;
                                Tools.TextP.Color = Tools.C6.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }

                        }
                        else if (_lastTouchX > cx - ci && _lastTouchX < cx 
                            && _lastTouchY > cy - ci && _lastTouchY < cy 
                            && ChooseS)
                        {

                            try
                            {
                                // Stroke rows lie in the column left of the color button. The
                                // lowest row picks L3 and stores 10, the middle row L2 with 7, and
                                // the top row L1 with 4.
                                Tools.ToolP.StrokeWidth = Tools.L3.StrokeWidth;

                                ISharedPreferencesEditor StrokeEdit = pref.Edit();
                                StrokeEdit.PutInt("Line", 10);
                                StrokeEdit.Apply();

                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }


                        }
                        else if (_lastTouchX > cx - ci && _lastTouchX < cx 
                            && _lastTouchY > cy - 2 * ci && _lastTouchY < cy - ci 
                            && ChooseS)
                        {

                            try
                            {
                                Tools.ToolP.StrokeWidth = Tools.L2.StrokeWidth;

                                ISharedPreferencesEditor StrokeEdit = pref.Edit();
                                StrokeEdit.PutInt("Line", 7);
                                StrokeEdit.Apply();

                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }


                        }
                        else if (_lastTouchX > cx - ci && _lastTouchX < cx 
                            && _lastTouchY > cy - 3 * ci && _lastTouchY < cy - 2 * ci 
                            && ChooseS)
                        {

                            try
                            {
                                Tools.ToolP.StrokeWidth = Tools.L1.StrokeWidth;

                                ISharedPreferencesEditor StrokeEdit = pref.Edit();
                                StrokeEdit.PutInt("Line", 4);
                                StrokeEdit.Apply();

                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }


                        }
                        else if (_lastTouchX > width - width*1f && _lastTouchX < width - width * 0.66f 
                            && _lastTouchY > height - height * 0.2f && _lastTouchY < height - height * 0.12f && Set)
                        {
                            // Method row of the panel: the band from 0.8h to 0.88h, split into
                            // width thirds (width - width*1f is 0). Choosing the first third keeps
                            // Set on and opens the level list. The other two thirds close the
                            // panel.
                            metod = 0;
                            ChooseC = false;
                            ChooseS = false;
                            Stokes = true;
                            Set = true;
                        }
                        else if (_lastTouchX > width - width * 0.66f && _lastTouchX < width - width * 0.33f 
                            && _lastTouchY > height - height * 0.2f && _lastTouchY < height - height * 0.12f && Set)
                        {
                            metod = 1;
                            ChooseC = false;
                            ChooseS = false;
                            Stokes = false;
                            Set = false;

                        }
                        else if (_lastTouchX > width - width * 0.33f && _lastTouchX < width - width * 0.00f 
                            && _lastTouchY > height - height * 0.2f && _lastTouchY < height - height * 0.12f && Set)
                        {
                            metod = 2;
                            ChooseC = false;
                            ChooseS = false;
                            Stokes = false;
                            Set = false;

                        }
                        else if (_lastTouchX > width - width * 1f && _lastTouchX < width - width * 0.66f 
                            && _lastTouchY > height - height * 0.25f && _lastTouchY < height - height * 0.2f 
                            && Set && Stokes)
                        {
                            // Level list, live only while both Set and Stokes hold. It fills the
                            // left third in 0.05h bands stacked upward, from 0.75h–0.8h (T4) to
                            // 0.15h–0.2h (L4). Each band sets the index Tanx uses and the printed
                            // label, then closes all menus.
                            smetod = 0;
                            ChooseC = false;
                            ChooseS = false;
                            Stokes = false;
                            Set = false;
                            stmetod = "T4";

                        }
                        else if (_lastTouchX > width - width * 1f && _lastTouchX < width - width * 0.66f 
                            && _lastTouchY > height - height * 0.3f && _lastTouchY < height - height * 0.25f 
                            && Set && Stokes)
                        {
                            smetod = 1;
                            ChooseC = false;
                            ChooseS = false;
                            Stokes = false;
                            Set = false;
                            stmetod = "T5";

                        }
                        else if (_lastTouchX > width - width * 1f && _lastTouchX < width - width * 0.66f 
                            && _lastTouchY > height - height * 0.35f && _lastTouchY < height - height * 0.3f 
                            && Set && Stokes)
                        {
                            smetod = 2;
                            ChooseC = false;
                            ChooseS = false;
                            Stokes = false;
                            Set = false;
                            stmetod = "T6";

                        }
                        else if (_lastTouchX > width - width * 1f && _lastTouchX < width - width * 0.66f 
                            && _lastTouchY > height - height * 0.4f && _lastTouchY < height - height * 0.35f 
                            && Set && Stokes)
                        {
                            smetod = 3;
                            ChooseC = false;
                            ChooseS = false;
                            Stokes = false;
                            Set = false;
                            stmetod = "T7";

                        }
                        else if (_lastTouchX > width - width * 1f && _lastTouchX < width - width * 0.66f 
                            && _lastTouchY > height - height * 0.45f && _lastTouchY < height - height * 0.4f 
                            && Set && Stokes)
                        {
                            smetod = 4;
                            ChooseC = false;
                            ChooseS = false;
                            Stokes = false;
                            Set = false;
                            stmetod = "T8";

                        }
                        else if (_lastTouchX > width - width * 1f && _lastTouchX < width - width * 0.66f 
                            && _lastTouchY > height - height * 0.5f && _lastTouchY < height - height * 0.45f 
                            && Set && Stokes)
                        {
                            smetod = 5;
                            ChooseC = false;
                            ChooseS = false;
                            Stokes = false;
                            Set = false;
                            stmetod = "T9";

                        }
                        else if (_lastTouchX > width - width * 1f && _lastTouchX < width - width * 0.66f 
                            && _lastTouchY > height - height * 0.55f && _lastTouchY < height - height * 0.50f 
                            && Set && Stokes)
                        {
                            smetod = 6;
                            ChooseC = false;
                            ChooseS = false;
                            Stokes = false;
                            Set = false;
                            stmetod = "T10";

                        }
                        else if (_lastTouchX > width - width * 1f && _lastTouchX < width - width * 0.66f 
                            && _lastTouchY > height - height * 0.60f && _lastTouchY < height - height * 0.55f 
                            && Set && Stokes)
                        {
                            smetod = 7;
                            ChooseC = false;
                            ChooseS = false;
                            Stokes = false;
                            Set = false;
                            stmetod = "T11";

                        }
                        else if (_lastTouchX > width - width * 1f && _lastTouchX < width - width * 0.66f 
                            && _lastTouchY > height - height * 0.65f && _lastTouchY < height - height * 0.60f 
                            && Set && Stokes)
                        {
                            smetod = 8;
                            ChooseC = false;
                            ChooseS = false;
                            Stokes = false;
                            Set = false;
                            stmetod = "T12";

                        }
                        else if (_lastTouchX > width - width * 1f && _lastTouchX < width - width * 0.66f 
                            && _lastTouchY > height - height * 0.7f && _lastTouchY < height - height * 0.65f 
                            && Set && Stokes)
                        {
                            smetod = 9;
                            ChooseC = false;
                            ChooseS = false;
                            Stokes = false;
                            Set = false;
                            stmetod = "L1";

                        }
                        else if (_lastTouchX > width - width * 1f && _lastTouchX < width - width * 0.66f 
                            && _lastTouchY > height - height * 0.75f && _lastTouchY < height - height * 0.70f 
                            && Set && Stokes)
                        {
                            smetod = 10;
                            ChooseC = false;
                            ChooseS = false;
                            Stokes = false;
                            Set = false;
                            stmetod = "L2";

                        }
                        else if (_lastTouchX > width - width * 1f && _lastTouchX < width - width * 0.66f 
                            && _lastTouchY > height - height * 0.8f && _lastTouchY < height - height * 0.75f 
                            && Set && Stokes)
                        {
                            smetod = 11;
                            ChooseC = false;
                            ChooseS = false;
                            Stokes = false;
                            Set = false;
                            stmetod = "L3";

                        }
                        else if (_lastTouchX > width - width * 1f && _lastTouchX < width - width * 0.66f 
                            && _lastTouchY > height - height * 0.85f && _lastTouchY < height - height * 0.80f 
                            && Set && Stokes)
                        {
                            smetod = 12;
                            ChooseC = false;
                            ChooseS = false;
                            Stokes = false;
                            Set = false;
                            stmetod = "L4";

                        }
                        else if (_lastTouchX > sx1 - 2 * thirdx && _lastTouchX < sx1 + 2 * thirdx 
                            && _lastTouchY > sy1 && _lastTouchY < sy1 + icony)
                        {

                            // Handle boxes are tested after the menus, so while the panel is
                            // closed its area falls through to here. Handles 1 and 3 are hit from
                            // sx - 2*thirdx to sx + 2*thirdx; handles 2 and 4 use sx + 4*thirdx to
                            // sx + 8*thirdx. All four use one icony of height from sy.
                            ss = 1;
                            Set = false;
                            ChooseC = false;
                            ChooseS = false;

                        }
                        else if (_lastTouchX > sx2 + 4 * thirdx && _lastTouchX < sx2 + 8 * thirdx 
                            && _lastTouchY > sy2 && _lastTouchY < sy2 + icony)
                        {

                            ss = 2;
                            Set = false;
                            ChooseC = false;
                            ChooseS = false;

                        }
                        else if (_lastTouchX > sx3 - 2 * thirdx && _lastTouchX < sx3 + 2 * thirdx 
                            && _lastTouchY > sy3 && _lastTouchY < sy3 + icony)
                        {
                            ss = 3;
                            Set = false;
                            ChooseC = false;
                            ChooseS = false;
                        }
                        else if (_lastTouchX > sx4 + 4 * thirdx && _lastTouchX < sx4 + 8 * thirdx 
                            && _lastTouchY > sy4 && _lastTouchY < sy4 + icony)
                        {
                            ss = 4;
                            Set = false;
                            ChooseC = false;
                            ChooseS = false;

                        }
                        else if (_lastTouchX > sx5 && _lastTouchX < sx5 + icony 
                            && _lastTouchY > sy5 + 4 * thirdx && _lastTouchY < sy5 + 8 * thirdx)
                        {
                            // Handles 5 and 6 swap the axes: x spans one icony from sx, and y
                            // spans sy + 4*thirdx to sy + 8*thirdx.
                            ss = 5;
                            Set = false;
                            ChooseC = false;
                            ChooseS = false;
                        }
                        else if (_lastTouchX > sx6 && _lastTouchX < sx6 + icony 
                            && _lastTouchY > sy6 + 4 * thirdx && _lastTouchY < sy6 + 8 * thirdx)
                        {
                            ss = 6;
                            Set = false;
                            ChooseC = false;
                            ChooseS = false;

                        }

                        else if (_lastTouchX > cx && _lastTouchX < cx + ci 
                            && _lastTouchY > cy && _lastTouchY < cy + ci)
                        {
                            // The bottom bar runs from cy to cy+ci. Its right square toggles the
                            // color chooser and closes the other menus.
                            if (!ChooseC)
                            {
                                ChooseC = true;
                                ChooseS = false;
                                Set = false;
                            }
                            else
                            {
                                Set = false;
                                ChooseC = false;
                                ChooseS = false;

                            }


                        }
                        else if (_lastTouchX > 0 && _lastTouchX < cx - ci 
                            && _lastTouchY > cy && _lastTouchY < cy + ci)
                        {

                            // Everything left of the stroke square toggles the method panel.
                            if (!Set)
                            {
                                Set = true;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            else
                            {
                                Set = false;
                                ChooseC = false;
                                ChooseS = false;

                            }
                        }
                        else if (_lastTouchX > cx - ci && _lastTouchX < cx 
                            && _lastTouchY > cy && _lastTouchY < cy + ci)
                        {


                            // The square left of the color button toggles the stroke chooser.
                            if (!ChooseS)
                            {
                                Set = false;
                                ChooseC = false;
                                ChooseS = true;

                            }
                            else
                            {
                                Set = false;
                                ChooseC = false;
                                ChooseS = false;

                            }

                        }
                        else
                        {
                            // Any other tap, including one on the image away from the handles,
                            // closes all menus.
                            Set = false;
                            ChooseC = false;
                            ChooseS = false;
                        }

                        break;

                    }

                case MotionEventActions.Up:
                    {
                        // Releasing ends the drag. The Invalidate also shows the menu state set on
                        // Down.
                        ss = 0;

                        Invalidate();

                        break;

                    }

                case MotionEventActions.Move:
                    {
                        // Reading the tracked pointer by id keeps the drag on the same finger
                        // while others are down.
                        int pointerIndex = ev.FindPointerIndex(_activePointerId);

                        float x = ev.GetX(pointerIndex);
                        float y = ev.GetY(pointerIndex);

                        var dx = x - _lastTouchX;
                        var dy = y - _lastTouchY;

                        // Handles 1 and 2 move freely. Handles 3 and 4 move only vertically,
                        // because Tanx recomputes sx3 and sx4 from the upper edge. Handles 5 and 6
                        // move only horizontally.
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
                            sy3 += (int)dy;

                        }
                        else if (ss == 4)
                        {
                            sy4 += (int)dy;

                        }
                        else if (ss == 5)
                        {
                            sx5 += (int)dx;

                        }
                        else if (ss == 6)
                        {
                            sx6 += (int)dx;

                        }


                        _posX += dx;
                        _posY += dy;

                        Invalidate();

                        // Advancing by the same truncated step the handle received leaves the
                        // fractional rest in the next dx, so the handle does not drift from the
                        // finger.
                        _lastTouchX += (int)dx;
                        _lastTouchY += (int)dy;


                        break;
                    }

                case MotionEventActions.Cancel:
                    {
                        // Cancel drops the tracked pointer and the drag but does not redraw.
                        _activePointerId = InvalidPointerId;
                        ss = 0;
                        break;
                    }
                case MotionEventActions.PointerUp:
                    {
                        // Decodes which pointer went up from the action's index bits.
                        var pointerIndex = ((int)ev.Action & ((int)MotionEventActions.PointerIndexMask)) >> ((int)MotionEventActions.PointerIndexShift);

                        var pointerId = ev.GetPointerId(pointerIndex);

                        if (pointerId == _activePointerId)
                        {
                            // When the tracked finger lifts, tracking moves to the other of the
                            // first two pointers. The last position is rebased on that pointer so
                            // the next Move has no jump.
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
        /// <summary>
        /// Draws one frame in order: first-time layout, background, Tanx, lines, handles, bottom
        /// bar, results, then open menus. A failure anywhere shows an alert.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            try
            {
                if (start)
                {

                    DisplayMetrics metrics = Resources.DisplayMetrics;

                    height = canvas.Height;
                    width = canvas.Width;


                    // For a 600 x 1000 canvas: icony 50, iconx 150, halfx 75, halfy 25, thirdx 25,
                    // thirdy 8, ci 100, so cx is 500 and cy is 900.
                    icony = height / 20;

                    iconx = icony * 3;

                    halfx = iconx / 2;

                    halfy = icony / 2;

                    thirdx = iconx / 6;

                    thirdy = icony / 6;


                    ci = Convert.ToInt32(height * 0.1);

                    cy = height - ci;

                    cx = width - ci;

                    sx = width - 4 * ci;

                    sy = height - ci;




                    // Start positions on the same canvas. Handles 1 and 2 sit at y 200, 3 and 4 at
                    // 400, and 5 and 6 at 500. Handles 1 and 3 sit at x 75, handles 2 and 4 at
                    // 375, handle 5 at 200 and handle 6 at 350.
                    sy1 = height / 5;
                    sy2 = height / 5;

                    sy3 = (height / 5) * 2;
                    sy4 = (height / 5) * 2;

                    sy5 = (height / 10) * 5;
                    sy6 = (height / 10) * 5;

                    sx1 = iconx / 2;
                    sx2 = width - (3 * iconx) / 2;

                    sx3 = iconx / 2;
                    sx4 = width - (3 * iconx) / 2;

                    sx5 = sx1 + 5 * thirdx;
                    sx6 = sx2 - thirdx;


                    // Initial tick lines for a level edge. With the example they run from (175,
                    // 300) to (225, 300) and from (425, 300) to (375, 300).
                    vy1 = (sy1 + halfy) + halfx;
                    vy2 = vy1;
                    vy3 = vy1;
                    vy4 = vy1;

                    vx1 = (sx5 + halfy) - icony;
                    vx2 = (sx6 + halfy) + icony;

                    vx3 = vx1 + icony;
                    vx4 = vx2 - icony;

                    // Clearing start keeps later draws from resetting the layout and undoing
                    // drags.
                    start = false;
                }

                // Tools.st picks the camera bitmap or the loaded bitmap. Either is drawn at its
                // own size from the top-left corner.
                if (Tools.st)
                {
                    canvas.DrawBitmap(Tools.Cameramap, 0, 0, null);

                }
                else if (!Tools.st)
                {
                    canvas.DrawBitmap(Tools.Loadmap, 0, 0, null);

                }

                // Tanx must run before any line is drawn, because it rewrites sx3, sx4, the feet
                // and the tick points used below.
                Tanx(sx1, sx2, sy1, sy2, sx6, sy6, canvas);



                // The C rectangle is drawn first and the Panel rectangle 0.003h lower on top of
                // it, which leaves a thin border line at the top of the bar.
                canvas.DrawRect(0, height - height*0.115f, width, height, Tools.C);
                canvas.DrawRect(0, height - height*0.112f, width, height, Tools.Panel);
                // Quadrilateral through the four line anchors, at the offsets Tanx also uses:
                // 5*thirdx right of sx for handles 1 and 3, thirdx right for handles 2 and 4, and
                // halfy down.
                canvas.DrawLine(sx1 + 5 * thirdx, sy1 + halfy, sx2 + thirdx, sy2 + halfy, Tools.ToolP);
                canvas.DrawLine(sx1 + 5 * thirdx, sy1 + halfy, sx3 + 5 * thirdx, sy3 + halfy, Tools.ToolP);
                canvas.DrawLine(sx3 + 5 * thirdx, sy3 + halfy, sx4 + thirdx, sy4 + halfy, Tools.ToolP);
                canvas.DrawLine(sx4 + thirdx, sy4 + halfy, sx2 + thirdx, sy2 + halfy, Tools.ToolP);

                // Lines from handles 6 and 5 to their feet on the upper edge line, and from the
                // edge ends to those feet.
                canvas.DrawLine(sx6 + thirdx, sy6 + thirdx, lx1, ly1, Tools.ToolP);
                canvas.DrawLine(sx2 + thirdx, sy2 + halfy, lx1, ly1, Tools.ToolP);
                canvas.DrawLine(sx5 + thirdx, sy5 + thirdx, lx2, ly2, Tools.ToolP);
                canvas.DrawLine(sx1 + 5 * thirdx, sy1 + halfy, lx2, ly2, Tools.ToolP);



                // Handle icons: ToolL draws the left pair, ToolR the right pair and ToolD handles
                // 5 and 6.
                Tools.ToolL(canvas, sx1, sy1, halfy, icony, iconx);
                Tools.ToolR(canvas, sx2, sy2, halfy, icony, iconx);
                Tools.ToolL(canvas, sx3, sy3, halfy, icony, iconx);
                Tools.ToolR(canvas, sx4, sy4, halfy, icony, iconx);

                Tools.ToolD(canvas, sx5, sy5, halfy, icony, iconx);
                Tools.ToolD(canvas, sx6, sy6, halfy, icony, iconx);

                // Each chooser gets its open flag. The stroke chooser also gets the current color.
                Tools.Cchooser(canvas, height, width, ci, ChooseC);
                Tools.Schooser(canvas, height, width, ci, Tools.ToolP.Color, ChooseS);

                // The color icon fills the bottom-right square, inset 0.0075h from the bottom
                // edge.
                color_ch.SetBounds(width - Convert.ToInt32(height * 0.1f), height - Convert.ToInt32(height * 0.1075f), width, height - Convert.ToInt32(height * 0.0075f));
                color_ch.Draw(canvas);



                // Only the selected method's values are printed, but Tanx computes all of them on
                // every frame.
                if (metod == 0)
                {
                    canvas.DrawText("Stokes.[" + stmetod + "] α = " + Salpha + "°", halfy, height - Convert.ToInt32(height * 0.045f), Tools.TextBlack);
                }
                else if (metod == 1)
                {
                    canvas.DrawText("Perdriolle Th. α = " + Palpha2 + "°", halfy, height - Convert.ToInt32(height * 0.065f), Tools.TextBlack);
                    canvas.DrawText("Perdriolle L. α = " + Palpha1 + "°", halfy, height - Convert.ToInt32(height * 0.025f), Tools.TextBlack);
                }
                else if (metod == 2)
                {
                    canvas.DrawText("Cerny Th. α = " + Calpha1 + "°", halfy, height - Convert.ToInt32(height * 0.065f), Tools.TextBlack);
                    canvas.DrawText("Cerny L. α = " + Calpha2 + "°", halfy, height - Convert.ToInt32(height * 0.025f), Tools.TextBlack);

                    // The tick lines appear only in this mode.
                    canvas.DrawLine(vx1, vy1, vx3, vy3, Tools.ToolP);
                    canvas.DrawLine(vx2, vy2, vx4, vy4, Tools.ToolP);
                }



                // The method panel sits above the bar, from 0.8h to 0.885h. Its three labels sit
                // over the three tap thirds.
                if (Set)
                {

                    canvas.DrawRect(0, height - height*0.2f, width, height - height*0.115f, Tools.C);
                    canvas.DrawRect(0, height - height*0.197f, width, height - height*0.115f, Tools.Panel);

                    canvas.DrawText("Stokes", width - width * 0.9f, height - height*0.14f, Tools.TextBlack);
                    canvas.DrawText("Perdriolle", width - width * 0.62f, height - height*0.14f, Tools.TextBlack);
                    canvas.DrawText("Cerny", width - width * 0.25f, height - height*0.14f, Tools.TextBlack);

                    if (Stokes)
                    {
                        // Level list column on the left, reaching up to 0.15h. Each label baseline
                        // is 0.01h above the bottom of its tap band.
                        canvas.DrawRect(0, height - height*0.85f, width * 0.280f, height - height*0.2f, Tools.C);
                        canvas.DrawRect(0, height - height*0.847f, width * 0.277f, height - height*0.2f, Tools.Panel);

                        canvas.DrawText("T4", width - width * 0.9f, height - height * 0.21f, Tools.TextBlack);
                        canvas.DrawText("T5", width - width * 0.9f, height - height * 0.26f, Tools.TextBlack);
                        canvas.DrawText("T6", width - width * 0.9f, height - height * 0.31f, Tools.TextBlack);
                        canvas.DrawText("T7", width - width * 0.9f, height - height * 0.36f, Tools.TextBlack);
                        canvas.DrawText("T8", width - width * 0.9f, height - height * 0.41f, Tools.TextBlack);
                        canvas.DrawText("T9", width - width * 0.9f, height - height * 0.46f, Tools.TextBlack);
                        canvas.DrawText("T10", width - width * 0.9f, height - height * 0.51f, Tools.TextBlack);
                        canvas.DrawText("T11", width - width * 0.9f, height - height * 0.56f, Tools.TextBlack);
                        canvas.DrawText("T12", width - width * 0.9f, height - height * 0.61f, Tools.TextBlack);
                        canvas.DrawText("L1", width - width * 0.9f, height - height * 0.66f, Tools.TextBlack);
                        canvas.DrawText("L2", width - width * 0.9f, height - height * 0.71f, Tools.TextBlack);
                        canvas.DrawText("L3", width - width * 0.9f, height - height * 0.76f, Tools.TextBlack);
                        canvas.DrawText("L4", width - width * 0.9f, height - height * 0.81f, Tools.TextBlack);
                    }



                }



            }
            catch (Exception ex)
            {


                // Reports the exception message. OK starts MainActivity.
                AlertDialog.Builder alert = new AlertDialog.Builder(Context);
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
        /// Turns the handle positions into feet, lower-handle placement and all displayed angles.
        /// The parameters carry handles 1, 2 and 6, and handles 3 to 5 are read from the fields. It
        /// needs thirdx and halfy from the first OnDraw. It writes lx1, ly1, lx2, ly2, sx3, sx4,
        /// the tick points and the result fields.
        /// </summary>
        public void Tanx(int wx1, int wx2, int wy1, int wy2, int wx6, int wy6, Canvas ca)
        {
            try
            {
                // Shifts the corners to their line anchors: right by 5*thirdx for left-side
                // handles, by thirdx for the others, and down by halfy.
                wx1 += 5 * thirdx;
                wy1 += halfy;
                wx2 += thirdx;
                wy2 += halfy;
                int wx3 = sx3 + 5 * thirdx;
                int wy3 = sy3 + halfy;
                int wx4 = sx4 + thirdx;
                int wy4 = sy4 + halfy;
                int wx5 = sx5 + thirdx;
                int wy5 = sy5 + halfy;
                // Local angles in radians. This alpha shadows the field, which is why the field is
                // written as this.alpha below.
                double alpha = 0;
                double gamma = 0;
                double theta = 0;

                wx6 += thirdx;
                wy6 += halfy;

                // ws1 runs from anchor 6 to anchor 1 and ws2 from anchor 6 to anchor 2. ws3 is the
                // upper edge, from anchor 1 to anchor 2.
                double ws1 = Math.Sqrt(Math.Abs(Convert.ToDouble((wy6 - wy1) * (wy6 - wy1) + (wx6 - wx1) * (wx6 - wx1))));
                double ws2 = Math.Sqrt(Math.Abs(Convert.ToDouble((wy6 - wy2) * (wy6 - wy2) + (wx6 - wx2) * (wx6 - wx2))));
                double ws3 = Math.Sqrt(Math.Abs(Convert.ToDouble((wy1 - wy2) * (wy1 - wy2) + (wx1 - wx2) * (wx1 - wx2))));




                // A level upper edge, or the right pedicle at the same height as the right anchor,
                // skips the projection. The foot points are then placed straight at the pedicle
                // x on the anchor's y. Either way the angles below are worked out from them.
                if (wy1 - wy2 == 0 || wy2 - wy6 == 0)
                {


                    lx1 = wx6;
                    ly1 = wy2;




                    lx2 = wx5;
                    ly2 = wy2;

                    
                }
                else
                {
                    


                    // Four cases, set by the edge's tilt and by which side of anchor 2 handle 6
                    // lies on. Each case finds the foot of the perpendicular from anchor 6 on the
                    // edge line by stepping from anchor 2 along that line. If no case matches, for
                    // example when wx2 equals wx6, lx1 and ly1 keep their previous values.
                    if (wy1 > wy2 && wx2 > wx6)
                    {

                        // Example: anchors 1 (100, 210), 2 (300, 190) and 6 (280, 400). Then ws3 ≈
                        // 201, alpha ≈ 0.0997 rad, ws2 ≈ 211 and gamma ≈ 1.476, so d ≈ 40.8. That
                        // gives lx1 = 300 - 41 = 259 and ly1 = 190 + 4 = 194.
                        if (ws3 != 0) alpha = Math.Acos((Math.Abs(wx1 - wx2)) / ws3);
                        else alpha = 0;
                        if (ws2 != 0) gamma = Math.Acos((Math.Abs(wx2 - wx6)) / ws2);
                        else gamma = 0;


                        // gamma - alpha is the angle between the edge and the line from anchor 2
                        // to anchor 6, so d is that line's projection onto the edge, measured
                        // toward anchor 1.
                        double d = Math.Cos((-alpha) + gamma) * ws2;


                        lx1 = wx2 - Convert.ToInt32(Math.Cos(alpha) * d);
                        ly1 = wy2 + Convert.ToInt32(Math.Sin(alpha) * d);

                    }
                    else if (wy2 > wy1 && wx2 > wx6)
                    {


                        if (ws3 != 0) alpha = Math.Acos((Math.Abs(wx1 - wx2)) / ws3);
                        else alpha = 0;
                        if (ws2 != 0) gamma = Math.Acos((Math.Abs(wx2 - wx6)) / ws2);
                        else gamma = 0;

                        // With the edge rising to the left, the projection is cos(alpha + gamma)
                        // times ws2. The cosine of π minus that sum flips its sign, so adding f
                        // steps toward anchor 1.
                        double f = Math.Cos(Math.PI - (alpha + gamma)) * ws2;


                        lx1 = wx2 + Convert.ToInt32(Math.Cos(alpha) * f);
                        ly1 = wy2 + Convert.ToInt32(Math.Sin(alpha) * f);

                    }

                    else if (wy2 > wy1 && wx6 > wx2)
                    {

                        // Here alpha is taken from the vertical, so theta2 below is the edge tilt.
                        // h is the projection from anchor 1 to anchor 6 along the edge minus the
                        // edge length, which is how far past anchor 2 the foot lies.
                        if (ws3 != 0) alpha = Math.Acos((Math.Abs(wy1 - wy2)) / ws3);
                        else alpha = 0;
                        if (ws2 != 0) gamma = Math.Acos((Math.Abs(wy1 - wy6)) / ws1);
                        else gamma = 0;

                        double h = Math.Cos(alpha - gamma) * ws1 - ws3;

                        double theta2 = (90 * (Math.PI / 180)) - alpha;

                        lx1 = wx2 + Convert.ToInt32(Math.Cos(theta2) * h);
                        ly1 = wy2 + Convert.ToInt32(Math.Sin(theta2) * h);

                    }


                    else if(wy1 > wy2 && wx6 > wx2)
                    {

                        if (ws3 != 0) alpha = Math.Acos((Math.Abs(wy1 - wy2)) / ws3);
                        else alpha = 0;
                        if (ws2 != 0) gamma = Math.Acos((Math.Abs(wy2 - wy6)) / ws2);
                        else gamma = 0;

                        // Again alpha is taken from the vertical. f is the step from anchor 2 back
                        // toward anchor 1.
                        double f = Math.Cos(alpha + gamma) * ws2;

                        double theta2 = ((90 * (Math.PI / 180)) - alpha);

                        lx1 = wx2 - Convert.ToInt32(Math.Cos(theta2) * f);
                        ly1 = wy2 + Convert.ToInt32(Math.Sin(theta2) * f);

                    }
                }

                    int wx7;
                    int wx8;

                    // The second foot is placed from the first by stepping back along the edge by
                    // the horizontal gap between handles 5 and 6, projected onto the edge. When
                    // the right side is lower the step goes up the screen, otherwise down.
                    if (sy2 > sy1)
                    {
                        if ((wy1 - wy2) == 0)
                        {
                            // A level upper edge has no tilt, so the lower anchors stay straight
                            // below the upper ones.
                            alpha = 0;

                            lx2 = wx5;
                            ly2 = ly1;

                        }
                        else
                        {
                            if (ws3 != 0)
                            {
                                alpha = Math.Acos((Math.Abs(wx1 - wx2)) / ws3);
                            }
                            else alpha = 0;
                            // Here gamma holds a length, not an angle. a and d split it into its x
                            // and y parts.
                            gamma = Math.Cos((alpha)) * Math.Abs((wx5 - wx6));

                            double a = Math.Cos(alpha) * gamma;


                            double d = Math.Sin(alpha) * gamma;



                            lx2 = lx1 - Convert.ToInt32(a);
                            ly2 = ly1 - Convert.ToInt32(d);
                        }

                        // Each lower anchor is shifted by tan(alpha) times its drop below its
                        // upper anchor, so both sides stay perpendicular to the upper edge. The
                        // shift goes left here and right in the other branch.
                        wx7 = wx2 - Convert.ToInt32(Math.Tan(alpha) * Math.Abs(wy2 - wy4));
                        wx8 = wx1 - Convert.ToInt32(Math.Tan(alpha) * Math.Abs(wy1 - wy3));
                    }
                    else
                    {
                        if ((wy1 - wy2) == 0)
                        {
                            alpha = 0;

                            lx2 = wx5;
                            ly2 = ly1;

                        }
                        else
                        {
                            if (ws3 != 0)
                            {
                                alpha = Math.Acos((Math.Abs(wx1 - wx2)) / ws3);
                            }
                            else alpha = 0;
                            // Continuing the example with a gap of 150 between anchors 5 and 6:
                            // the step is about 149, so lx2 = 259 - 149 = 110 and ly2 = 194 + 15 =
                            // 209.
                            gamma = Math.Cos((alpha)) * Math.Abs((wx5 - wx6));

                            double a = Math.Cos(alpha) * gamma;


                            double d = Math.Sin(alpha) * gamma;



                            lx2 = lx1 - Convert.ToInt32(a);
                            ly2 = ly1 + Convert.ToInt32(d);
                        }

                        wx7 = wx2 + Convert.ToInt32(Math.Tan(alpha) * Math.Abs(wy2 - wy4));
                        wx8 = wx1 + Convert.ToInt32(Math.Tan(alpha) * Math.Abs(wy1 - wy3));
                    }

                    // Turns the anchors back into handle corners with the inverse offsets. This is
                    // why Move never changes sx3 or sx4.
                    sx3 = wx8 - 5 * thirdx;
                    sx4 = wx7 - thirdx;

                    // Side lengths: z is the left side (anchor 1 to 3) and s the right side
                    // (anchor 2 to 4).
                    double z = Math.Sqrt((wy1 - wy3) * (wy1 - wy3) + (wx1 - wx8) * (wx1 - wx8));
                    double s = Math.Sqrt((wy2 - wy4) * (wy2 - wy4) + (wx2 - wx7) * (wx2 - wx7));

                    // The taller side's edge length is the reference height. On either side
                    // Calpha1 takes the /2 result and Calpha2 takes the 3/4 result.
                    if (z >= s)
                    {



                        // theta is the distance from anchor 1 to foot 2 and gamma the distance
                        // from anchor 2 to foot 1. Each turns negative when its foot lies outside
                        // the edge.
                        theta = Math.Sqrt((wy1 - ly2) * (wy1 - ly2) + (wx1 - lx2) * (wx1 - lx2));


                        gamma = Math.Sqrt((wy2 - ly1) * (wy2 - ly1) + (wx2 - lx1) * (wx2 - lx1));





                        if (lx2 < wx1)
                        {
                            theta = -theta;
                        }

                        if (lx1 > wx2)
                        {
                            gamma = -gamma;
                        }






                        // Example: theta 40, gamma 10 and z 200 give b 15. Then alpha is
                        // atan(15/100) ≈ 8.5° and prealpha is atan(15/150) ≈ 5.7°.
                        double b = Math.Abs(theta - gamma) / 2;



                        if (z != 0) this.alpha = Math.Atan((b) / (z / 2));
                        else this.alpha = 0;



                        if (z != 0) prealpha = Math.Atan((b) / (z / 4 * 3));
                        else prealpha = 0;



                        // Radians to degrees, then rounded to one decimal for display.
                        this.alpha = ((this.alpha * 180) / Math.PI);

                        prealpha = ((prealpha * 180) / Math.PI);


                        Calpha1 = Math.Round(this.alpha, 1);
                        Calpha2 = Math.Round(prealpha, 1);


                    }
                    else if (s > z)
                    {


                        // Same as the branch above, with s in place of z.
                        theta = Math.Sqrt((wy1 - ly2) * (wy1 - ly2) + (wx1 - lx2) * (wx1 - lx2));


                        gamma = Math.Sqrt((wy2 - ly1) * (wy2 - ly1) + (wx2 - lx1) * (wx2 - lx1));





                        if (lx2 < wx1)
                        {
                            theta = -theta;
                        }

                        if (lx1 > wx2)
                        {
                            gamma = -gamma;
                        }






                        double b = Math.Abs(theta - gamma) / 2;

                        if (s != 0) this.alpha = Math.Atan((b) / (s / 2));
                        else this.alpha = 0;

                        if (s != 0) prealpha = Math.Atan((b) / (s / 4 * 3));
                        else prealpha = 0;

                        this.alpha = ((this.alpha * 180) / Math.PI);

                        prealpha = ((prealpha * 180) / Math.PI);


                        Calpha1 = Math.Round(this.alpha, 1);

                        Calpha2 = Math.Round(prealpha, 1);


                    }


                    // For a level edge only vx1, vy1, vx2 and vy2 are reset, and the other tick
                    // points keep their last values. Otherwise each tick starts halfx from its
                    // foot along the perpendicular and runs icony along the edge. The first tick
                    // points toward the anchor 1 side and the second the opposite way.
                    if (wy1 == wy2)
                    {
                        vy1 = (sy1 + halfy) + halfx;
                        vy2 = vy1;

                        vx1 = (sx5 + halfy) - icony;
                        vx2 = (sx6 + halfy) + icony;

                    }
                    else if (wy1 > wy2)
                    {



                        if (ws3 != 0) alpha = Math.Acos((Math.Abs(wx1 - wx2)) / ws3);
                        else alpha = 0;

                        vx1 = Convert.ToInt32(Math.Sin(alpha) * halfx);
                        vx1 += lx2;
                        vy1 = Convert.ToInt32(Math.Cos(alpha) * halfx);
                        vy1 += ly2;

                        vx2 = Convert.ToInt32(Math.Sin(alpha) * halfx);
                        vx2 += lx1;
                        vy2 = Convert.ToInt32(Math.Cos(alpha) * halfx);
                        vy2 += ly1;


                        vx3 = Convert.ToInt32(Math.Cos(alpha) * icony);
                        vx3 = vx1 - vx3;

                        vy3 = Convert.ToInt32(Math.Sin(alpha) * icony);
                        vy3 = vy1 + vy3;


                        vx4 = Convert.ToInt32(Math.Cos(alpha) * icony);
                        vx4 = vx2 + vx4;

                        vy4 = Convert.ToInt32(Math.Sin(alpha) * icony);
                        vy4 = vy2 - vy4;




                    }
                    else if (wy2 > wy1)
                    {

                        if (ws3 != 0) alpha = Math.Acos((Math.Abs(wx1 - wx2)) / ws3);
                        else alpha = 0;

                        vx1 = Convert.ToInt32(Math.Sin(alpha) * halfx);
                        vx1 = lx2 - vx1;
                        vy1 = Convert.ToInt32(Math.Cos(alpha) * halfx);
                        vy1 += ly2;

                        vx2 = Convert.ToInt32(Math.Sin(alpha) * halfx);
                        vx2 = lx1 - vx2;
                        vy2 = Convert.ToInt32(Math.Cos(alpha) * halfx);
                        vy2 += ly1;


                        vx3 = Convert.ToInt32(Math.Cos(alpha) * icony);
                        vx3 = vx1 - vx3;
                        vy3 = Convert.ToInt32(Math.Sin(alpha) * icony);
                        vy3 = vy1 - vy3;


                        vx4 = Convert.ToInt32(Math.Cos(alpha) * icony);
                        vx4 = vx2 + vx4;

                        vy4 = Convert.ToInt32(Math.Sin(alpha) * icony);
                        vy4 = vy2 + vy4;


                    }


                    double sA;

                    sA = 0;

                    // Factor for each level index. sA stays 0 for an index outside 0 to 12, and
                    // Salpha is then 0.
                    if (smetod == 0)
                    {
                        sA = 1.5;
                    }
                    else if (smetod == 1)
                    {
                        sA = 1.375;
                    }
                    else if (smetod == 2)
                    {
                        sA = 1.16;
                    }
                    else if (smetod == 3)
                    {
                        sA = 1.04;
                    }
                    else if (smetod == 4)
                    {
                        sA = 0.92;
                    }
                    else if (smetod == 5)
                    {
                        sA = 0.95;
                    }
                    else if (smetod == 6)
                    {
                        sA = 0.95;
                    }
                    else if (smetod == 7)
                    {
                        sA = 0.96;
                    }
                    else if (smetod == 8)
                    {
                        sA = 1;
                    }
                    else if (smetod == 9)
                    {
                        sA = 0.97;
                    }
                    else if (smetod == 10)
                    {
                        sA = 0.92;
                    }
                    else if (smetod == 11)
                    {
                        sA = 1.04;
                    }
                    else if (smetod == 12)
                    {
                        sA = 1.25;
                    }

                    // St1 is the upper edge length, St2 the distance from anchor 1 to foot 2, and
                    // St3 the distance from foot 1 to anchor 2.
                    double St1 = Math.Sqrt((wy1 - wy2) * (wy1 - wy2) + (wx1 - wx2) * (wx1 - wx2));
                    double St2 = Math.Sqrt((wy1 - ly2) * (wy1 - ly2) + (wx1 - lx2) * (wx1 - lx2));
                    double St3 = Math.Sqrt((ly1 - wy2) * (ly1 - wy2) + (lx1 - wx2) * (lx1 - wx2));


                    double Lt1;
                    double Lt2;

                    // Lt1 is how far foot 2 lies from the edge midpoint toward anchor 1; Lt2 is
                    // how far foot 1 lies from the midpoint toward anchor 2.
                    if (lx2 >= wx1)
                    {
                        Lt1 = (St1 / 2) - St2;
                    }
                    else
                    {
                        Lt1 = (St1 / 2) + St2;
                    }

                    if (lx1 <= wx2)
                    {
                        Lt2 = (St1 / 2) - St3;
                    }
                    else
                    {
                        Lt2 = (St1 / 2) + St3;
                    }


                    // Example: St1 200, St2 40 and St3 10, with both feet inside the edge, give
                    // Lt1 60 and Lt2 90. The ratio is -30/150 = -0.2, and with T4 (sA 1.5)
                    // atan(-0.15) ≈ -8.5°. A zero sum of Lt1 and Lt2 gives 0 instead.
                    if (sA != 0 && (Lt2 != -1 * Lt1)) Salpha = Math.Atan((Lt1 - Lt2) / (Lt1 + Lt2) * 0.5 * sA);
                    else Salpha = 0;

                    Salpha = ((Salpha * 180) / Math.PI);


                    Salpha = Math.Round(Salpha, 1);


                    double Lt;

                    // The nested test yields the larger of St2 and St3. When they are equal,
                    // either one serves.
                    if (St2 <= St3)
                    {
                        if (St3 <= St2)
                        {
                            Lt = St2;
                        }
                        else
                        {
                            Lt = St3;
                        }
                    }
                    else
                    {
                        Lt = St2;
                    }


                    double Pt2;

                    // Lt is scaled by 56.4 over the edge length, then a cubic turns the result
                    // into degrees. Example: Lt 40 and St1 200 give Pt2 = 11.28 and Palpha2 ≈
                    // 13.4.
                    if (St1 != 0) Pt2 = (Lt * 56.4) / St1;
                    else Pt2 = 0;

                    Palpha2 = 0.000590432 * (Pt2 * Pt2 * Pt2) - 0.0732664 * (Pt2 * Pt2) + 3.8381 * Pt2 - 21.371;


                    Palpha2 = Math.Round(Palpha2, 1);

                    double Pt1;

                    // Pt1 first takes 5% of the edge length off Lt. With the same numbers Pt1 is
                    // 8.46 and Palpha1 ≈ 6.2.
                    if (St1 != 0) Pt1 = ((Lt - (St1 * 0.05)) * 56.4) / St1;
                    else Pt1 = 0;

                    Palpha1 = 0.000590432 * (Pt1 * Pt1 * Pt1) - 0.0732664 * (Pt1 * Pt1) + 3.8381 * Pt1 - 21.371;

                    Palpha1 = Math.Round(Palpha1, 1);





            }
            catch(Exception)
            {
                // Any exception in the geometry leaves this view for the MetodChooser activity.
                Context.StartActivity(typeof(MetodChooser));
            }


        }



    }
}
