using System;
using System.Globalization;
using System.IO;
using SkiaSharp;
using Xunit;

// The app keeps its pictures and paints in statics, as one phone runs one app: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SCODIAC.Tests
{
    /// <summary>A fresh phone with its own storage, and pictures made for it.</summary>
    public abstract class PhoneTest : IDisposable
    {
        protected readonly string Storage = Directory.CreateTempSubdirectory("scodiac-test-").FullName;
        protected Phone Phone;

        protected PhoneTest()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Phone = new Phone(Storage);
        }

        /// <summary>Runs the commands in turn and gives what the screen shows after the last.</summary>
        protected string Run(params string[] commands)
        {
            string screen = null;
            foreach (string command in commands)
            {
                screen = Phone.Run(command);
            }
            return screen;
        }

        protected string Picture(string name, SKColor color)
        {
            string path = Path.Combine(Storage, name);
            using (var bitmap = new SKBitmap(540, 960))
            using (FileStream file = File.Create(path))
            {
                bitmap.Erase(color);
                bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
            }
            return path;
        }

        /// <summary>Opens a method from the chooser over a gallery picture.</summary>
        protected string Open(string method) => Run("pick " + Picture("xray.png", SKColors.Gray), "click " + method);

        public void Dispose() => Directory.Delete(Storage, true);
    }
}
