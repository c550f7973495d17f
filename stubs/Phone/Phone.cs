// Stand-in for a phone: it boots the app on a 1080 x 1920 display, plays the user's hands from
// typed commands, one a line, and after each prints what the screen shows. It does the host's part
// and no more: all measuring, choosing and saving is done by the app's own code.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Provider;
using Android.Views;
using Android.Widget;
using SkiaSharp;

/// <summary>
/// Turns each typed command into clicks, touches or answers to the app's camera or gallery request
/// through Device, then reports the top activity as text. Run splits the line on spaces and reads
/// every word after the first as an invariant-culture float, so a command such as "tap 10 x" falls
/// through to the usage text. Click, Touch and Answer return null when they acted and a reason when
/// they did not, and Run then shows either that reason or Screen. Screen paints a custom view
/// off-screen with Render only to collect the texts its Canvas records, while a layout is listed
/// from its buttons without drawing. Answer first presses the Camera or Gallery button when no
/// request is open, then copies the file to the camera's output path or hands its file Uri to the
/// gallery request.
/// </summary>
public sealed class Phone
{
    public const int Width = 1080, Height = 1920;

    const string Usage = "usage: click ID | tap X Y | drag X1 Y1 X2 Y2 | pick FILE | photo FILE | cancel | ok | back | screenshot FILE";

    /// <summary>Starts the app's launcher activity, with the phone's storage in the given folder.</summary>
    public Phone(string storage)
    {
        Assembly app = Assembly.Load("SCODIAC");
        Device.Boot(app, storage, Width, Height);
        Type launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
        Application.Context.StartActivity(launcher);
    }

    public static void Main(string[] args)
    {
        string storage = args.Length > 0 ? args[0] : System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "scodiac-phone");
        var phone = new Phone(storage);
        Console.WriteLine(phone.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.WriteLine(phone.Run(line));
        }
    }

    /// <summary>Carries out one command and gives what the screen then shows, or why nothing changed.</summary>
    public string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        bool coordinates = numbers.All(n => !float.IsNaN(n));
        switch (words.FirstOrDefault())
        {
            case "click" when words.Length == 2:
                return Click(words[1]) ?? Screen();
            case "tap" when words.Length == 3 && coordinates:
                return Touch((MotionEventActions.Down, numbers[0], numbers[1]), (MotionEventActions.Up, numbers[0], numbers[1])) ?? Screen();
            case "drag" when words.Length == 5 && coordinates:
                return Touch((MotionEventActions.Down, numbers[0], numbers[1]), (MotionEventActions.Move, numbers[2], numbers[3]), (MotionEventActions.Up, numbers[2], numbers[3])) ?? Screen();
            case "pick" when words.Length == 2:
                return Answer(false, words[1]) ?? Screen();
            case "photo" when words.Length == 2:
                return Answer(true, words[1]) ?? Screen();
            case "cancel" when words.Length == 1:
                if (Device.Request == null)
                {
                    return "no camera or gallery is open";
                }
                Device.Answer(Result.Canceled, null);
                return Screen();
            case "ok" when words.Length == 1:
                Dialog dialog = Device.Top?.Dialogs.LastOrDefault();
                if (dialog == null)
                {
                    return "no dialog is open";
                }
                dialog.Dismiss();
                dialog.Positive?.Invoke(dialog, new DialogClickEventArgs(-1));
                return Screen();
            case "back" when words.Length == 1:
                if (Device.Top == null)
                {
                    return "the app has no activity left";
                }
                Device.Finish(Device.Top);
                return Screen();
            case "screenshot" when words.Length == 2:
                using (SKBitmap screen = Render(out _))
                using (FileStream file = File.Create(words[1]))
                {
                    screen.Encode(file, SKEncodedImageFormat.Png, 100);
                }
                return "saved " + words[1];
            default:
                return Usage;
        }
    }

    /// <summary>
    /// The top activity's name; each button of a layout; each text a custom view draws, in order;
    /// the open dialogs.
    /// </summary>
    public string Screen()
    {
        Activity top = Device.Top;
        if (top == null)
        {
            return "(home screen: the app has no activity)";
        }
        var text = new StringBuilder(top.GetType().Name);
        if (top.ContentView is ViewGroup layout)
        {
            foreach (Button button in layout.Children.OfType<Button>())
            {
                int height = button.LayoutParameters.Height;
                text.Append($"\n  button {IdName(button.Id)} \"{button.Text}\" height {(height == ViewGroup.LayoutParams.WrapContent ? "wrap_content" : height.ToString())}");
            }
        }
        else if (top.ContentView != null)
        {
            Render(out Canvas canvas).Dispose();
            text.Append(": " + top.ContentView.GetType().Name);
            foreach (string drawn in canvas.Texts)
            {
                text.Append($"\n  text \"{drawn}\"");
            }
        }
        foreach (Dialog dialog in top.Dialogs)
        {
            text.Append($"\n  dialog \"{dialog.Title}\": {dialog.Message} [{dialog.PositiveText}]");
        }
        return text.ToString();
    }

    /// <summary>
    /// Draws the screen. A custom view draws itself unless a dialog covers it; a layout's buttons
    /// are stacked from the top, a wrap_content button 160 px high.
    /// </summary>
    SKBitmap Render(out Canvas canvas)
    {
        var screen = new Bitmap(new SKBitmap(Width, Height));
        canvas = new Canvas(screen);
        Activity top = Device.Top;
        SKCanvas sk = canvas.Sk;
        sk.Clear(SKColors.White);
        using (var font = new SKFont(SKTypeface.Default, 48))
        using (var paint = new SKPaint { IsAntialias = true })
        {
            if (top?.ContentView is ViewGroup layout)
            {
                int y = 0;
                foreach (Button button in layout.Children.OfType<Button>())
                {
                    int height = button.LayoutParameters.Height > 0 ? button.LayoutParameters.Height : 160;
                    paint.Color = SKColors.LightGray;
                    sk.DrawRect(8, y + 8, Width - 16, height - 16, paint);
                    paint.Color = SKColors.Black;
                    sk.DrawText(button.Text, 40, y + height / 2 + 16, font, paint);
                    y += height;
                }
            }
            else if (top?.ContentView != null && top.Dialogs.Count == 0)
            {
                top.ContentView.Draw(canvas);
            }
            foreach (Dialog dialog in top?.Dialogs ?? Enumerable.Empty<Dialog>())
            {
                paint.Color = new SKColor(0, 0, 0, 128);
                sk.DrawRect(0, 0, Width, Height, paint);
                paint.Color = SKColors.White;
                sk.DrawRect(80, 700, Width - 160, 400, paint);
                paint.Color = SKColors.Black;
                sk.DrawText(dialog.Title, 120, 800, font, paint);
                sk.DrawText(dialog.Message, 120, 900, font, paint);
                sk.DrawText(dialog.PositiveText, Width - 240, 1050, font, paint);
            }
        }
        return screen.Sk;
    }

    string Click(string id)
    {
        int? value = Device.ResourceId("Id", id);
        Button button = value == null ? null : Device.Top?.FindViewById<Button>(value.Value);
        if (button == null || Device.Top.Dialogs.Count > 0)
        {
            return "no button " + id + " to click on this screen";
        }
        button.PerformClick();
        return null;
    }

    string Touch(params (MotionEventActions action, float x, float y)[] events)
    {
        View view = Device.Top?.ContentView;
        if (view == null || view is ViewGroup || Device.Top.Dialogs.Count > 0)
        {
            return "no measuring view to touch on this screen";
        }
        foreach (var e in events)
        {
            view.Touch(new MotionEvent(e.action, e.x, e.y));
        }
        return null;
    }

    /// <summary>
    /// Plays the camera or the gallery: opens it with the screen's Camera or Gallery button when
    /// it is not open yet, then gives the app the file.
    /// </summary>
    string Answer(bool camera, string file)
    {
        if (!File.Exists(file))
        {
            return "no file " + file;
        }
        if (Device.Request == null && Click(camera ? "Camera" : "Gallery") != null)
        {
            return "no " + (camera ? "camera" : "gallery") + " is open";
        }
        Intent request = Device.Request;
        if (request == null || (request.Action == MediaStore.ActionImageCapture) != camera)
        {
            return "no " + (camera ? "camera" : "gallery") + " is open";
        }
        if (camera)
        {
            string output = ((Android.Net.Uri)request.Extras[MediaStore.ExtraOutput]).Path;
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(output));
            File.Copy(file, output, true);
            Device.Answer(Result.Ok, null);
        }
        else
        {
            Device.Answer(Result.Ok, new Intent { Data = Android.Net.Uri.FromFile(new Java.IO.File(System.IO.Path.GetFullPath(file))) });
        }
        return null;
    }

    static string IdName(int id) => Device.ResourceName("Id", id);
}
