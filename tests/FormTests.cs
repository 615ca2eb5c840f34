using System.IO;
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
                Helpers.Call(form, "MainForm_Load", form, System.EventArgs.Empty);
                var items = Helpers.Field<ComboBox>(form, "comboBox").Items;
                var table = new NameTable();
                Assert.Equal(table.Count - 1, items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    Assert.Equal(table.GetTitle_byNum(i), items[i]);
                }
                Assert.Equal("ヴォイニッチの科学書", items[0]);
                Assert.Equal("", items[8]);
            }
        }

        [Fact]
        public void FinishedFileIsTaggedAndMovedUnderItsTitle()
        {
            string inDir = Helpers.TempFolder(), outDir = Helpers.TempFolder();
            string mp3 = Path.Combine(inDir, "voynich_20030405_3.mp3");
            Helpers.WriteMp3(mp3, true);
            using (var form = new MainForm())
            {
                Assert.True((bool)Helpers.Call(form, "textBox_Operation", mp3));
                Assert.True((bool)Helpers.Call(form, "convert_Operation", mp3, outDir));
            }
            string moved = Path.Combine(outDir, "ヴォイニッチの科学書_20030405_3.mp3");
            Assert.False(File.Exists(mp3));
            Assert.Equal("ヴォイニッチの科学書_20030405_3", Helpers.Frame(moved, "TIT2"));
            Assert.Equal("talnora", Helpers.Frame(moved, "TPE1"));
            Assert.Equal("ヴォイニッチの科学書", Helpers.Frame(moved, "TALB"));
            Assert.Equal("ヴぉいにっちのかがくしょ_20030405_3", Helpers.Frame(moved, "TSOT"));
            Assert.Equal("ヴぉいにっちのかがくしょ", Helpers.Frame(moved, "TSOA"));
            Assert.Equal("Podcast", Helpers.Frame(moved, "TCON"));
            Assert.Equal("2003-04-05T00:03:00Z", Helpers.Frame(moved, "TDRL"));
            Assert.Equal("2003", Helpers.Frame(moved, "TYER"));
            Assert.NotNull(Helpers.Frame(moved, "PCST"));
            Assert.Equal("http://www.station-host.example/20030405/voynich_20030405_3.mp3", Helpers.Frame(moved, "TGID"));
            Assert.Equal("http://www.station-host.example/rss/voynich.xml", Helpers.Frame(moved, "WFED"));
            Assert.NotNull(Helpers.Frame(moved, "APIC"));
        }
    }
}
