/*
 * Builds a shared set of static Android Paint objects and uses them to draw a small tool-and-color
 * interface onto a caller's Canvas. Start must run before any drawing method, because it creates
 * every Paint the others read, and it sets ToolP's stroke width and color. ToolL, ToolR, ToolD and
 * ToolU draw a circle with two lines inside a box, in four orientations. Cchooser draws a column
 * of six color swatches, Schooser a stroke-width picker whose highlight follows ToolP's color, and
 * Sett light panels. Schooser also changes the shared L1–L3 and underlines paints as it draws.
 */
using Android.Content;
using Android.Opengl;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;
using System.Security.Principal;
using System.Timers;
using Java.Util;
using Android.Graphics;
using Xamarin.Forms;
using Android.Graphics.Drawables;
using Java.Nio;
using Android.Runtime;
using Android.Animation;
using static Android.Hardware.Usb.UsbRequest;
using Android.Icu.Text;
using Object = Java.Lang.Object;
using Java.Text;
using Java.Security.Auth.X500;
using Java.Lang;
using static Android.Views.GestureDetector;
using static Android.Views.View;
using static Android.Renderscripts.ScriptGroup;
using Java.IO;
using Environment = Android.OS.Environment;
using File = Java.IO.File;
using Button = Android.Widget.Button;
using Color = Android.Graphics.Color;
using Application = Android.App.Application;
using Android.Content.PM;
using Android.Content.Res;
using static Java.Util.Jar.Attributes;
using Android.Media;

namespace SCODIAC
{
    public static class Tools
    {
        public static Java.IO.File _file;
        public static Java.IO.File _dir;
        public static Bitmap Loadmap;
        public static Bitmap Cameramap;
        /// <summary>
        /// All of these stay null until Start runs, and each later call to Start replaces them with
        /// new instances.
        /// </summary>
        public static Android.Graphics.Paint ToolP, TextP, C, C1, C2, C3, C4, C5, C6, L1, L2, L3, Panel, TextBlack, ToolBlack, underlines;
        public static bool st;
        public static int color, shit1, shit2, shit3, shit5;
        public static double shit4;

        /// <summary>
        /// coll1 becomes ToolP's stroke width in pixels, and coll2 picks its color: 1 green, 2
        /// black, 3 cyan, 4 yellow, 5 red, 6 WhiteSmoke. Any other coll2 leaves ToolP at a new
        /// Paint's default color, which is black.
        /// </summary>
        public static void Start(int coll1, int coll2)
        {
            TextP = new Android.Graphics.Paint();
            TextP.AntiAlias = true;
            TextP.TextSize = 60;
            TextP.Color = Color.Black;

            ToolP = new Android.Graphics.Paint();
            ToolP.AntiAlias = true;
            ToolP.SetStyle(Android.Graphics.Paint.Style.Stroke);
            if (coll2 == 1)
            { ToolP.Color = Color.Green; }
            if (coll2 == 2)
            { ToolP.Color = Color.Black; }
            if (coll2 == 3)
            {
                ToolP.Color = Color.Cyan;
            }
            if (coll2 == 4)
            {
                ToolP.Color = Color.Yellow;
            }
            if (coll2 == 5)
            {
                ToolP.Color = Color.Red;
            }
            if (coll2 == 6)
            {
                ToolP.Color = Color.WhiteSmoke;
            }

            ToolP.StrokeWidth = coll1;

            // C is the black outline that Cchooser draws just behind each swatch.
            C = new Android.Graphics.Paint();
            C.AntiAlias = true;
            C.Color = Color.Black;
            C.StrokeWidth = 5;

            // C1 to C6 use the same color order as the coll2 codes in Start, so swatch k matches
            // ToolP code k.
            C1 = new Android.Graphics.Paint();
            C1.AntiAlias = true;
            C1.Color = Color.Green;

            C2 = new Android.Graphics.Paint();
            C2.AntiAlias = true;
            C2.Color = Color.Black;

            C3 = new Android.Graphics.Paint();
            C3.AntiAlias = true;
            C3.Color = Color.Cyan;

            C4 = new Android.Graphics.Paint();
            C4.AntiAlias = true;
            C4.Color = Color.Yellow;

            C5 = new Android.Graphics.Paint();
            C5.AntiAlias = true;
            C5.Color = Color.Red;

            C6 = new Android.Graphics.Paint();
            C6.AntiAlias = true;
            C6.Color = Color.WhiteSmoke;

            // L1 to L3 get widths 4, 7 and 10 here, and Schooser sets their color each time it
            // runs.
            L1 = new Android.Graphics.Paint();
            L1.AntiAlias = true;
            L1.StrokeWidth = 4;

            L2 = new Android.Graphics.Paint();
            L2.AntiAlias = true;
            L2.StrokeWidth = 7;

            L3 = new Android.Graphics.Paint();
            L3.AntiAlias = true;
            L3.StrokeWidth = 10;

            Panel = new Android.Graphics.Paint();
            Panel.AntiAlias = true;
            Panel.Color = Color.WhiteSmoke;

            TextBlack = new Android.Graphics.Paint();
            TextBlack.AntiAlias = true;
            TextBlack.TextSize = 60;
            TextBlack.Color = Color.Black;

            ToolBlack = new Android.Graphics.Paint();
            ToolBlack.AntiAlias = true;
            ToolBlack.Color = Color.Black;

            // Schooser overwrites this width with 20, 28 and 40 while drawing, so after that call
            // it stays at 40.
            underlines = new Android.Graphics.Paint();
            underlines.AntiAlias = true;
            underlines.StrokeWidth = 7;
        }

        /// <summary>
        /// These are set when the type is first used and do not depend on Start.
        /// </summary>
        public static Android.Graphics.Color WhiteC = Android.Graphics.Color.White;
        public static Android.Graphics.Color BlackC = Android.Graphics.Color.Black;
        public static Android.Graphics.Color CyanC = Android.Graphics.Color.Cyan;
        public static Android.Graphics.Color MagnetaC = Android.Graphics.Color.Magenta;
        public static Android.Graphics.Color LGreenC = Android.Graphics.Color.Chartreuse;

        /// <summary>
        /// f is a sixth of width and h half of height. For a box with width 60 and height 40 at (x,
        /// y), the circle sits at (x+10, y+20), the stem runs from x+20 to x+60 at y+20, and the
        /// bar stands at x+50 from y to y+40.
        /// </summary>
        public static void ToolL(Android.Graphics.Canvas c, int x, int y, int r, int height, int width)
        {
            int h = height / 2;
            int q = height / 6;
            int w = width / 2;
            int f = width / 6;

            c.DrawCircle(x + f, y + h, r, ToolP);
            c.DrawLine(x + 2 * f, y + h, x + width, y + h, ToolP);
            c.DrawLine(x + 5 * f, y, x + 5 * f, y + height, ToolP);
        }

        /// <summary>
        /// Mirror image of ToolL: the circle is at five sixths across, the stem runs from the left
        /// edge to 4f, and the bar sits at f.
        /// </summary>
        public static void ToolR(Android.Graphics.Canvas c, int x, int y, int r, int height, int width)
        {
            int h = height / 2;
            int q = height / 6;
            int w = width / 2;
            int f = width / 6;

            c.DrawCircle(x + 5 * f, y + h, r, ToolP);
            c.DrawLine(x, y + h, x + 4 * f, y + h, ToolP);
            c.DrawLine(x + f, y, x + f, y + height, ToolP);
        }

        /// <summary>
        /// h = height/2 is used as the horizontal offset and f = width/6 as the vertical step, so
        /// height spans the box across and width spans it down. The circle is at the bottom (y+5f),
        /// the stem runs from y to y+4f, and the crossbar is at y+f.
        /// </summary>
        public static void ToolD(Android.Graphics.Canvas c, int x, int y, int r, int height, int width)
        {
            int h = height / 2;
            int q = height / 6;
            int w = width / 2;
            int f = width / 6;

            c.DrawCircle(x + h, y + 5 * f, r, ToolP);
            c.DrawLine(x + h, y, x + h, y + 4 * f, ToolP);
            c.DrawLine(x , y + f, x + height, y + f, ToolP);
        }

        /// <summary>
        /// Vertical mirror of ToolD: the circle is at the top (y+f), the stem runs from y+2f to
        /// y+width, and the crossbar is at y+5f.
        /// </summary>
        public static void ToolU(Android.Graphics.Canvas c, int x, int y, int r, int height, int width)
        {
            int h = height / 2;
            int q = height / 6;
            int w = width / 2;
            int f = width / 6;

            c.DrawCircle(x + h, y + f, r, ToolP);
            c.DrawLine(x + h, y + 2 * f, x + h, y + width, ToolP);
            c.DrawLine(x, y + 5 * f, x + height, y + 5 * f, ToolP);
        }

        /// <summary>
        /// Swatch centers lie in one column at width - radius/2, at height - (1.75 + k)·radius for
        /// k = 0..5, so they run from the bottom up.
        /// </summary>
        public static void Cchooser(Android.Graphics.Canvas c, int height, int width, int radius, bool down)
        {
            int h = height / 20;
            if (!down)
            { 
                return;
            }
            // radius / 2 here is integer division. With radius 100, the black circle has radius
            // about 46.5 and the colored one drawn later about 44.4, which leaves a thin black
            // ring.
            c.DrawCircle(width - radius / 2, height - 1.75f * radius, radius / 2.15f, C);
            c.DrawCircle(width - radius / 2, height - 2.75f * radius, radius / 2.15f, C);
            c.DrawCircle(width - radius / 2, height - 3.75f * radius, radius / 2.15f, C);

            c.DrawCircle(width - radius / 2, height - 4.75f * radius, radius / 2.15f, C);
            c.DrawCircle(width - radius / 2, height - 5.75f * radius, radius / 2.15f, C);

            c.DrawCircle(width - radius / 2, height - 6.75f * radius, radius / 2.15f, C);

            // The fills must come after the black circles, or the larger black circles would hide
            // them.
            c.DrawCircle(width - radius / 2, height - 1.75f * radius, radius / 2.25f, C1);
            c.DrawCircle(width - radius / 2, height - 2.75f * radius, radius / 2.25f, C2);
            c.DrawCircle(width - radius / 2, height - 3.75f * radius, radius / 2.25f, C3);

            c.DrawCircle(width - radius / 2, height - 4.75f * radius, radius / 2.25f, C4);
            c.DrawCircle(width - radius / 2, height - 5.75f * radius, radius / 2.25f, C5);

            c.DrawCircle(width - radius / 2, height - 6.75f * radius, radius / 2.25f, C6);
        }

        /// <summary>
        /// The three base lines are drawn even when down is false. With height 2000 they run from
        /// width-370 to width-230, at height-160, height-116 and height-70. Convert.ToInt32 rounds
        /// each product to the nearest integer.
        /// </summary>
        public static void Schooser(Android.Graphics.Canvas c, int height, int width, int radius,Android.Graphics.Color color, bool down)
        {
            int h = height / 20;

            L1.Color = Color.Black;
            L2.Color = Color.Black;
            L3.Color = Color.Black;

            c.DrawLine(width - Convert.ToInt32(height*0.185f), height - Convert.ToInt32(height * 0.08f), width - Convert.ToInt32(height * 0.115f), height - Convert.ToInt32(height * 0.08f), L1);
            c.DrawLine(width - Convert.ToInt32(height * 0.185f), height - Convert.ToInt32(height * 0.058f), width - Convert.ToInt32(height * 0.115f), height - Convert.ToInt32(height * 0.058f), L2);
            c.DrawLine(width - Convert.ToInt32(height * 0.185f), height - Convert.ToInt32(height * 0.035f), width - Convert.ToInt32(height * 0.115f), height - Convert.ToInt32(height * 0.035f), L3);

            if (!down)
            {
                return;
            }
            // A black tool color would vanish under the black lines drawn on top, so WhiteSmoke is
            // used as the highlight instead.
            if (ToolP.Color == Color.Black)
            {
                underlines.Color = Color.WhiteSmoke;
            }
            else
            {
                underlines.Color = ToolP.Color;
            }
            underlines.StrokeWidth = 20;
            // The highlight bars reach a little further on each side (0.195 to 0.105 of height)
            // than the lines, at 0.37, 0.27 and 0.17 of height above the bottom.
            c.DrawLine(width - Convert.ToInt32(height*0.195f), height - Convert.ToInt32(height*0.370f), width - Convert.ToInt32(height*0.105f), height - Convert.ToInt32(height*0.370f), underlines);
            underlines.StrokeWidth = 28;
            c.DrawLine(width - Convert.ToInt32(height*0.195f), height - Convert.ToInt32(height*0.270f), width - Convert.ToInt32(height * 0.105f), height - Convert.ToInt32(height * 0.270f), underlines);
            underlines.StrokeWidth = 40;
            c.DrawLine(width - Convert.ToInt32(height * 0.195f), height - Convert.ToInt32(height * 0.170f), width - Convert.ToInt32(height * 0.105f), height - Convert.ToInt32(height * 0.170f), underlines);

            // The lines are drawn after the highlights so they stay visible on top of them.
            c.DrawLine(width - Convert.ToInt32(height * 0.185f), height - Convert.ToInt32(height * 0.370f), width - Convert.ToInt32(height * 0.115f), height - Convert.ToInt32(height * 0.370f), L1);
            c.DrawLine(width - Convert.ToInt32(height * 0.185f), height - Convert.ToInt32(height * 0.270f), width - Convert.ToInt32(height * 0.115f), height - Convert.ToInt32(height * 0.270f), L2);
            c.DrawLine(width - Convert.ToInt32(height * 0.185f), height - Convert.ToInt32(height * 0.170f), width - Convert.ToInt32(height * 0.115f), height - Convert.ToInt32(height * 0.170f), L3);
        }

        /// <summary>
        /// Draws the light settings panels. Fills use the Panel paint, which Start sets to
        /// WhiteSmoke. With height 1000, h = 50 and h * 3 / 2 is integer 75, so the small panel
        /// spans width-225..width-75 by height-300..height-75.
        /// </summary>
        public static void Sett(Android.Graphics.Canvas c, int height, int width, bool down, bool stoke)
        {
            int h = height / 20;

            if (!down)
            {
                return;
            }
            // stoke adds a tall narrow strip against the right edge. With height 1000 it spans
            // width-75..width by height-800..height-225, which ends at the top of the small
            // panel's vertical range.
            if (stoke)
            {
                c.DrawRect(width - h * 3 / 2, height - h * 16, width, height - h * 4.5f, Panel);
            }
            c.DrawRect(width - h * 4.5f, height - h * 6, width - h * 3 / 2, height - h * 3 / 2, Panel);
        }
    }
}
