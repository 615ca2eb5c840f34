using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;

namespace JalneRia
{
    public class URL_Scan
    {
        /// <summary>
        /// エラー終了の判定
        /// </summary>
        public bool ErrorExit
        {
            // Reads the flag that any failed download in any earlier call has set; see errorExit.
            get { return errorExit; }
        }

        /// <summary>
        /// Caption for every error message box: the executable's file name without its extension.
        /// </summary>
        private string Title = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
        /// <summary>
        /// One WebClient serves every request. Each public method, getURL_mp3 and getURL_ram set
        /// its Encoding to code page 51932 (EUC-JP) before downloading, and getURL_ra relies on the
        /// value getURL_ram leaves behind.
        /// </summary>
        private WebClient webClient = new WebClient();
        private NameTable nameTable = new NameTable();
        private List<string> ttlList = new List<string>();
        private List<string> urlList = new List<string>();
        /// <summary>
        /// Empty list handed back by getUrlList_Main, getPageUrl_Cycl and getUrlList_Real when
        /// their first page cannot be downloaded.
        /// </summary>
        private List<string> nulList = new List<string>();
        /// <summary>
        /// Set to true on a failed download and never reset in this class, so once true it stays
        /// true for this object.
        /// </summary>
        private bool errorExit;

        /// <summary>
        /// 基本チャンネルのURLを取得
        /// </summary>
        /// <param name="code">AJコード</param>
        /// <returns>取得できたURL</returns>
        public List<string> getUrlList_Main(string code)
        {
            webClient.Encoding = Encoding.GetEncoding(51932);
            List<string> lines = new List<string>();
            string start = "http://www.c-radio.net/";
            string page = "";
            try
            {
                string html = webClient.DownloadString(start);
                lines.Clear();
                // CRLF is turned into LF before splitting, so each HTML line is tested on its own;
                // a link broken across two lines is not found.
                lines.AddRange(html.Replace("\r\n", "\n").Split('\n'));
            }
            catch (Exception ex)
            {
                // A failure on the start page ends the call at once with the empty list.
                MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                errorExit = true;
                return nulList;
            }
            // Lets queued window messages run after the blocking download, before the scan starts.
            Application.DoEvents();
            lines.ForEach(line =>
            {
                // Only lines holding an anchor tag are searched; ToLower makes "<A HREF=" count
                // too.
                if (line.ToLower().Contains("<a href="))
                {
                    // The code is put into the pattern as it stands, so it is read as regex
                    // syntax. For code "abc" a match looks like "20100401/abc_backnum.html": eight
                    // digits, a slash, the code, then "_backnum.html".
                    MatchCollection matches = Regex.Matches(line, @"(?i)" + @"\d\d\d\d\d\d\d\d/" + code + "_backnum.html");
                    if (matches.Count > 0)
                    {
                        foreach (Match m in matches)
                        {
                            page = start + m.ToString();
                            // break leaves only the foreach, not the ForEach over lines, so a
                            // later matching line replaces page and the last matching line wins.
                            break;
                        }
                    }
                }
            });

            // If no line matched, page is still "", so getURL_mp3 skips its loop and returns an
            // empty list.
            return getURL_mp3(page, code);
        }

        /// <summary>
        /// サイクルのURLが記載されているページのURLを取得
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public List<string> getPageUrl_Cycl(string code)
        {
            webClient.Encoding = Encoding.GetEncoding(51932);
            List<string> lines = new List<string>();
            string start = "http://cycling.c-radio.net/";
            string page = "", code_t = "";
            try
            {
                string html = webClient.DownloadString(start);
                lines.AddRange(html.Replace("\r\n", "\n").Split('\n'));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                errorExit = true;
                return nulList;
            }
            Application.DoEvents();
            // meka1 and meka2 share one page named for "meka", so the search uses that name, and
            // the original code is kept in code_t.
            if (Regex.IsMatch(code, "meka[1-2]"))
            {
                code_t = code; code = "meka";
            }
            lines.ForEach(line =>
            {
                if (line.ToLower().Contains("<a href="))
                {
                    MatchCollection matches = Regex.Matches(line, @"(?i)" + code + ".html");
                    if (matches.Count > 0)
                    {
                        foreach (Match m in matches)
                        {
                            page = start + m.ToString();
                            // This return ends only the lambda for the current line, and ForEach
                            // goes on, so as in getUrlList_Main the last matching line sets page.
                            return;
                        }
                    }
                }
            });
            // The full code is put back so getURL_mp3 can tell meka1 from meka2 by episode date.
            if (Regex.IsMatch(code, "meka"))
            {
                code = code_t;
            }

            return getURL_mp3(page, code);
        }

        /// <summary>
        /// リアルタイム配信のramファイルを辿り、raパスを取得して返す。
        /// </summary>
        /// <param name="code">AJコード</param>
        /// <returns>取得できたURL</returns>
        public List<string> getUrlList_Real(string code)
        {
            webClient.Encoding = Encoding.GetEncoding(51932);
            List<string> lines = new List<string>();
            string start = "http://www.c-radio.net/";
            // head is the same root as start; the matched back-number link is relative to it.
            string head = "http://www.c-radio.net/";
            string page = "";
            try
            {
                string html = webClient.DownloadString(start);
                lines.Clear();
                lines.AddRange(html.Replace("\r\n", "\n").Split('\n'));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                errorExit = true;
                return nulList;
            }
            Application.DoEvents();
            lines.ForEach(line =>
            {
                if (line.ToLower().Contains("<a href="))
                {
                    MatchCollection matches = Regex.Matches(line, @"(?i)" + @"\d\d\d\d\d\d\d\d/" + code + "_backnum.html");
                    if (matches.Count > 0)
                    {
                        foreach (Match m in matches)
                        {
                            page = head + m.ToString();
                            break;
                        }
                    }
                }
            });

            // getURL_ram reads the back-number page for .ram links, and getURL_ra reads each .ram
            // file for the .ra paths it lists.
            List<string> ramList = getURL_ram(page, code);
            return getURL_ra(ramList, code);
        }

        public List<string> getUrlList_gogo()
        {
            webClient.Encoding = Encoding.GetEncoding(51932);
            List<string> lines = new List<string>();
            List<string> urlList = new List<string>();
            string start = "http://colon.c-studio.net/old.html";
            try
            {
                string html = webClient.DownloadString(start);
                lines.AddRange(html.Replace("\r\n", "\n").Split('\n'));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                errorExit = true;
                urlList.Clear();
                return urlList;
            }
            Application.DoEvents();
            lines.ForEach(line =>
            {
                if (line.ToLower().Contains("<a href="))
                {
                    bool sel = false;
                    // Matches such as "mp3/123.mp3", which are kept as relative paths, not full
                    // URLs.
                    MatchCollection matches = Regex.Matches(line, @"(?i)mp3/\d\d\d.mp3");
                    if (matches.Count > 0)
                    {
                        foreach (Match m in matches)
                        {
                            // Find stops at the first entry equal to the match, leaving sel true.
                            // If no entry is equal, or the list is still empty, sel stays false
                            // and the match is added. Each path is kept once, in order of first
                            // appearance.
                            urlList.Find(url => sel = url == m.ToString());
                            if (!sel) urlList.Add(m.ToString());
                        }
                    }
                }
            });

            // Comparing y with x sorts in descending order, so "mp3/120.mp3" comes before
            // "mp3/045.mp3".
            urlList.Sort(new Comparison<string>((x, y) => y.CompareTo(x)));
            return urlList;
        }

        public List<string> getUrlList_ture()
        {
            webClient.Encoding = Encoding.GetEncoding(51932);
            List<string> lines = new List<string>();
            List<string> urlList = new List<string>();
            string head = "http://colon.c-studio.net/";
            List<string> pages = new List<string>();
            // Five numbered index pages of thirty episodes each, then ture.html, are read in this
            // order.
            pages.Add(head + "ture01_30.html");
            pages.Add(head + "ture31_60.html");
            pages.Add(head + "ture61_90.html");
            pages.Add(head + "ture91_120.html");
            pages.Add(head + "ture121_150.html");
            pages.Add(head + "ture.html");
            pages.ForEach(start =>
            {
                try
                {
                    string html = webClient.DownloadString(start);
                    // lines is never cleared, so scanning each page also rescans the lines of all
                    // earlier pages; the duplicate check keeps those repeats out.
                    lines.AddRange(html.Replace("\r\n", "\n").Split('\n'));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    errorExit = true;
                    // A failed page is reported and skipped, and the pages after it are still
                    // read.
                    return;
                }
                Application.DoEvents();

                lines.ForEach(line =>
                {
                    if (line.ToLower().Contains("<a href="))
                    {
                        bool sel = false;
                        MatchCollection matches = Regex.Matches(line, @"(?i)ture/\d\d\d\d\d\d.mp3");
                        if (matches.Count > 0)
                        {
                            foreach (Match m in matches)
                            {
                                urlList.Find(url => sel = url == m.ToString());
                                if (!sel) urlList.Add(m.ToString());
                            }
                        }
                        else
                        {
                            sel = false;
                            // The underscore form, such as "ture/123456_2.mp3", is tried only on
                            // lines where the plain six-digit form found nothing.
                            MatchCollection m2 = Regex.Matches(line, @"(?i)ture/\d\d\d\d\d\d_\d.mp3");
                            if (m2.Count > 0)
                            {
                                foreach (Match m in m2)
                                {
                                    urlList.Find(url => sel = url == m.ToString());
                                    if (!sel) urlList.Add(m.ToString());
                                }
                            }
                        }
                    }
                });
            });

            // Unlike the other lists this one is not sorted, so paths stay in the order first
            // seen.
            return urlList;
        }

        public List<string> getUrlList_live()
        {
            webClient.Encoding = Encoding.GetEncoding(51932);
            List<string> urlList = new List<string>();
            // No page is read. The list is built from the numbers 1 to 26 with 7 left out, giving
            // 25 entries.
            for (int i = 1; i <= 26; i++)
            {
                if (i != 7) urlList.Add("24h/tokuban" + i + ".mp3");
            }
            Application.DoEvents();

            // Reversing puts "24h/tokuban26.mp3" first and "24h/tokuban1.mp3" last.
            urlList.Reverse();
            return urlList;
        }

        /// <summary>
        /// コードに対応するURLを取得
        /// </summary>
        /// <param name="start">起点URL</param>
        /// <param name="code">AJコード</param>
        /// <returns>取得できたURL</returns>
        private List<string> getURL_mp3(string start, string code)
        {
            webClient.Encoding = Encoding.GetEncoding(51932);
            List<string> lines = new List<string>();
            List<string> urlList = new List<string>();
            string xdate = "";
            string xcode = "";
            string head = "http://www.c-radio.net/";
            List<string> prv_start = new List<string>(); // 読み込んだページ
            // Each pass reads one page and clears start right after the download. The loop
            // therefore ends unless that page links to a back-number page not yet in prv_start.
            while (start != "")
            {
                try
                {
                    string html = webClient.DownloadString(start);
                    prv_start.Add(start);
                    start = "";
                    lines.Clear();
                    lines.AddRange(html.Replace("\r\n", "\n").Split('\n'));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    errorExit = true;
                    // A failure part way through discards every path collected so far, so the
                    // caller gets an empty list, not a partial one.
                    urlList.Clear();
                    return urlList;
                }
                Application.DoEvents();

                // Only the first pass sees meka1 or meka2. After that, code stays "meka" and xcode
                // keeps the original code for later pages.
                if (Regex.IsMatch(code, "meka[1-2]"))
                {
                    xcode = code;
                    code = "meka";
                }
                lines.ForEach(line =>
                {
                    if (line.ToLower().Contains("<a href="))
                    {
                        bool sel = false;
                        // Four link forms are tried in turn, each only when the one before it
                        // found nothing on the line: date/code_date_n.mp3, code_date_n.mp3,
                        // date/coden.mp3 and code_date.mp3.
                        MatchCollection matches = Regex.Matches(line, @"(?i)" + @"\d\d\d\d\d\d\d\d/" + code + @"_\d\d\d\d\d\d\d\d_\d.mp3");
                        if (matches.Count > 0)
                        {
                            foreach (Match m in matches)
                            {
                                urlList.Find(url => sel = url == m.ToString());
                                if (code == "meka") // めかくし
                                {
                                    // For "meka" a match reads "YYYYMMDD/meka_YYYYMMDD_N.mp3", and
                                    // offsets 14, 18 and 20 pick the year, month and day of the
                                    // second date. For example, "20091005/meka_20091002_1.mp3"
                                    // gives "2009/10/02", which is not before 2009/10/01, so only
                                    // meka2 keeps it.
                                    xdate = m.ToString().Substring(code.Length + 10, 4) + "/" + m.ToString().Substring(code.Length + 14, 2) + "/" + m.ToString().Substring(code.Length + 16, 2);
                                    // 2009/10/01より前はmeka1、以降はmeka2
                                    if (!sel && (xcode == (DateTime.Parse(xdate) < DateTime.Parse("2009/10/01") ? "meka1" : "meka2")))
                                    {
                                        urlList.Add(m.ToString());
                                    }
                                }
                                else if (!sel) urlList.Add(m.ToString());
                            }
                        }
                        else
                        {
                            sel = false;
                            MatchCollection m2 = Regex.Matches(line, @"(?i)" + code + @"_\d\d\d\d\d\d\d\d_\d.mp3");
                            if (m2.Count > 0)
                            {
                                foreach (Match m in m2)
                                {
                                    urlList.Find(url => sel = url == m.ToString());
                                    // Date filtering applies only to the first form; matches of
                                    // the other three forms are added for either meka code.
                                    if (!sel) urlList.Add(m.ToString());
                                }
                            }
                            else
                            {
                                sel = false;
                                MatchCollection m3 = Regex.Matches(line, @"(?i)" + @"\d\d\d\d\d\d\d\d/" + code + @"\d.mp3");
                                if (m3.Count > 0)
                                {
                                    foreach (Match m in m3)
                                    {
                                        urlList.Find(url => sel = url == m.ToString());
                                        if (!sel) urlList.Add(m.ToString());
                                    }
                                }
                                else
                                {
                                    sel = false;
                                    MatchCollection m4 = Regex.Matches(line, @"(?i)" + code + @"_\d\d\d\d\d\d\d\d.mp3");
                                    if (m4.Count > 0)
                                    {
                                        foreach (Match m in m4)
                                        {
                                            urlList.Find(url => sel = url == m.ToString());
                                            if (!sel) urlList.Add(m.ToString());
                                        }
                                    }
                                }
                            }
                        }

                        // The back-number link is looked for on every anchor line, whatever the
                        // mp3 search found.
                        matches = Regex.Matches(line, @"(?i)" + @"\d\d\d\d\d\d\d\d/" + code + "_backnum.html");
                        if (matches.Count > 0)
                        {
                            foreach (Match m in matches)
                            {
                                // A page already read is not taken again, so a link repeated on a
                                // page still moves the scan on, and pages that link to each other
                                // end the while loop instead of reloading forever.
                                if (!prv_start.Contains(head + m.ToString())) start = head + m.ToString(); // 無限再起ループを防ぐ
                                // This break leaves only this line's matches. A later line with an
                                // unread link overwrites start, so the last such link on the page
                                // is read next.
                                break;
                            }
                        }
                    }
                });
            } // end of while (start)

            // Descending string order, so paths that begin with an eight-digit date come out
            // newest date first.
            urlList.Sort(new Comparison<string>((x, y) => y.CompareTo(x)));
            return urlList;
        }

        /// <summary>
        /// ページからx.ramファイルのURLを抽出して返す
        /// </summary>
        /// <param name="start">起点URL</param>
        /// <param name="code">AJコード</param>
        /// <returns>取得できたURL</returns>
        private List<string> getURL_ram(string start, string code)
        {
            webClient.Encoding = Encoding.GetEncoding(51932);
            List<string> lines = new List<string>();
            List<string> ramList = new List<string>();
            try
            {
                string html = webClient.DownloadString(start);
                lines.AddRange(html.Replace("\r\n", "\n").Split('\n'));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                errorExit = true;
                ramList.Clear();
                return ramList;
            }
            Application.DoEvents();

            // Only one page is read here; back-number links are not followed.
            lines.ForEach(line =>
            {
                if (line.ToLower().Contains("<a href="))
                {
                    bool sel = false;
                    // For code "abc" this matches "20100401/h-abc.ram", a path relative to the
                    // site root.
                    MatchCollection matches = Regex.Matches(line, @"(?i)" + @"\d\d\d\d\d\d\d\d/h-" + code + ".ram");
                    if (matches.Count > 0)
                    {
                        foreach (Match m in matches)
                        {
                            ramList.Find(url => sel = url == m.ToString());
                            if (!sel) ramList.Add(m.ToString());
                        }
                    }
                }
            });

            return ramList;
        }

        /// <summary>
        /// ramファイルからURLを取得し、返す
        /// </summary>
        /// <param name="ram_list">x.ramファイル</param>
        /// <returns>取得できたURL</returns>
        private List<string> getURL_ra(List<string> ram_list, string code)
        {
            List<string> lines = new List<string>();
            List<string> urlList = new List<string>();
            // Each .ram path is fetched from the site root. No Encoding is set here, so the one
            // set by getURL_ram is used.
            ram_list.ForEach(ram =>
            {
                try
                {
                    string html = webClient.DownloadString("http://www.c-radio.net/" + ram);
                    // lines keeps growing across .ram files, so earlier files are rescanned; the
                    // duplicate check stops repeats.
                    lines.AddRange(html.Replace("\r\n", "\n").Split('\n'));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    errorExit = true;
                    // A failed .ram file is reported and skipped, and the rest are still read.
                    return;
                }
                Application.DoEvents();

                lines.ForEach(line =>
                {
                    // Every line is searched, not only anchor lines, because the content of a .ram
                    // file is not treated as HTML here.
                    bool sel = false;
                    // For code "abc" this matches "20100401/abc1.ra": a date folder, the code and
                    // one digit.
                    MatchCollection matches = Regex.Matches(line, @"(?i)" + @"\d\d\d\d\d\d\d\d/" + code + @"\d.ra");
                    if (matches.Count > 0)
                    {
                        foreach (Match m in matches)
                        {
                            urlList.Find(url => sel = url == m.ToString());
                            if (!sel) urlList.Add(m.ToString());
                        }
                    }
                });
            });

            // Descending order, as in the other lists; a failure on some .ram files still returns
            // what the others gave.
            urlList.Sort(new Comparison<string>((x, y) => y.CompareTo(x)));
            return urlList;
        }
    }
}
