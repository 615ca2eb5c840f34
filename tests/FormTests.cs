/*
 * xUnit tests that drive MainForm without showing it, calling its private handlers and reading its
 * private fields by reflection through Helpers. Search and download tests first route web requests
 * to the local site server from Helpers.Sites. Tests whose files need cover art copy the ArtWork
 * folder into place first. Download tests install a WindowsFormsSynchronizationContext and pump
 * messages with WaitUntil so the form's completion work runs on the test thread. Each test's
 * results are then checked by reading ID3 frames back out of the moved files.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace JalneRia.Tests
{
    public class FormTests
    {
        [Fact]
        public void StartListsTheShowsWithTheirSeparators()
        {
            using (var form = new MainForm())
            {
                // The form is never shown, so Load is raised by hand to fill the combo box.
                Helpers.Call(form, "MainForm_Load", form, System.EventArgs.Empty);
                var items = Helpers.Field<ComboBox>(form, "comboBox").Items;
                var table = new NameTable();
                // The combo box holds every title in NameTable except the last one, in table
                // order, so it has Count - 1 items.
                Assert.Equal(table.Count - 1, items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    Assert.Equal(table.GetTitle_byNum(i), items[i]);
                }
                Assert.Equal("ヴォイニッチの科学書", items[0]);
                // Index 8 is an empty title, kept in the list as a separator row.
                Assert.Equal("", items[8]);
            }
        }

        [Fact]
        public void FinishedFileIsTaggedAndMovedUnderItsTitle()
        {
            string inDir = Helpers.TempFolder(), outDir = Helpers.TempFolder();
            string mp3 = Path.Combine(inDir, "voynich_20030405_3.mp3");
            // This file starts with an embedded picture of its own.
            Helpers.WriteMp3(mp3, true);
            using (var form = new MainForm())
            {
                // Both steps must report true; convert_Operation is given the destination folder
                // directly rather than reading dwldFolder.
                Assert.True((bool)Helpers.Call(form, "textBox_Operation", mp3));
                Assert.True((bool)Helpers.Call(form, "convert_Operation", mp3, outDir));
            }
            // The key in the name is replaced by the show title, and the date and suffix are kept,
            // so "voynich_20030405_3" becomes the title followed by "_20030405_3".
            string moved = Path.Combine(outDir, "ヴォイニッチの科学書_20030405_3.mp3");
            Assert.False(File.Exists(mp3));
            Assert.Equal("ヴォイニッチの科学書_20030405_3", Helpers.Frame(moved, "TIT2"));
            Assert.Equal("talnora", Helpers.Frame(moved, "TPE1"));
            Assert.Equal("ヴォイニッチの科学書", Helpers.Frame(moved, "TALB"));
            // The sort frames carry the title's kana reading with the same date and suffix as
            // TIT2.
            Assert.Equal("ヴぉいにっちのかがくしょ_20030405_3", Helpers.Frame(moved, "TSOT"));
            Assert.Equal("ヴぉいにっちのかがくしょ", Helpers.Frame(moved, "TSOA"));
            Assert.Equal("Podcast", Helpers.Frame(moved, "TCON"));
            // From 20030405 and suffix 3 the release time comes out as 2003-04-05T00:03:00Z, and
            // TYER takes just the year.
            Assert.Equal("2003-04-05T00:03:00Z", Helpers.Frame(moved, "TDRL"));
            Assert.Equal("2003", Helpers.Frame(moved, "TYER"));
            Assert.NotNull(Helpers.Frame(moved, "PCST"));
            // TGID holds the episode's download address, built from its date folder and original
            // file name; WFED holds the show's feed address.
            Assert.Equal("http://www.station-host.example/20030405/voynich_20030405_3.mp3", Helpers.Frame(moved, "TGID"));
            Assert.Equal("http://www.station-host.example/rss/voynich.xml", Helpers.Frame(moved, "WFED"));
            Assert.NotNull(Helpers.Frame(moved, "APIC"));
        }

        [Fact]
        public void SearchShowsTheNewestOnTheFirstPageThenPagesDownAndBack()
        {
            Helpers.Sites();
            using (var form = new MainForm())
            {
                Helpers.Call(form, "MainForm_Load", form, EventArgs.Empty);
                Helpers.Field<ComboBox>(form, "comboBox").SelectedIndex = 0;
                Helpers.Call(form, "srchButton_Click", form, EventArgs.Empty);
                var list = Helpers.Field<CheckedListBox>(form, "checkedListBox");
                var range = Helpers.Field<TextBox>(form, "numTextBox");
                // Results are numbered from the oldest, and the first page shows the newest
                // remainder. With 12 results that is 11 - 12, so it fills the last two of ten
                // rows, with eight blank " " rows above them.
                Assert.Equal(10, list.Items.Count);
                for (int i = 0; i < 8; i++)
                {
                    Assert.Equal(" ", list.Items[i]);
                    Assert.False(list.GetItemChecked(i));
                }
                Assert.Equal("ヴォイニッチの科学書_20050129_3.mp3", list.Items[8]);
                // A "_1" suffix is not shown in row names, while "_3" is kept.
                Assert.Equal("ヴォイニッチの科学書_20050122.mp3", list.Items[9]);
                Assert.Equal(2, list.CheckedItems.Count);
                // The first page writes its range with spaces around the dash, while the ▼ and ▲
                // pages below write it without.
                Assert.Equal("11 - 12", range.Text);

                Helpers.Call(form, "dwButton_Click", form, EventArgs.Empty);
                // ▼ steps to the older full page 1-10, newest at the top, with all ten rows
                // checked.
                Assert.Equal("1-10", range.Text);
                Assert.Equal("ヴォイニッチの科学書_20050115.mp3", list.Items[0]);
                Assert.Equal("ヴォイニッチの科学書_20030405.mp3", list.Items[9]);
                Assert.Equal(10, list.CheckedItems.Count);

                Helpers.Call(form, "upButton_Click", form, EventArgs.Empty);
                Assert.Equal("11-12", range.Text);
                // ▲ returns to the same layout as the first search: blanks through row 7, then the
                // two newest rows checked.
                Assert.Equal(" ", list.Items[7]);
                Assert.Equal("ヴォイニッチの科学書_20050129_3.mp3", list.Items[8]);
                Assert.Equal(2, list.CheckedItems.Count);

                // Another show empties the page; neither Download nor ▼ acts on the last show's rows.
                Helpers.Field<ComboBox>(form, "comboBox").SelectedIndex = 1;
                Helpers.Call(form, "dwldButton_Click", form, EventArgs.Empty);
                Helpers.Call(form, "dwButton_Click", form, EventArgs.Empty);
                Assert.Empty(list.Items);
                Assert.Equal("", range.Text);
            }
        }

        // A started form that downloads into outDir, with ヴォイニッチの科学書 searched through the stand-in.
        static MainForm VoynichSearched(string outDir)
        {
            Helpers.Sites();
            Helpers.ArtWork();
            // The context is set before the form is created, so the form's completion work is
            // posted to this thread's message queue, which WaitUntil pumps.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var form = new MainForm();
            Helpers.Call(form, "MainForm_Load", form, EventArgs.Empty);
            // This is set after MainForm_Load, so any folder Load assigns cannot replace it.
            Helpers.SetField(form, "dwldFolder", outDir);
            Helpers.Field<ComboBox>(form, "comboBox").SelectedIndex = 0;
            Helpers.Call(form, "srchButton_Click", form, EventArgs.Empty);
            return form;
        }

        // Lets the form handle its events (the downloads' ends among them) until done holds, for 30 s at most.
        static void WaitUntil(Func<bool> done)
        {
            // done is tested before each pump, with 10 ms sleeps between. Running out of time does
            // not fail here; the asserts that follow do.
            for (var until = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < until; Thread.Sleep(10))
            {
                Application.DoEvents();
            }
        }

        [Fact]
        public void DownloadTagsAndMovesEachFinishedFile()
        {
            string outDir = Helpers.TempFolder();
            string moved = Path.Combine(outDir, "ヴォイニッチの科学書_20050122.mp3");
            using (var form = VoynichSearched(outDir))
            {
                Helpers.Call(form, "dwldButton_Click", form, EventArgs.Empty);
                // stop_enable turning false marks the end of the batch; Answering closes any modal
                // box opened while waiting, so it cannot block the loop.
                Helpers.Answering(() => WaitUntil(() => !Helpers.Field<bool>(form, "stop_enable")));
                var list = Helpers.Field<CheckedListBox>(form, "checkedListBox");
                // Each downloaded row is unchecked as its file finishes.
                Assert.Empty(list.CheckedItems);
                Assert.Equal(-1, list.SelectedIndex); // the last finished row is not left selected
            }
            // Both rows checked on the first page are downloaded; the newer one is only checked
            // for existence.
            Assert.True(File.Exists(Path.Combine(outDir, "ヴォイニッチの科学書_20050129_3.mp3")));
            Assert.Equal("ヴォイニッチの科学書_20050122", Helpers.Frame(moved, "TIT2"));
            Assert.Equal("ヴォイニッチの科学書", Helpers.Frame(moved, "TALB"));
            Assert.NotNull(Helpers.Frame(moved, "APIC"));
        }

        [Fact]
        public void RowTickedDuringADownloadIsLeftForTheNextBatch()
        {
            string outDir = Helpers.TempFolder();
            using (var form = VoynichSearched(outDir))
            {
                // ▼ moves to page 1-10, and unchecking rows 0-8 leaves only row 9, the oldest
                // episode, to download.
                Helpers.Call(form, "dwButton_Click", form, EventArgs.Empty);
                var list = Helpers.Field<CheckedListBox>(form, "checkedListBox");
                for (int i = 0; i < 9; i++) list.SetItemChecked(i, false);
                Helpers.Call(form, "dwldButton_Click", form, EventArgs.Empty);
                list.SetItemChecked(4, true); // no address was stored for it
                string moved = Path.Combine(outDir, "ヴォイニッチの科学書_20030405.mp3");
                // The wait is for the moved file rather than stop_enable, because row 4 is ticked
                // after the batch starts.
                WaitUntil(() => File.Exists(moved));
                Assert.True(File.Exists(moved));
                Assert.False(list.GetItemChecked(9));
                // Row 4 stays ticked for a later batch, while finished row 9 is unchecked and
                // nothing is left selected.
                Assert.True(list.GetItemChecked(4));
                Assert.Equal(-1, list.SelectedIndex);
            }
        }

        [Fact]
        public void DroppedFolderIsTaggedAndMovedFileByFile()
        {
            // Neither file has its own picture, so the cover written must come from the ArtWork
            // folder.
            Helpers.ArtWork();
            string inDir = Helpers.TempFolder(), outDir = Helpers.TempFolder();
            Helpers.WriteMp3(Path.Combine(inDir, "voynich_20030405_1.mp3"), false);
            Helpers.WriteMp3(Path.Combine(inDir, "voynich_20030412_2.mp3"), false);
            using (var form = new MainForm())
            {
                Helpers.SetField(form, "dwldFolder", outDir);
                // The drop carries the folder itself; each MP3 inside it is processed in turn.
                Helpers.Call(form, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { inDir }),
                    0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            }
            Assert.Empty(Directory.GetFiles(inDir));
            // As in the list rows, the "_1" suffix is dropped from the moved name, while "_2" is
            // kept.
            foreach (string title in new[] { "ヴォイニッチの科学書_20030405", "ヴォイニッチの科学書_20030412_2" })
            {
                string moved = Path.Combine(outDir, title + ".mp3");
                Assert.Equal(title, Helpers.Frame(moved, "TIT2"));
                Assert.Equal("ヴォイニッチの科学書", Helpers.Frame(moved, "TALB"));
                using (var file = TagLib.File.Create(moved))
                using (var art = new System.Drawing.Bitmap(new MemoryStream(file.Tag.Pictures[0].Data.Data)))
                {
                    Assert.Equal("image/png", file.Tag.Pictures[0].MimeType);
                    // A width of 16 tells the ArtWork image apart from the 2×2 picture WriteMp3
                    // can embed.
                    Assert.Equal(16, art.Width); // the placeholder in ArtWork
                }
            }

            // A file with no extension is a file, not a folder: it is refused and the form stays free.
            string bare = Path.Combine(inDir, "voynich_20030419_1");
            Helpers.WriteMp3(bare, false);
            using (var form = new MainForm())
            {
                // Answering closes the refusal message box, so the call can return.
                Helpers.Answering(() => Helpers.Call(form, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { bare }),
                    0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy)));
                Assert.False(Helpers.Field<bool>(form, "in_execution"));
            }
            // The refused file is left where it was.
            Assert.True(File.Exists(bare));
        }
    }
}
