using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalneRia.Tests
{
    static class Helpers
    {
        // Kept for the whole run: the stand-in stops when its standard input closes.
        static Process proxy;

        // Starts the stand-in for the sites (stubs/sites.py) once, and sends every request through it.
        public static void Sites()
        {
            if (proxy != null) return;
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/sites.py"));
            proxy = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" 0")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true
            });
            int port = int.Parse(proxy.StandardOutput.ReadLine());
            System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("127.0.0.1", port);
        }

        // The program takes its ArtWork folder from beside its executable, which under the test host is
        // the host's own folder: lay a copy of the built one there for the run.
        public static void ArtWork()
        {
            string target = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "ArtWork");
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ArtWork")))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
        }

        // A few silent MPEG-1 Layer III frames (128 kbit/s, 44.1 kHz), optionally with a PNG picture.
        public static void WriteMp3(string path, bool picture)
        {
            var data = new byte[417 * 8];
            for (int i = 0; i < data.Length; i += 417)
            {
                data[i] = 0xFF; data[i + 1] = 0xFB; data[i + 2] = 0x90; data[i + 3] = 0xC4;
            }
            File.WriteAllBytes(path, data);
            if (!picture) return;
            var image = new System.Drawing.Bitmap(2, 2);
            var stream = new MemoryStream();
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            using (var file = TagLib.File.Create(path))
            {
                file.Tag.Pictures = new TagLib.IPicture[] { new TagLib.Picture(new TagLib.ByteVector(stream.ToArray())) };
                file.Save();
            }
        }

        public static string TempFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "jalneria-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Runs action, closing each message box that it opens.
        public static void Answering(Action action)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                {
                    if (form.Modal) { form.Close(); break; }
                }
            };
            timer.Start();
            try { action(); } finally { timer.Dispose(); }
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(target, args);
        }

        public static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        // The text of one ID3v2 frame as it lies in the file.
        public static string Frame(string path, string id)
        {
            using (var file = TagLib.File.Create(path))
            {
                var tag = (TagLib.Id3v2.Tag)file.GetTag(TagLib.TagTypes.Id3v2);
                foreach (var frame in tag.GetFrames(id))
                {
                    return frame.ToString();
                }
                return null;
            }
        }
    }
}
