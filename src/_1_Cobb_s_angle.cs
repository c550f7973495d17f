/*
 * Shows a camera or loaded image under three straight lines, each set by a left and a right handle
 * the user can drag, and prints two Cobb angles: between the top and middle lines, and between the
 * middle and lower lines. The first OnDraw derives every size and start position from the canvas
 * size. After that, OnTouchEvent moves the handle picked on touch-down by each finger offset and
 * calls Invalidate. Each OnDraw recomputes the angles through Angles before drawing. Two buttons
 * in the bottom-right corner open either a six-colour column or a three-width column, and a pick
 * is stored in the "Userinfo" preferences and set on the shared Tools paints.
 */
namespace SCODIAC
{
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.Views;
    using Android.Content;
    using Java.IO;
    using Android.OS;
    using Android.Util;
    using System;
    using System.IO;
    using Android.Content.PM;
    /// <summary>
    /// Touch handling and drawing share the handle coordinates sx1 to sx6 and sy1 to sy6 and the
    /// layout sizes, which stay zero until the first OnDraw. A touch before that draw is tested
    /// against empty areas, because every edge comparison is strict.
    /// </summary>
    public class _1_Cobb_s_angle : View
    {
        // initial
        Android.Content.ISharedPreferences pref = Android.App.Application.Context.GetSharedPreferences("Userinfo", FileCreationMode.Private);
        /// <summary>
        /// Marks that no pointer is being followed. Cancel sets the active pointer back to it.
        /// </summary>
        static readonly int InvalidPointerId = -1;
        /// <summary>
        /// The pointer whose moves drag a handle. It is taken from pointer 0 on Down and handed to
        /// the remaining finger on PointerUp.
        /// </summary>
        int _activePointerId = InvalidPointerId;
        /// <summary>
        /// True until the first OnDraw has laid out sizes and handle positions from the canvas. It
        /// is never set back, so a later change in canvas size keeps the first layout.
        /// </summary>
        bool start = true;
        // img
        Drawable color_ch = null;

        // int/bool
        int sx1, sx2, sx3, sx4, sx5, sx6, sy1, sy2, sy3, sy4, sy5, sy6, cx, cy, height, width, iconx, icony, thirdx, thirdy, halfx, halfy, ci;
        /// <summary>
        /// ChooseC and ChooseS say whether the colour column or the width column is open. Every
        /// path that sets one of them true sets the other false, so at most one is open.
        /// </summary>
        bool ChooseS = false;
        bool ChooseC = false;
        
        //float
        float _lastTouchX, _lastTouchY, _posX, _posY, ss;

        //double
        double a1, a2, a3, b1, b2, b3, al1, al2, al3, alpha1, alpha2;
        
        //functions
        public _1_Cobb_s_angle(Context context) : base(context, null, 0)
        {
            // The palette button image, which OnDraw places over the colour toggle square in the
            // bottom-right corner.
            color_ch = context.Resources.GetDrawable(Resource.Drawable.color_choose);
        }
        public override bool OnTouchEvent(MotionEvent ev)
        {            
            // Masking removes the pointer index bits, so secondary-finger up events match
            // PointerUp. A secondary PointerDown has no case and is ignored.
            var action = ev.Action & MotionEventActions.Mask;
            string path = Android.OS.Environment.ExternalStorageDirectory + Java.IO.File.Separator + "SCODIAC";
            string pathpath1 = System.IO.Path.Combine(path, "ScodiacSettings_Stroke.txt");
            string pathpath2 = System.IO.Path.Combine(path, "ScodiacSettings_Color.txt");
            switch (action)
            {
                case MotionEventActions.Down:
                    {
                        _lastTouchX = ev.GetX();
                        _lastTouchY = ev.GetY();
                        _activePointerId = ev.GetPointerId(0);

                        // While the colour column is open it is one square of size ci wide, right
                        // of cx, and entry n lies between cy - n*ci and cy - (n-1)*ci. With ci 100
                        // and cy 900, entry 3 covers y 600 to 700. These tests run before the
                        // handle tests, so an open column wins over a handle beneath it. Edges are
                        // exclusive, so a tap exactly on a border misses every entry.
                        if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - ci) && _lastTouchY < cy && ChooseC)
                        {
                            try
                            {
                                // If the preference edit throws, the catch leaves the switch
                                // without changing the paints or closing the column.
                                Android.Content.ISharedPreferencesEditor prefEditor = pref.Edit();
                                prefEditor.PutInt("Color", 1);
                                prefEditor.Apply();
                                // The picked colour goes to the line paint and to TextP.
                                // TextBlack, which draws the angle text, is left as it is.
                                Tools.ToolP.Color = Tools.C1.Color;
                                Tools.TextP.Color = Tools.C1.Color;
                                ChooseC = false;
                                ChooseS = false;
                                // This break leaves the whole switch, so no redraw happens here;
                                // the Invalidate in the Up case that follows shows the new colour.
                                break;
                            }
                            catch (Exception e)
                            {
                                break;
                            }
                        }
                        else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - 2 * ci) && _lastTouchY < (cy - ci) && ChooseC)
                        {
                            try
                            {
                                Android.Content.ISharedPreferencesEditor prefEditor = pref.Edit();
                                prefEditor.PutInt("Color", 2);
                                prefEditor.Apply();
                                Tools.ToolP.Color = Tools.C2.Color;
                                Tools.TextP.Color = Tools.C2.Color;
                                ChooseC = false;
                                ChooseS = false;
                                break;
                            }
                            catch (Exception e)
                            {
                                break;
                            }
                        }
                        else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - 3 * ci) && _lastTouchY < (cy - 2 * ci) && ChooseC)
                        {
                            try
                            {
                                Android.Content.ISharedPreferencesEditor prefEditor = pref.Edit();
                                prefEditor.PutInt("Color", 3);
                                prefEditor.Apply();
                                Tools.ToolP.Color = Tools.C3.Color;
                                Tools.TextP.Color = Tools.C3.Color;
                                ChooseC = false;
                                ChooseS = false;
                                break;
                            }
                            catch (Exception e)
                            {
                                break;
                            }
                        }
                        else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - 4 * ci) && _lastTouchY < (cy - 3 * ci) && ChooseC)
                        {
                            try
                            {
                                Android.Content.ISharedPreferencesEditor prefEditor = pref.Edit();
                                prefEditor.PutInt("Color", 4);
                                prefEditor.Apply();
                                Tools.ToolP.Color = Tools.C4.Color;
                                Tools.TextP.Color = Tools.C4.Color;
                                ChooseC = false;
                                ChooseS = false;
                                break;
                            }
                            catch (Exception e)
                            {
                                break;
                            }
                        }
                        else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - 5 * ci) && _lastTouchY < (cy - 4 * ci) && ChooseC)
                        {
                            try
                            {
                                Android.Content.ISharedPreferencesEditor prefEditor = pref.Edit();
                                prefEditor.PutInt("Color", 5);
                                prefEditor.Apply();
                                Tools.ToolP.Color = Tools.C5.Color;
                                Tools.TextP.Color = Tools.C5.Color;
                                ChooseC = false;
                                ChooseS = false;
                                break;
                            }
                            catch (Exception e)
                            {
                                break;
                            }
                        }
                        else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - 6 * ci) && _lastTouchY < (cy - 5 * ci) && ChooseC)
                        {
                            try
                            {
                                Android.Content.ISharedPreferencesEditor prefEditor = pref.Edit();
                                prefEditor.PutInt("Color", 6);
                                prefEditor.Apply();
                                Tools.ToolP.Color = Tools.C6.Color;
                                Tools.TextP.Color = Tools.C6.Color;
                                ChooseC = false;
                                ChooseS = false;
                                break;
                            }
                            catch (Exception e)
                            {
                                break;
                            }
                        }
                        else if (_lastTouchX > (cx - ci) && _lastTouchX < cx && _lastTouchY > (cy - ci) && _lastTouchY < cy && ChooseS)
                        {
                            // The width column lies one square left of cx and has only three
                            // entries. The bottom entry sets L3 and stores 10, the next sets L2
                            // and stores 7, and the top one sets L1 and stores 4.
                            try
                            {
                                // The width is set before the preference write, so a write that
                                // throws still changes the line but leaves the column open.
                                Tools.ToolP.StrokeWidth = Tools.L3.StrokeWidth;
                                Android.Content.ISharedPreferencesEditor prefEditor = pref.Edit();
                                prefEditor.PutInt("Line", 10);
                                prefEditor.Apply();
                                ChooseC = false;
                                ChooseS = false;
                                break;
                            }
                            catch (Exception e)
                            {
                                break;
                            }
                        }
                        else if (_lastTouchX > (cx - ci) && _lastTouchX < cx && _lastTouchY > (cy - 2 * ci) && _lastTouchY < (cy - ci) && ChooseS)
                        {
                            try
                            {
                                Tools.ToolP.StrokeWidth = Tools.L2.StrokeWidth;
                                Android.Content.ISharedPreferencesEditor prefEditor = pref.Edit();
                                prefEditor.PutInt("Line", 7);
                                prefEditor.Apply();
                                ChooseC = false;
                                ChooseS = false;
                                break;
                            }
                            catch (Exception e)
                            {
                                break;
                            }
                        }
                        else if (_lastTouchX > (cx - ci) && _lastTouchX < cx && _lastTouchY > (cy - 3 * ci) && _lastTouchY < (cy - 2 * ci) && ChooseS)
                        {
                            try
                            {
                                Tools.ToolP.StrokeWidth = Tools.L1.StrokeWidth;
                                Android.Content.ISharedPreferencesEditor prefEditor = pref.Edit();
                                prefEditor.PutInt("Line", 4);
                                prefEditor.Apply();
                                ChooseC = false;
                                ChooseS = false;                                
                                break;
                            }
                            catch (Exception e)
                            {
                                break;
                            }
                        }
                        else
                        {
                            // When no entry is hit, the handles are tested from 1 to 6 and the
                            // first match is chosen. An odd (left) handle answers within two
                            // sixths of the icon width on either side of its x. An even (right)
                            // handle answers from four to eight sixths right of its x. Both span
                            // one icon height below their y. With thirdx 25 and sx1 75, handle 1
                            // answers for x from 25 to 125.
                            if(_lastTouchX > (sx1 - 2 * thirdx) && _lastTouchX < (sx1 + 2 * thirdx) && _lastTouchY > (sy1) && _lastTouchY < (sy1 + icony))
                            {
                                ss = 1;
                            }
                            else if (_lastTouchX > (sx2 + 4 * thirdx) && _lastTouchX < (sx2 + 8 * thirdx) && _lastTouchY > (sy2) && _lastTouchY < (sy2 + icony))
                            {
                                ss = 2;
                            }
                            else if (_lastTouchX > (sx3 - 2 * thirdx) && _lastTouchX < (sx3 + 2 * thirdx) && _lastTouchY > (sy3) && _lastTouchY < (sy3 + icony))
                            {
                                ss = 3;
                            }
                            else if (_lastTouchX > (sx4 + 4 * thirdx) && _lastTouchX < (sx4 + 8 * thirdx) && _lastTouchY > (sy4) && _lastTouchY < (sy4 + icony))
                            {
                                ss = 4;
                            }
                            else if (_lastTouchX > (sx5 - 2 * thirdx) && _lastTouchX < (sx5 + 2 * thirdx) && _lastTouchY > (sy5) && _lastTouchY < (sy5 + icony))
                            {
                                ss = 5;
                            }
                            else if (_lastTouchX > (sx6 + 4 * thirdx) && _lastTouchX < (sx6 + 8 * thirdx) && _lastTouchY > (sy6) && _lastTouchY < (sy6 + icony))
                            {
                                ss = 6;
                            }
                            else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > cy && _lastTouchY < (cy + ci))
                            {
                                // The bottom-right square under the colour column toggles it. One
                                // tap opens it and closes the width column, and a second tap
                                // closes both.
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
                                // Leaves the switch and skips the reset below; the Up case's
                                // Invalidate then draws the changed column state.
                                break;
                            }
                            else if (_lastTouchX > (cx - ci) && _lastTouchX < cx && _lastTouchY > cy && _lastTouchY < (cy + ci))
                            {
                                // The square left of the colour toggle, under the width column,
                                // toggles the width column in the same way.
                                if (ChooseS == false)
                                {
                                    ChooseC = false;
                                    ChooseS = true;
                                }
                                else
                                {
                                    ChooseC = false;
                                    ChooseS = false;
                                }
                                break;
                            }
                            // Reached after a handle hit or after a miss. Both cases redraw and
                            // close any open column, while ss keeps the chosen handle for the Move
                            // events that follow.
                            try
                            {
                                Invalidate();
                            }
                            catch (Exception e)
                            {
                                
                            }
                            ChooseC = false;
                            ChooseS = false;

                        }
                        // The toggle and entry branches have already left through their own break,
                        // so only handle hits and misses get here.
                        break;
                    }
                    
                case MotionEventActions.Up:
                    {
                        // Ends the drag: with ss at 0, later Move events shift no handle.
                        ss = 0;
                        try
                        {
                            Invalidate();
                            break;
                        }
                        catch (Exception e)
                        {
                            break;
                        }
                    }
                    

                case MotionEventActions.Move:
                    {
                        var pointerIndex = 0;
                        float x = 0.0F, y = 0.0F;
                        // If the active pointer can't be found, the catch leaves x and y at their
                        // zero start values.
                        try
                        {
                            pointerIndex = ev.FindPointerIndex(_activePointerId);
                            x = ev.GetX(pointerIndex);
                            y = ev.GetY(pointerIndex);
                        }
                        catch (Exception e)
                        {
                            
                        }

                        var dx = x - _lastTouchX;
                        var dy = y - _lastTouchY;
                        // Only the handle chosen on touch-down moves. With ss at 0 the offsets
                        // still move the last touch point but shift nothing on screen. Dragging a
                        // handle also clears ChooseC.
                        if (ss == 1)
                        {
                            // The offset is truncated to int on each event. The cut-off part stays
                            // in the next event's offset, so slow drags still follow the finger.
                            sx1 = sx1 + (int)dx;
                            sy1 = sy1 + (int)dy;
                            ChooseC = false;

                        }   
                        else if (ss == 2)
                        {
                            sx2 = sx2 + (int)dx;
                            sy2 = sy2 + (int)dy;
                            ChooseC = false;
                        }
                        else if (ss == 3)
                        {
                            sx3 = sx3 + (int)dx;
                            sy3 = sy3 + (int)dy;
                            ChooseC = false;
                        }
                        else if (ss == 4)
                        {
                            sx4 = sx4 + (int)dx;
                            sy4 = sy4 + (int)dy;
                            ChooseC = false;

                        }
                        else if (ss == 5)
                        {
                            sx5 = sx5 + (int)dx;
                            sy5 = sy5 + (int)dy;
                            ChooseC = false;
                        }
                        else if (ss == 6)
                        {
                            sx6 = sx6 + (int)dx;
                            sy6 = sy6 + (int)dy;
                            ChooseC = false;
                        }
                        _posX += dx;
                        _posY += dy;                                                
                        try
                        {
                            // Redrawing on each move keeps the lines and the printed angles in
                            // step with the finger.
                            Invalidate();
                        }
                        catch (Exception e)
                        {
                            
                        }
                        // Deltas are taken from the previous event, not from the touch-down point.
                        // The last point advances only by the whole pixels applied.
                        _lastTouchX += (int)dx;
                        _lastTouchY += (int)dy;

                        break;
                    }
                case MotionEventActions.Cancel:
                    {
                        // Cancel stops following the pointer and the drag, but it does not redraw.
                        _activePointerId = InvalidPointerId;
                        ss = 0;
                        break;
                    }               

                case MotionEventActions.PointerUp:
                    {                        
                        // The index of the lifting finger is carried in the index bits of the
                        // action.
                        var pointerIndex = (int)(ev.Action & MotionEventActions.PointerIndexMask) >> (int)MotionEventActions.PointerIndexShift;
                        var pointerId = ev.GetPointerId(pointerIndex);
                        if (pointerId == _activePointerId)
                        {
                            // When the followed finger lifts, the other of the first two pointers
                            // takes over, and its position becomes the last touch point. The next
                            // Move offset is then measured from that finger, so the handle does
                            // not jump.
                            var newPointerIndex = pointerIndex == 0 ? 1 : 0;
                            _lastTouchX = ev.GetX(newPointerIndex);
                            _lastTouchY = ev.GetY(newPointerIndex);
                            _activePointerId = ev.GetPointerId(newPointerIndex);
                        }
                        break;
                    }
            }            
            // Returning true for every action keeps the Move and Up events of the gesture coming
            // to this view.
            return true;
        }
        protected override void OnDraw(Canvas canvas)
        {            
            base.OnDraw(canvas);
            try
            {
                // The layout is derived once from the canvas. With height 1000 and width 600,
                // icony is 50, iconx 150, thirdx 25, halfy 25 and ci 100, so cx is 500 and cy is
                // 900. Handle pairs start at y 200, 400 and 600, with left handles at x 75 and
                // right handles at x 375.
                if (start == true)
                {
                    var displayMetrics = Resources.DisplayMetrics;
                    height = canvas.Height;
                    width = canvas.Width;
                    icony = height / 20;
                    iconx = icony * 3;
                    halfx = iconx / 2;
                    halfy = icony / 2;
                    thirdx = iconx / 6;
                    thirdy = icony / 6;
                    // ci is a tenth of the height, rounded. The two toggles fill the bottom
                    // squares of that size from cx - ci to the right edge, and each column stacks
                    // its entries above its toggle.
                    ci = Convert.ToInt32(height * 0.1);
                    cy = height - ci;
                    cx = width - ci;
                    sy1 = height / 5;
                    sy2 = height / 5;
                    sy3 = height / 5 * 2;
                    sy4 = height / 5 * 2;
                    sy5 = height / 5 * 3;
                    sy6 = height / 5 * 3;
                    sx1 = iconx / 2;
                    // Right handles start one and a half icon widths left of the right edge, the
                    // mirror of the left handles' half icon width from the left edge.
                    sx2 = width - iconx * 3 / 2;
                    sx3 = iconx / 2;
                    sx4 = width - iconx * 3 / 2;
                    sx5 = iconx / 2;
                    sx6 = width - iconx * 3 / 2;
                    // The integer division makes the text size height/32 rounded down.
                    Tools.TextP.TextSize = height / 32;
                    Tools.TextBlack.TextSize = height / 32;
                    start = false;
                }


                // imgs
                // изображение
                if (Tools.st == true)
                {
                    // Tools.st picks the camera bitmap when true and the loaded bitmap otherwise.
                    // Either one is drawn at the origin without scaling, and a failed draw leaves
                    // the background unpainted.
                    try
                    {
                        canvas.DrawBitmap(Tools.Cameramap, 0, 0, null);
                    }
                    catch (Exception e)
                    {
                        
                    }
                }
                // предпросмотр
                else if (Tools.st == false)
                {
                    try
                    {
                        canvas.DrawBitmap(Tools.Loadmap, 0, 0, null);
                    }
                    catch (Exception e)
                    {

                    }
                }

                //функции
                //угол
                Angles();

                //Отрисовка
                //окна
                canvas.DrawRect(0, height - (height * 0.115f), width, height, Tools.C);
                // The light panel is drawn slightly shorter than the coloured one, which leaves a
                // thin border of Tools.C along its top.
                canvas.DrawRect(0, height - (height * 0.112f), width, height, Tools.Panel);

                //текст
                canvas.DrawText("Cobb's angle:", halfy, (height - icony * 1.6f), Tools.TextBlack);                
                // The values printed are the ones Angles has just computed, already rounded to one
                // decimal.
                canvas.DrawText("highter-middle = " + alpha1 +"°", (halfy), (height - icony * 0.9f), Tools.TextBlack);
                canvas.DrawText("middle-lower = " + alpha2 + "°", (halfy), (height - icony * 0.2f), Tools.TextBlack);

                //палитра
                color_ch.SetBounds(width - Convert.ToInt32(height * 0.1f), height - Convert.ToInt32(height * 0.1075f), width, height - Convert.ToInt32(height * 0.0075f));
                // The palette image fills the rightmost column, a tenth of the height wide, over
                // the colour toggle, raised by 0.75 percent of the height.
                color_ch.Draw(canvas);

                //линия и иконки
                canvas.DrawLine(sx1 + 5 * thirdx, sy1 + halfy, sx2 + thirdx, sy2 + halfy, Tools.ToolP);
                // Like the first line above, each line runs from five sixths across its left icon
                // to one sixth across its right icon, half an icon height below their y. Angles
                // uses the same end points.
                canvas.DrawLine(sx3 + 5 * thirdx, sy3 + halfy, sx4 + thirdx, sy4 + halfy, Tools.ToolP);
                canvas.DrawLine(sx5 + 5 * thirdx, sy5 + halfy, sx6 + thirdx, sy6 + halfy, Tools.ToolP);                
                // The icons are drawn after the lines so that they sit on top of the line ends.
                Tools.ToolL(canvas, sx1, sy1, halfy, icony, iconx);
                Tools.ToolR(canvas, sx2, sy2, halfy, icony, iconx);                
                Tools.ToolL(canvas, sx3, sy3, halfy, icony, iconx);
                Tools.ToolR(canvas, sx4, sy4, halfy, icony, iconx);
                Tools.ToolL(canvas, sx5, sy5, halfy, icony, iconx);
                Tools.ToolR(canvas, sx6, sy6, halfy, icony, iconx);

                //Выбор
                Tools.Cchooser(canvas, height, width, ci, ChooseC);
                // The choosers are drawn last, so an open column lies over the image and lines.
                // Schooser is passed the current line colour.
                Tools.Schooser(canvas, height, width, ci, Tools.ToolP.Color, ChooseS);
            }   
            catch (Exception e)
            {
                // Any exception while drawing shows a dialog with its message, and Ok starts
                // MainActivity.
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Context);
                alert.SetTitle("Error loading image, restart app");
                alert.SetMessage(e.Message);
                alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    Context.StartActivity(typeof(MainActivity));
                });
                Android.App.Dialog dialog = alert.Create();
                dialog.Show();
            }
        }
        /// <summary>
        /// Turns each line's end points into a slope angle in degrees, then the differences between
        /// them into the two printed angles. a is the run from the left end to the right end and b
        /// is the rise. Screen y grows downward, which flips the sign of every slope alike, so the
        /// absolute differences are not affected.
        /// </summary>
        public void Angles()
        {
            try
            {
                a1 = sx1 + 5 * thirdx - (sx2 + thirdx);
                b1 = sy1 + halfy - (sy2 + halfy);
                a2 = sx3 + 5 * thirdx - (sx4 + thirdx);
                b2 = sy3 + halfy - (sy4 + halfy);
                a3 = sx5 + 5 * thirdx - (sx6 + thirdx);
                b3 = sy5 + halfy - (sy6 + halfy);

                // A zero run would divide by zero, so a vertical line is given its 90 degrees
                // here.
                if(a1 != 0)
                {
                    // Math.Atan keeps each slope angle above -90 and below 90 degrees, and a
                    // vertical line gets 90, so each difference stays below 180.
                    al1 = Math.Atan(b1 / a1) * 180 / Math.PI;
                }
                else
                {
                    al1 = 90;
                }
                if(a2 != 0)
                {
                    al2 = Math.Atan(b2 / a2) * 180 / Math.PI;
                }
                else
                {
                    al2 = 90;
                }
                if(a3 != 0)
                {
                    al3 = Math.Atan(b3 / a3) * 180 / Math.PI;
                }
                else
                {
                    al3 = 90;
                }

                // Rounded to one decimal for the text. Math.Round without a mode rounds a half to
                // the even digit.
                alpha1 = Math.Round(Math.Abs(al2 - al1), 1);
                alpha2 = Math.Round(Math.Abs(al3 - al2), 1);
            }
            catch (Exception e)
            {
                // If the angle computation throws, the user is sent to MetodChooser.
                Context.StartActivity(typeof(MetodChooser));
            }
        }
    }
}
