/*
 * Tests ReaderBusiness paging and archive checks, and the Reader form's page-number box, each on
 * archives built in a fresh Workspace. Pages are the archive's .png entries in name order, and
 * paging clamps at the first and last page. Page numbers given to GoToPage or typed into the box
 * count from one. Missing, empty or broken archives must throw from the constructor with a message
 * naming the problem.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Touhou_Doujin_Reader.Controller;
using Touhou_Doujin_Reader.Model.Domain;
using Touhou_Doujin_Reader.View;
using Xunit;

namespace Touhou_Doujin_Reader.Tests
{
    public class ReaderTests
    {
        [Fact]
        public void PagesAreSortedAndPagingClampsAtBothEnds()
        {
            using (var space = new Workspace())
            {
                // Entries are written out of order with a non-image among them. Only the three
                // .png files count, and they come back as 01, 02, 03.
                var archive = Workspace.MakeArchive(Path.Combine(space.Root, "Night_Parade.zip"), "03.png", "01.png", "readme.txt", "02.png");
                var reader = new ReaderBusiness(new DownloadData("Night Parade", archive));

                Assert.Equal(3, reader.TotalPages);
                Assert.EndsWith("01.png", reader.GetCurrentPage());
                // Going back from the first page stays on the first page.
                Assert.EndsWith("01.png", reader.GoToPreviousPage());
                Assert.EndsWith("02.png", reader.GoToNextPage());
                reader.GoToNextPage();
                Assert.EndsWith("03.png", reader.GoToNextPage());
                // GoToPage counts from one and clamps: 0 gives page 1 (01.png), 99 gives page 3
                // (03.png), and 2 gives 02.png.
                Assert.EndsWith("01.png", reader.GoToPage(0));
                Assert.EndsWith("03.png", reader.GoToPage(99));
                Assert.EndsWith("02.png", reader.GoToPage(2));
            }
        }

        [Fact]
        public void MissingEmptyAndCorruptedArchivesGiveTheirMessages()
        {
            using (var space = new Workspace())
            {
                var missing = Path.Combine(space.Root, "Missing.zip");
                var empty = Path.Combine(space.Root, "Empty.zip");
                var corrupted = Path.Combine(space.Root, "Corrupted.zip");
                // A zero-length file is reported as not existing. Text that is not a zip is
                // reported as corrupted, and that file is expected to be deleted.
                File.WriteAllText(empty, "");
                File.WriteAllText(corrupted, "not a zip");

                Assert.Contains("missing", Assert.ThrowsAny<Exception>(() => new ReaderBusiness(new DownloadData("Missing", missing))).Message);
                Assert.Contains("doesn't exist", Assert.ThrowsAny<Exception>(() => new ReaderBusiness(new DownloadData("Empty", empty))).Message);
                Assert.Contains("corrupted", Assert.ThrowsAny<Exception>(() => new ReaderBusiness(new DownloadData("Corrupted", corrupted))).Message);
                Assert.False(File.Exists(corrupted));
            }
        }

        [Fact]
        public void AnEntryOutsideTheFolderIsNotWritten()
        {
            using (var space = new Workspace())
            {
                // The first entry name climbs out of the extraction folder. It must be skipped,
                // leaving one page and no escaped.png in the doujins folder.
                var archive = Workspace.MakeArchive(Path.Combine(space.Folder("doujins"), "Odd.zip"), "../escaped.png", "01.png");

                var reader = new ReaderBusiness(new DownloadData("Odd", archive));

                Assert.Equal(1, reader.TotalPages);
                Assert.False(File.Exists(Path.Combine(space.Root, "doujins", "escaped.png")));
            }
        }

        [Fact]
        public void TypedPageNumbersJumpClampOrPutTheCurrentPageBackAndKeysTurnPagesOverAButton()
        {
            using (var space = new Workspace())
            {
                var archive = Workspace.MakeArchive(Path.Combine(space.Root, "Night_Parade.zip"), "01.png", "02.png", "03.png");
                using (var reader = new Reader(new DownloadData("Night Parade", archive)))
                {
                    var number = (TextBox)typeof(Reader).GetField("NumberPages", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(reader);
                    Assert.Equal("1", number.Text);

                    // Typed numbers jump and clamp: 9 on three pages becomes 3, and empty text
                    // stays empty so the user can keep typing. Non-numeric text puts back the
                    // current page, 3.
                    number.Text = "9";
                    Assert.Equal("3", number.Text);
                    number.Text = "";
                    Assert.Equal("", number.Text);
                    number.Text = "two";
                    Assert.Equal("3", number.Text);

                    var button = (Button)typeof(Reader).GetField("BackButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(reader);
                    // A raw character message is processed by BackButton rather than the box. The
                    // page still moves from 3 back to 2, so the key reaches the reader even though
                    // a button handles it.
                    var key = Message.Create(button.Handle, 0x0102, (IntPtr)'%', IntPtr.Zero);
                    typeof(Control).GetMethod("ProcessKeyMessage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { key });
                    Assert.Equal("2", number.Text);
                }
            }
        }
    }
}
