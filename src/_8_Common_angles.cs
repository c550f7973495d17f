/*
 * Shows a photo with eight draggable markers joined into four lines, measures the angle between
 * two pairs of those lines, and draws the results in a bottom panel that also holds colour and
 * stroke choosers. OnTouchEvent either picks a chooser entry (writing it to shared preferences and
 * to the shared Tools paints), toggles a chooser list, or selects the marker that Move events then
 * drag. OnDraw sizes the whole layout from the canvas on its first call, calls Angles to refresh
 * alpha1, alpha2, x and y from the marker fields, and then paints. Until that first draw every
 * size is zero, so no touch can hit any box.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Java.IO;
using System;
using System.IO;
using Application = Android.App.Application;
using File = Java.IO.File;
using Path = System.IO.Path;
using String = System.String;

namespace SCODIAC
{
    public partial class _8_Common_angles : View
    {
        /// <summary>
        /// Value stored in _activePointerId when no pointer is tracked; Down and PointerUp replace
        /// it with a real id, and Cancel restores it.
        /// </summary>
        private static readonly int InvalidPointerId = -1;

        /// <summary>
        /// Loaded once in the constructor; OnDraw sets its bounds to a square of 0.1·height in the
        /// bottom-right corner on every frame.
        /// </summary>
        private readonly Drawable color_ch;

        /// <summary>
        /// Id of the pointer whose moves drag a marker; Move turns it back into an index, because
        /// indexes shift when other fingers lift.
        /// </summary>
        private int _activePointerId = InvalidPointerId;
        /// <summary>
        /// Last position used as the origin of the next Move delta; Move advances it only by the
        /// whole pixels applied to the markers.
        /// </summary>
        private float _lastTouchX;
        private float _lastTouchY;
        private float _posX;
        private float _posY;

        /// <summary>
        /// Corner shared by the two chooser toggle cells: the colour toggle spans cx..cx+ci and the
        /// stroke toggle cx−ci..cx, both from cy down to cy+ci; open lists stack upward from cy.
        /// </summary>
        private int cx, cy;

        /// <summary>
        /// Set once on the first draw: icony is height/20, iconx three times that, and the half and
        /// third fields are integer fractions of those, so each division drops its remainder.
        /// </summary>
        private int height, width;
        private int iconx;
        private int icony;
        private int thirdx;
        private int thirdy;

        private int halfx;
        private int halfy;
        /// <summary>
        /// Side of one chooser cell, 10% of the canvas height rounded; 192 at height 1920.
        /// </summary>
        private int ci;

        /// <summary>
        /// Marker being dragged, 1 to 8, or 0 for none; chosen on Down and cleared on Up and
        /// Cancel.
        /// </summary>
        private int ss;

        /// <summary>
        /// Anchor positions of the eight markers. Markers 1–4 (drawn by ToolD) and 5–8 (drawn by
        /// ToolU) pair up as 1–5, 2–6, 3–7 and 4–8 to form the four measured lines.
        /// </summary>
        private int sx1, sx2, sx3, sx4;
        private int sy1, sy2, sy3, sy4;
        private int sx5, sx6, sx7, sx8;
        private int sy5, sy6, sy7, sy8;

        /// <summary>
        /// True until OnDraw has computed the layout; it then stays false, so a later size change
        /// keeps the first layout.
        /// </summary>
        private bool start = true;

        /// <summary>
        /// Whether the colour list (ChooseC) or the stroke list (ChooseS) is open. Every assignment
        /// sets both, and at most one is ever true.
        /// </summary>
        private bool ChooseS, ChooseC;

        /// <summary>
        /// Holds the chosen colour under "Color" (1 to 6) and the chosen stroke under "Line" (10, 7
        /// or 4).
        /// </summary>
        private ISharedPreferences pref = Application.Context.GetSharedPreferences("Userinfo", FileCreationMode.Private);
        /// <summary>
        /// Written by Angles: x and y are edge heights for the two extension lines, and alpha1 and
        /// alpha2 are the displayed angles in degrees.
        /// </summary>
        private double x = 0.0, y = 0.0, alpha1 = 0.0, alpha2 = 0.0;

        /// <summary>
        /// Passes null attributes and no default style to the base View.
        /// </summary>
        public _8_Common_angles(Context context) : base(context, null, 0)
        {
            color_ch = context.Resources.GetDrawable(Resource.Drawable.color_chooser);
        }

        /// <summary>
        /// Handles a one-finger gesture: Down decides what the touch means, Move drags the chosen
        /// marker, and PointerUp hands tracking to another finger. The method returns true for
        /// every event.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent ev)
        {
            // Masking strips the pointer index bits, so a secondary finger's action matches
            // PointerUp rather than a combined value.
            var action = ev.Action & MotionEventActions.Mask;
            var androidFolder = Android.OS.Environment.ExternalStorageDirectory + File.Separator + "SCODIAC";
            var pathStroke = Path.Combine(androidFolder, "ScodiacSettings_Stroke.txt");
            var pathColor = Path.Combine(androidFolder, "ScodiacSettings_Color.txt");
            switch (action)
            {
                case MotionEventActions.Down:
                {
                    // Down records the point and pointer every time, even when the touch lands on
                    // a chooser rather than a marker.
                    _lastTouchX = ev.GetX();
                    _lastTouchY = ev.GetY();
                    _activePointerId = ev.GetPointerId(0);
                        // With the colour list open, cell k covers cx..cx+ci horizontally and
                        // cy−k·ci..cy−(k−1)·ci vertically; it saves "Color" k and applies Ck. With
                        // ci 192 and cy 1728, cell 1 spans y 1536–1728 and cell 6 spans 576–768.
                        // The bounds are strict, so a touch exactly on a border matches no cell.
                        if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - ci) && _lastTouchY < cy && ChooseC)
                        {
                            try
                            {
                                var editor2 = pref.Edit();
                                // Apply stores the choice in the background, while the paints
                                // change right away below.
                                editor2.PutInt("Color", 1);
                                editor2.Apply();
                                // Both the line paint and the text paint take the chosen colour,
                                // and then both lists close.
                                Tools.ToolP.Color = Tools.C1.Color;
                                Tools.TextP.Color = Tools.C1.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - 2 * ci) && _lastTouchY < (cy - ci) && ChooseC)
                        {
                            try
                            {
                                var editor2 = pref.Edit();
                                editor2.PutInt("Color", 2);
                                editor2.Apply();
                                Tools.ToolP.Color = Tools.C2.Color;
                                Tools.TextP.Color = Tools.C2.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - 3 * ci) && _lastTouchY < (cy - 2 * ci) && ChooseC)
                        {
                            try
                            {
                                var editor2 = pref.Edit();
                                editor2.PutInt("Color", 3);
                                editor2.Apply();
                                Tools.ToolP.Color = Tools.C3.Color;
                                Tools.TextP.Color = Tools.C3.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - 4 * ci) && _lastTouchY < (cy - 3 * ci) && ChooseC)
                        {
                            try
                            {
                                var editor2 = pref.Edit();
                                editor2.PutInt("Color", 4);
                                editor2.Apply();
                                Tools.ToolP.Color = Tools.C4.Color;
                                Tools.TextP.Color = Tools.C4.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - 5 * ci) && _lastTouchY < (cy - 4 * ci) && ChooseC)
                        {
                            try
                            {
                                var editor2 = pref.Edit();
                                editor2.PutInt("Color", 5);
                                editor2.Apply();
                                Tools.ToolP.Color = Tools.C5.Color;
                                Tools.TextP.Color = Tools.C5.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch
                            {
                            }
                        }
                        else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy - 6 * ci) && _lastTouchY < (cy - 5 * ci) && ChooseC)
                        {
                            try
                            {
                                var editor2 = pref.Edit();
                                editor2.PutInt("Color", 6);
                                editor2.Apply();
                                Tools.ToolP.Color = Tools.C6.Color;
                                Tools.TextP.Color = Tools.C6.Color;
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else if (_lastTouchX > (cx - ci) && _lastTouchX < cx && _lastTouchY > (cy - ci) && _lastTouchY < cy && ChooseS)
                        {
                            // The open stroke list sits in the column left of the colour list.
                            // Cell 1 applies L3's width and saves 10, cell 2 applies L2 and saves
                            // 7, and cell 3 applies L1 and saves 4.
                            try
                            {
                                Tools.ToolP.StrokeWidth = Tools.L3.StrokeWidth;
                                var editor2 = pref.Edit();
                                editor2.PutInt("Line", 10);
                                editor2.Apply();
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else if (_lastTouchX > (cx - ci) && _lastTouchX < cx && _lastTouchY > (cy - 2 * ci) && _lastTouchY < (cy - ci) && ChooseS)
                        {
                            try
                            {
                                Tools.ToolP.StrokeWidth = Tools.L2.StrokeWidth;
                                var editor2 = pref.Edit();
                                editor2.PutInt("Line", 7);
                                editor2.Apply();
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else if (_lastTouchX > (cx - ci) && _lastTouchX < cx && _lastTouchY > (cy - 3 * ci) && _lastTouchY < (cy - 2 * ci) && ChooseS)
                        {
                            try
                            {
                                Tools.ToolP.StrokeWidth = Tools.L1.StrokeWidth;
                                var editor2 = pref.Edit();
                                editor2.PutInt("Line", 4);
                                editor2.Apply();
                                ChooseC = false;
                                ChooseS = false;
                            }
                            catch (Exception) { }
                        }
                        else
                        {
                            // Reached when no open-list cell matched. Markers are tested in order
                            // 1 to 8, so where boxes overlap the lower number wins. Each box is
                            // icony wide. For markers 1–4 it runs from 4·thirdx to 8·thirdx below
                            // sy; for 5–8 it runs from 2·thirdx above sy to 2·thirdx below. With
                            // sx1 222, sy1 570, icony 96 and thirdx 48, marker 1 takes x 222–318
                            // and y 762–954.
                            if (_lastTouchX > sx1 && _lastTouchX < (sx1 + icony) && _lastTouchY > (sy1 + 4 * thirdx) && _lastTouchY < (sy1 + 8 * thirdx))
                            {
                                ss = 1;
                            }
                            else if (_lastTouchX > sx2 && _lastTouchX < (sx2 + icony) && _lastTouchY > (sy2 + 4 * thirdx) && _lastTouchY < (sy2 + 8 * thirdx))
                            {
                                ss = 2;
                            }
                            else if (_lastTouchX > sx3 && _lastTouchX < (sx3 + icony) && _lastTouchY > (sy3 + 4 * thirdx) && _lastTouchY < (sy3 + 8 * thirdx))
                            {
                                ss = 3;
                            }
                            else if (_lastTouchX > sx4 && _lastTouchX < (sx4 + icony) && _lastTouchY > (sy4 + 4 * thirdx) && _lastTouchY < (sy4 + 8 * thirdx))
                            {
                                ss = 4;
                            }
                            else if (_lastTouchX > sx5 && _lastTouchX < (sx5 + icony) && _lastTouchY > (sy5 - 2 * thirdx) && _lastTouchY < (sy5 + 2 * thirdx))
                            {
                                ss = 5;
                            }
                            else if (_lastTouchX > sx6 && _lastTouchX < (sx6 + icony) && _lastTouchY > (sy6 - 2 * thirdx) && _lastTouchY < (sy6 + 2 * thirdx))
                            {
                                ss = 6;
                            }
                            else if (_lastTouchX > sx7 && _lastTouchX < (sx7 + icony) && _lastTouchY > (sy7 - 2 * thirdx) && _lastTouchY < (sy7 + 2 * thirdx))
                            {
                                ss = 7;
                            }
                            else if (_lastTouchX > sx8 && _lastTouchX < (sx8 + icony) && _lastTouchY > (sy8 - 2 * thirdx) && _lastTouchY < (sy8 + 2 * thirdx))
                            {
                                ss = 8;
                            }
                            else if (_lastTouchX > cx && _lastTouchX < (cx + ci) && _lastTouchY > (cy) && _lastTouchY < (cy + ci))
                            {
                                // Tapping the colour toggle opens its list and closes the stroke
                                // list, or closes both if the colour list was already open.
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
                                // This break leaves the switch and skips the resets at the end of
                                // the branch, so the toggled list stays open.
                                break;
                            }
                            else if (_lastTouchX > (cx - ci) && _lastTouchX < cx && _lastTouchY > (cy) && _lastTouchY < (cy + ci))
                            {
                                // The stroke toggle mirrors the colour toggle, one cell to its
                                // left.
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
                            else
                            {
                                // A tap that hits nothing closes both lists.
                                ChooseC = false;
                                ChooseS = false;
                            }
                            // Grabbing a marker also closes any open list.
                            ChooseC = false;
                            ChooseS = false;
                        }
                    }
                    break;
                // Up releases the marker and redraws. Down itself never invalidates, so list
                // toggles made on Down become visible here or on the next Move.
                case MotionEventActions.Up:
                    ss = 0;
                    Invalidate();
                    break;
                case MotionEventActions.Move:
                    {
                        // The tracked pointer is looked up by id, and the delta is measured from
                        // the last stored touch point.
                        var pointerIndex = ev.FindPointerIndex(_activePointerId);
                        var x1 = ev.GetX(pointerIndex);
                        var y1 = ev.GetY(pointerIndex);
                        var dx = x1 - _lastTouchX;
                        var dy = y1 - _lastTouchY;
                        if (ss == 1)
                        {
                            // The delta is cut to an int on each event, and the last position
                            // advances by the same whole pixels, so the rest joins the next move.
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
                        // Each Move redraws, and OnDraw recomputes the angles from the new marker
                        // positions.
                        Invalidate();
                        _lastTouchX += (int)dx;
                        _lastTouchY += (int)dy;
                        break;
                    }
                case MotionEventActions.Cancel:
                    // Cancel forgets the pointer and, as Up does, releases the marker.
                    _activePointerId = InvalidPointerId;
                    ss = 0;
                    break;
                case MotionEventActions.PointerUp:
                    {
                        // For PointerUp, the index of the lifting finger is packed into the action
                        // bits.
                        var pointerIndex =
                            ((int)ev.Action & (int)MotionEventActions.PointerIndexMask) >>
                            (int)MotionEventActions.PointerIndexShift;
                        var pointerId = ev.GetPointerId(pointerIndex);
                        if (pointerId == _activePointerId)
                        {
                            // If the tracked finger lifted, tracking moves to index 1 when it was
                            // at index 0, otherwise to index 0. Resetting the last position to
                            // that finger keeps the next delta from jumping by the gap between the
                            // fingers.
                            var newPointerIndex = pointerIndex == 0 ? 1 : 0;
                            _lastTouchX = ev.GetX(newPointerIndex);
                            _lastTouchY = ev.GetY(newPointerIndex);
                            _activePointerId = ev.GetPointerId(newPointerIndex);
                        }
                        break;
                    }
            }
            // Returning true claims the gesture, so later Move and Up events keep arriving.
            return true;
        }

        /// <summary>
        /// Draws the background, the panel, the four marker lines and two extension lines, the
        /// markers, the choosers and the angle text. Any exception shows a dialog whose OK button
        /// opens MainActivity.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            try
            {
                // Layout from canvas size. At 1080×1920 it gives icony 96, iconx 288, halfy 48,
                // thirdx 48, ci 192, cx 888 and cy 1728.
                if (start)
                {
                    var dm = Resources.DisplayMetrics;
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
                    // Dividing before multiplying drops the remainder: at height 1920, 1920/100 is
                    // 19, so sy1 is 570, not 576. Markers start in two columns at a quarter and
                    // three quarters of the width, shifted left by halfy; at width 1080 that is
                    // 222 and 762.
                    sy1 = height / 100 * 30;
                    sy2 = height / 100 * 30;
                    sy3 = height / 100 * 75;
                    sy4 = height / 100 * 75;
                    sy5 = height / 100 * 5;
                    sy6 = height / 100 * 5;
                    sy7 = height / 100 * 55;
                    sy8 = height / 100 * 55;
                    sx1 = width / 4 - halfy;
                    sx2 = width / 4 * 3 - halfy;
                    sx3 = width / 4 - halfy;
                    sx4 = width / 4 * 3 - halfy;
                    sx5 = width / 4 - halfy;
                    sx6 = width / 4 * 3 - halfy;
                    sx7 = width / 4 - halfy;
                    sx8 = width / 4 * 3 - halfy;
                    start = false;
                }
                // Tools.st selects the camera bitmap; otherwise the loaded bitmap is used. Either
                // is drawn unscaled at the origin.
                if (Tools.st)
                    canvas.DrawBitmap(Tools.Cameramap, 0, 0, null);
                else if (Tools.st == false)
                    canvas.DrawBitmap(Tools.Loadmap, 0, 0, null);

                // Angles runs before the lines are drawn so x and y match the current markers.
                Angles();
                // The light rectangle starts 0.003*height lower than the coloured one, which
                // leaves a thin coloured rim above the bottom bar. That rim is 6 px at height
                // 2000.
                canvas.DrawRect(0, height - (height * 0.115f), width, height, Tools.C);
                canvas.DrawRect(0, height - (height * 0.112f), width, height, Tools.Panel);
                // Each line runs from (sx+thirdx, sy+thirdx) of a marker 1–4 to (sx+thirdx,
                // sy+5·thirdx) of its partner. Angles measures these same points.
                canvas.DrawLine(sx1 + thirdx, sy1 + thirdx, sx5 + thirdx, sy5 + thirdx * 5, Tools.ToolP);
                canvas.DrawLine(sx2 + thirdx, sy2 + thirdx, sx6 + thirdx, sy6 + thirdx * 5, Tools.ToolP);
                canvas.DrawLine(sx3 + thirdx, sy3 + thirdx, sx7 + thirdx, sy7 + thirdx * 5, Tools.ToolP);
                canvas.DrawLine(sx4 + thirdx, sy4 + thirdx, sx8 + thirdx, sy8 + thirdx * 5, Tools.ToolP);
                // Extension lines run from marker 4's point to the left edge at height x, and from
                // marker 3's point to the right edge at height y. Convert.ToInt32 rounds to the
                // nearest integer, taking the even one on a tie.
                canvas.DrawLine(sx4 + thirdx, sy4 + thirdx, 0, Convert.ToInt32(this.x), Tools.ToolP);
                canvas.DrawLine(sx3 + thirdx, sy3 + thirdx, width, Convert.ToInt32(this.y), Tools.ToolP);
                Tools.ToolD(canvas, sx1, sy1, halfy, icony, iconx);
                Tools.ToolD(canvas, sx2, sy2, halfy, icony, iconx);
                Tools.ToolD(canvas, sx3, sy3, halfy, icony, iconx);
                Tools.ToolD(canvas, sx4, sy4, halfy, icony, iconx);
                Tools.ToolU(canvas, sx5, sy5, halfy, icony, iconx);
                Tools.ToolU(canvas, sx6, sy6, halfy, icony, iconx);
                Tools.ToolU(canvas, sx7, sy7, halfy, icony, iconx);
                Tools.ToolU(canvas, sx8, sy8, halfy, icony, iconx);
                // The open flags tell each chooser whether to draw its list or only its toggle;
                // the stroke chooser also gets the current pen colour.
                Tools.Cchooser(canvas, height, width, ci, ChooseC);
                Tools.Schooser(canvas, height, width, ci, Tools.ToolP.Color, ChooseS);
                // The angles are printed with the one-decimal rounding from Angles, on two rows
                // inside the bottom panel.
                canvas.DrawText("Left α = " + alpha1 + "°", halfy, height - Convert.ToInt32(height * 0.065f), Tools.TextBlack);
                canvas.DrawText("Right α = " + alpha2 + "°", halfy, height - Convert.ToInt32(height * 0.025f), Tools.TextBlack);
                // The drawable is a 0.1·height square shifted up by 0.0075·height. At 1080×1920 it
                // spans x 888–1080 and y 1714–1906, over the colour toggle cell.
                color_ch.SetBounds(width - Convert.ToInt32(height * 0.1f), height - Convert.ToInt32(height * 0.1075f),
                    width, height - Convert.ToInt32(height * 0.0075f));
                color_ch.Draw(canvas);
            }
            catch (Exception e)
            {
                // OK opens MainActivity through the helper at the end of the class.
                AlertDialog.Builder builder = new AlertDialog.Builder(this.Context);
                builder.SetTitle("Error loading image, restart app");
                builder.SetMessage(e.Message);
                builder.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    StartActivity(typeof(MainActivity));
                });
                builder.Create().Show();
            }
        }

        /// <summary>
        /// Measures each line's tilt, subtracts the tilts of each pair, and finds where the lines
        /// through markers 4 and 3 reach the side edges. The results go to alpha1, alpha2, x and y
        /// for OnDraw.
        /// </summary>
        public void Angles()
        {
            double a = 0.0, b = 0.0, c = 0.0, d = 0.0;

            try
            {
                // Atan of the horizontal over the vertical difference gives the tilt from vertical
                // in radians, within ±90°. A zero vertical difference (a horizontal line) gives 0
                // instead of a division by zero.
                if ((sy1 + thirdx - (sy5 + thirdx * 5)) != 0)
                {
                    // For example, a horizontal difference of 100 over a vertical difference of
                    // 100 gives atan(1), which is 45°.
                    a = Math.Atan(Convert.ToDouble(sx1 + thirdx - (sx5 + thirdx)) / Convert.ToDouble(sy1 + thirdx - (sy5 + thirdx * 5)));
                }
                else
                {
                    a = 0;
                }
                if ((sy2 + thirdx - (sy6 + thirdx * 5)) != 0)
                {
                    b = Math.Atan(Convert.ToDouble(sx2 + thirdx - (sx6 + thirdx)) / Convert.ToDouble(sy2 + thirdx - (sy6 + thirdx * 5)));
                }
                else
                {
                    b = 0;
                }
                double xx1 = sx3 + thirdx - (sx7 + thirdx);
                double yy1 = sy3 + thirdx - (sy7 + thirdx * 5);
                if (yy1 != 0)
                {
                    c = Math.Atan(xx1 / yy1);
                }
                else
                {
                    c = 0;
                }
                double xx2 = sx4 + thirdx - (sx8 + thirdx);
                double yy2 = sy4 + thirdx - (sy8 + thirdx * 5);
                if (yy2 != 0)
                {
                    d = Math.Atan(xx2 / yy2);
                }
                else
                {
                    d = 0;
                }
                double angle11 = a * 180 / Math.PI;
                double angle22 = b * 180 / Math.PI;
                double angle33 = c * 180 / Math.PI;
                double angle44 = d * 180 / Math.PI;
                alpha1 = Math.Round(angle11 - angle33, 1);
                alpha1 = Math.Abs(alpha1);
                alpha2 = Math.Round(angle22 - angle44, 1);
                alpha2 = Math.Abs(alpha2);
                // x is the height at which the line through markers 4 and 8 is drawn to meet the
                // left edge. The horizontal run is from marker 4's point to the left edge. Markers
                // in the same column give the height of marker 4's point.
                if (sx4 == sx8)
                {
                    x = sy4 + thirdx;
                }
                else
                {
                    // Both unequal-column branches use the same formula, x = sy4 + thirdx +
                    // (sx4+thirdx)·xx2/yy2. With sx4 762, thirdx 48, xx2 40 and yy2 800, the term
                    // is 810/800·40 = 40.5. Because yy2 is a double, the division keeps its
                    // fraction.
                    if (sx4 > sx8)
                    {
                        if (yy2 != 0)
                        {
                            x = (sx4 + thirdx) / yy2;
                        }
                        else
                        {
                            // With yy2 zero, x becomes 0, stays 0 after the multiply, and ends as
                            // sy4 + thirdx, the same as in the same-column case.
                            x = 0;
                        }
                        x *= xx2;
                        x = sy4 + x + thirdx;
                    }
                    else
                    {
                        if (sx8 > sx4)
                        {
                            if (yy2 != 0)
                            {
                                x = (sx4 + thirdx) / yy2;
                            }
                            else
                            {
                                x = 0;
                            }
                            x *= xx2;
                            x = sy4 + x + thirdx;
                        }
                    }
                }
                // y follows the same pattern toward the right edge. It uses the horizontal run
                // width−sx3−thirdx and subtracts: y = sy3 + thirdx − run·xx1/yy1.
                if (sx3 == sx7)
                {
                    y = sy3 + thirdx;
                }
                else if (sx3 > sx7)
                {
                    // As with x, a zero yy1 leaves y at sy3 + thirdx, and both unequal-column
                    // branches share one formula.
                    if (yy1 != 0)
                    {
                        y = (width - sx3 - thirdx) / yy1;
                    }
                    else
                    {
                        y = 0;
                    }
                    y *= xx1;
                    y = sy3 - y + thirdx;
                }
                else if (sx7 > sx3)
                {
                    if (yy1 != 0)
                    {
                        y = (width - sx3 - thirdx) / yy1;
                    }
                    else
                    {
                        y = 0;
                    }
                    y *= xx1;
                    y = sy3 - y + thirdx;
                }
            }
            catch (Exception)
            {
                // Any exception in the calculation opens the MetodChooser activity. Because it is
                // caught here, OnDraw's dialog does not see it.
                StartActivity(typeof(MetodChooser));
            }
        }

        /// <summary>
        /// Starts the given activity type with an explicit intent built on this view's Context.
        /// </summary>
        private void StartActivity(Type type)
        {
            Context.StartActivity(new Intent(Context, type));
        }
    }
}
