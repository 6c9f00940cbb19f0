/*
 * Gives each test its own temporary folder as the current directory; Dispose restores the previous
 * directory and deletes the folder. MakeArchive builds zip archives, and Serve starts a python3
 * http.server process on a fixed port, which Dispose kills. Test parallelization is disabled for
 * the assembly because the current directory and that port are shared by every test in the
 * process.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Touhou_Doujin_Reader.Tests
{
    /// <summary>
    /// A working folder of its own for one test, doujin archives made on demand, and the doujin
    /// site served from a folder on 127.0.0.1:8001 (the tests' WebsiteLocation) by python3's
    /// http.server, as the stand-in in stubs/ serves it.
    /// </summary>
    public sealed class Workspace : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string previous = Environment.CurrentDirectory;
        private Process site;

        public Workspace()
        {
            Directory.CreateDirectory(this.Root);
            // Tests expect conf.xml and the Touhou Doujins folder to appear under Root. The
            // workspace must therefore be created before any business object.
            Environment.CurrentDirectory = this.Root;
        }

        public string Folder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(this.Root, name)).FullName;
        }

        /// <summary>
        /// Writes a zip with the given entries; a .png entry holds a real image.
        /// </summary>
        public static string MakeArchive(string path, params string[] entries)
        {
            byte[] png;
            // One 4x4 PNG is encoded once and reused for every .png entry. Every other entry,
            // including names ending in '/', is left empty.
            using (var page = new Bitmap(4, 4))
            using (var buffer = new MemoryStream())
            {
                page.Save(buffer, ImageFormat.Png);
                png = buffer.ToArray();
            }

            // Create mode throws if a file already exists at the path, so each archive path must
            // be new.
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                foreach (var entry in entries)
                {
                    using (var stream = zip.CreateEntry(entry).Open())
                    {
                        if (entry.EndsWith(".png"))
                        {
                            stream.Write(png, 0, png.Length);
                        }
                    }
                }
            }
            return path;
        }

        public void Serve(string folder)
        {
            // The folder is quoted so paths containing spaces reach the server as one argument.
            var start = new ProcessStartInfo("python3", "-m http.server 8001 --bind 127.0.0.1 --directory \"" + folder + "\"");
            start.UseShellExecute = false;
            // Standard error is redirected and read asynchronously so the server's request log
            // cannot fill the pipe and stall it.
            start.RedirectStandardError = true;
            this.site = Process.Start(start);
            this.site.BeginErrorReadLine();

            // Polls the port up to 100 times, 100 ms apart (about ten seconds). If the port never
            // opens, Serve returns anyway and the test's first request fails.
            for (var tries = 0; tries < 100; tries++)
            {
                try
                {
                    new TcpClient("127.0.0.1", 8001).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            if (this.site != null)
            {
                // The server is killed and awaited, freeing the port for the next test before the
                // folder it serves is deleted.
                this.site.Kill();
                this.site.WaitForExit();
            }
            // The directory is restored before deleting Root, since a current directory inside
            // Root can block the recursive delete.
            Environment.CurrentDirectory = this.previous;
            Directory.Delete(this.Root, true);
        }
    }
}
