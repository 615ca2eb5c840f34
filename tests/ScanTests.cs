/*
 * xUnit tests for URL_Scan's list builders, which fetch through the local site server started in
 * the constructor. Each test checks the exact relative paths returned and their order.
 */
using Xunit;

namespace JalneRia.Tests
{
    public class ScanTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this runs every time, but Sites starts the
        /// server only on the first call.
        /// </summary>
        public ScanTests()
        {
            Helpers.Sites();
        }

        [Fact]
        public void MainFollowsTheBackNumberChain()
        {
            var scan = new URL_Scan();
            // The chain returns newest first. Episodes from 20030412 and earlier come back with a
            // "yyyyMMdd/" folder prefix; the newer ones have none.
            Assert.Equal(new[] {
                "voynich_20050129_3.mp3", "voynich_20050122_1.mp3", "voynich_20050115_1.mp3",
                "voynich_20050108_2.mp3", "voynich_20050108_1.mp3", "voynich_20050101_1.mp3",
                "voynich_20040613.mp3", "voynich_20040606.mp3", "voynich_20040530.mp3",
                "20030412/voynich_20030412_1.mp3", "20030405/voynich_20030405_2.mp3", "20030405/voynich_20030405_1.mp3" },
                scan.getUrlList_Main("voynich"));
            // ErrorExit stays false when the whole chain is read.
            Assert.False(scan.ErrorExit);
        }

        [Fact]
        public void CyclingSplitsMekaAtTheFirstOfOctober2009()
        {
            var scan = new URL_Scan();
            // meka1 returns only dates before 2009-10-01, and meka2 only that date and after.
            Assert.Equal(new[] { "20090924/meka_20090924_1.mp3", "20090917/meka_20090917_1.mp3" }, scan.getPageUrl_Cycl("meka1"));
            Assert.Equal(new[] { "20091008/meka_20091008_1.mp3", "20091001/meka_20091001_1.mp3" }, scan.getPageUrl_Cycl("meka2"));
            Assert.Equal(3, scan.getPageUrl_Cycl("manma").Count);
            // The key "blitzen" yields an empty list, not null.
            Assert.Empty(scan.getPageUrl_Cycl("blitzen"));
        }

        [Fact]
        public void RealAudioIsReadThroughTheRamFiles()
        {
            // Dates come newest first, with part 2 before part 1 within each date.
            Assert.Equal(new[] { "20040704/alpaca2.ra", "20040704/alpaca1.ra", "20040627/alpaca2.ra", "20040627/alpaca1.ra" },
                new URL_Scan().getUrlList_Real("alpaca"));
        }

        [Fact]
        public void GogoListsTheHighestNumberFirst()
        {
            // Files are ordered by number, highest first, so 021, 020, 002, 001.
            Assert.Equal(new[] { "mp3/021.mp3", "mp3/020.mp3", "mp3/002.mp3", "mp3/001.mp3" }, new URL_Scan().getUrlList_gogo());
        }

        [Fact]
        public void TureReadsAllSixPagesInOrder()
        {
            var scan = new URL_Scan();
            // Unlike the other lists, these paths run oldest first across the six pages.
            Assert.Equal(new[] { "ture/051224.mp3", "ture/051231.mp3", "ture/060107.mp3", "ture/060114.mp3",
                "ture/060121.mp3", "ture/060128.mp3", "ture/060204.mp3" }, scan.getUrlList_ture());
            Assert.False(scan.ErrorExit);
        }

        [Fact]
        public void LiveCountsDownWithoutSeven()
        {
            var urls = new URL_Scan().getUrlList_live();
            // Numbers 26 down to 1 give 26 files; leaving out 7 leaves 25.
            Assert.Equal(25, urls.Count);
            Assert.Equal("24h/tokuban26.mp3", urls[0]);
            Assert.Equal("24h/tokuban1.mp3", urls[24]);
            Assert.DoesNotContain("24h/tokuban7.mp3", urls);
        }
    }
}
