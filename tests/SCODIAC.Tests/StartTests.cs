/*
 * Drives the app through the simulated phone with typed commands and checks the start screen, the
 * gallery and camera paths into the chooser, a cancelled gallery, and the error dialogs for a file
 * that is no image and for a lost picture. Each test reads the screen text that Run gives back,
 * and some also read or set members of Tools that the app's code uses.
 */
using System.IO;
using System.Linq;
using SkiaSharp;
using Xunit;

namespace SCODIAC.Tests
{
    public class StartTests : PhoneTest
    {
        [Fact]
        public void StartShowsCameraAndGalleryWithTheDefaultPaint()
        {
            // The expected text is Phone.Screen's format: the activity's type name, then one line
            // per layout button with its id name, text and height, wrap_content standing for -2.
            Assert.Equal("MainActivity\n  button Camera \"Take a photo\" height wrap_content\n  button Gallery \"Choose from gallery\" height wrap_content", Phone.Screen());
            Assert.Equal(7, Tools.ToolP.StrokeWidth);
        }

        [Fact]
        public void GalleryPictureOpensTheChooserWithEightEqualButtons()
        {
            string screen = Run("pick " + Picture("back.png", SKColors.Blue));

            string[] lines = screen.Split('\n');
            Assert.Equal("MetodChooser", lines[0]);
            // The two leading spaces give two empty words, so word 3 is the id and the last word
            // the height: "  button M1 \"x\" height 240" becomes "M1 height 240".
            Assert.Equal(Enumerable.Range(1, 8).Select(n => $"M{n} height 240"), lines.Skip(1).Select(l => l.Split(' ')[3] + " height " + l.Split(' ').Last()));
            Assert.False(Tools.st);
            Assert.Equal((1080, 1920), (Tools.Loadmap.Width, Tools.Loadmap.Height));
        }

        [Fact]
        public void CameraPhotoIsSavedAndDrawnByTheViews()
        {
            // With no camera open, photo first clicks the Camera button, then copies the file to
            // the request's output path and answers Ok.
            Run("photo " + Picture("photo.png", SKColors.Blue), "click M1");

            Assert.True(Tools.st);
            // Exactly one file is expected in sdcard/SCODIAC under the phone's storage.
            Assert.Single(Directory.GetFiles(Path.Combine(Storage, "sdcard", "SCODIAC")));
            string screenshot = Path.Combine(Storage, "screen.png");
            Run("screenshot " + screenshot);
            using (SKBitmap screen = SKBitmap.Decode(screenshot))
            {
                // (540, 100) is the middle of the 1080 px width near the top, where the blue
                // picture must show.
                Assert.Equal(SKColors.Blue, screen.GetPixel(540, 100));
            }
        }

        [Fact]
        public void CancelledGalleryStaysOnTheStart()
        {
            string screen = Run("click Gallery", "cancel");

            Assert.StartsWith("MainActivity\n", screen);
        }

        [Fact]
        public void FileThatIsNoImageShowsTheErrorAndOkStartsAgain()
        {
            string notImage = Path.Combine(Storage, "notes.png");
            File.WriteAllText(notImage, "not a picture");

            string screen = Run("pick " + notImage);

            Assert.StartsWith("MainActivity\n", screen);
            Assert.Contains("dialog \"Error, please contact developer\":", screen);
            Assert.DoesNotContain("MetodChooser", screen);
            // ok dismisses the dialog and runs its positive handler; back then finishes the top
            // activity and must still leave a MainActivity.
            Assert.Equal("MainActivity", Run("ok").Split('\n')[0]);
            Assert.Equal("MainActivity", Run("back").Split('\n')[0]);
        }

        [Fact]
        public void ViewThatLostItsPictureShowsTheErrorAndOkReturnsToTheStart()
        {
            Run("pick " + Picture("back.png", SKColors.Blue));
            // As when Android restarts the app's process while the chooser is open.
            Tools.Loadmap = null;

            // M8 is clicked only after Loadmap has been cleared, so the view finds no picture.
            string screen = Run("click M8");

            Assert.Contains("dialog \"Error loading image, restart app\":", screen);
            Assert.StartsWith("MainActivity\n", Run("ok"));
        }
    }
}
