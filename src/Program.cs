/*
 * Runs a single Windows form that lists back-issue episodes of a selected show, downloads the
 * checked ones and tags them as MP3 podcasts. A search fills the parallel lists ttlList and
 * urlList, shown ten rows at a time by the paging methods. Download copies a page's checked rows
 * into ten index-aligned slots and fetches them one at a time from the bottom row upward. Each
 * finished download, dropped file or picked file then goes through textBox_Operation and
 * convert_Operation in that order. Those two methods share the *_TextBox fields, idName, pctFile
 * and phonetic, and the file is moved into dwldFolder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalneRia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Executable's file name without extension; used as the caption of every message box that
        /// passes it.
        /// </summary>
        string Title = System.IO.Path.GetFileNameWithoutExtension(Application.ExecutablePath);
        System.Net.WebClient webClient = new System.Net.WebClient();

        /// <summary>
        /// Only dwldButton_Click uses this shared instance; the other methods create a NameTable of
        /// their own.
        /// </summary>
        NameTable nameTable = new NameTable();
        /// <summary>
        /// Filled by a search in the order the scan returned the URLs, so ttlList[i] describes
        /// urlList[i]; paging and the download lookup both rely on that alignment.
        /// </summary>
        List<String> ttlList = new List<String>();
        List<String> urlList = new List<String>();
        List<String> nulList = new List<String>();
        List<String> filenames = new List<String>();
        /// <summary>
        /// Set by textBox_Operation and read by convert_Operation for the same file, so the two
        /// must run in that order: the file name with extension, the show name, and the date as
        /// yyyy/MM/dd.
        /// </summary>
        string titl_TextBox = "";
        string pcst_TextBox = "";
        string date_TextBox = "";
        /// <summary>
        /// Id part of the last file name checked; it is kept between files and used by
        /// convert_Operation for the ID and URL tag lookups.
        /// </summary>
        string idName;
        /// <summary>
        /// Output folder for tagged files, loaded from and saved to the user settings.
        /// </summary>
        string dwldFolder = "";
        
        /// <summary>
        /// Artwork path chosen by textBox_Operation; it stays null when the MP3's own picture is
        /// kept, and convert_Operation then leaves the picture alone.
        /// </summary>
        string pctFile;
        string phonetic;
        /// <summary>
        /// Cleared by nothing shown here; the download handlers set it back to true when a batch
        /// stops.
        /// </summary>
        bool srch_enable = true;
        /// <summary>
        /// Last combo index, compared with the new one to tell which way the user moved.
        /// </summary>
        int prev_index;

        /// <summary>
        /// Ten slots, one per page row; rows not being downloaded hold "", and each slot is emptied
        /// when its download finishes.
        /// </summary>
        List<String> dl_urlList = new List<String>();
        List<String> dl_fnmList = new List<String>();
        /// <summary>
        /// Page row of the current download; it starts at 9, the bottom row.
        /// </summary>
        int dl_idx = 9;
        /// <summary>
        /// Index in ttlList of the first real row on the current page; 0 is the page shown right
        /// after a search.
        /// </summary>
        int slct_top;
        /// <summary>
        /// Re-entry guard shared by the search and the drag-and-drop handler.
        /// </summary>
        bool in_execution;
        /// <summary>
        /// Forces the folder dialog at startup even when the saved folder exists.
        /// </summary>
        bool rst_dwldFolder;
        /// <summary>
        /// Scrolling, Download and Stop are turned on and off through these flags rather than
        /// through the controls' Enabled state.
        /// </summary>
        bool scrl_enable;
        bool dwld_enable;
        bool stop_enable;

        public MainForm()
        {
            InitializeComponent();
        }
        
        #region ****************** Formの処理 ******************

        /// <summary>
        /// Restores the saved output folder, fills the show list with titles read from NameTable by
        /// number, and sets the tooltips.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            dwldFolder = Properties.Settings.Default.DWLDFolder;
            
            NameTable namTbl = new NameTable();

            for ( int i = 0; i < namTbl.Count - 1; i++) {
                comboBox.Items.Add(namTbl.GetTitle_byNum(i));
            }

            toolTip.SetToolTip(this.comboBox,"バックナンバーの番組名を選択します。");
            toolTip.SetToolTip(this.srchButton, "バックナンバーのファイルを検索します。");
            toolTip.SetToolTip(this.dwldButton, "ファイルの保存先を変更できます。");
            toolTip.SetToolTip(this.dwButton, "バックナンバーのリストを進めます。");
            toolTip.SetToolTip(this.upButton, "バックナンバーのリストを戻します。");
        }

        /// <summary>
        /// Save also stores the window Location, which the designer binds to the same settings
        /// object.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Properties.Settings.Default.DWLDFolder = dwldFolder;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Runs after the form appears, so the folder dialog opens over a visible window.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // richTextBox1 sits under the combo box; at its designed height of 28 this gives rows
            // 18 high.
            comboBox.ItemHeight = richTextBox1.Height - 10;

            // Holding Shift while the form opens lets the user pick a new output folder.
            if (Control.ModifierKeys == Keys.Shift)
            {
                rst_dwldFolder = true;
            }
            if (!System.IO.Directory.Exists(dwldFolder) || rst_dwldFolder)
            {
                dwldFolderDialog();
            }
        }

        /// <summary>
        /// Asks for the output folder, starting the dialog in an auto-add music folder when one
        /// exists. Cancelling closes the form, and FormClosed then saves the unchanged folder.
        /// </summary>
        private void dwldFolderDialog()
        {
            string myMusic = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyMusic);
            string autoAddIn06 = myMusic + @"\iTunes\iTunes Music\iTunes に自動的に追加";
            string autoAddIn09 = myMusic + @"\iTunes\iTunes Media\iTunes に自動的に追加";

            // Both candidates are checked in turn, so when both exist the second one wins.
            if (System.IO.Directory.Exists(autoAddIn06))
            {
                myMusic = autoAddIn06;
            }
            if (System.IO.Directory.Exists(autoAddIn09))
            {
                myMusic = autoAddIn09;
            }

            // Same test as in MainForm_Shown; the flag is cleared so the forced choice happens
            // only once.
            if (!System.IO.Directory.Exists(dwldFolder) || rst_dwldFolder)
            {
                rst_dwldFolder = false;

                folderBrowserDialog.Description = "MP3ファイルのダウンロードフォルダを選択してください。\n「iTunesMedia」の下に有る「iTunesに自動的に追加」を推奨します。";
                folderBrowserDialog.SelectedPath = myMusic;

                // The keystrokes are queued and reach the dialog after it opens, moving its focus
                // two stops.
                SendKeys.Send("{TAB}{TAB}");

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    dwldFolder = folderBrowserDialog.SelectedPath;
                }
                else
                {
                    // From MainForm_Shown this ends the program, since the main form is closing.
                    Close();
                }
            }
        }
        #endregion 

        #region ***** 入力フォーム上の操作に対する処理 ******

        // comboBoxの項目を描画する処理
        private void comboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // -1 is passed when there is no item to draw, so nothing is painted.
            if (e.Index == -1)
            {
                return;
            }

            e.DrawBackground(); //これがないと点線上のキャレットが残像のように残ってしまいます。

            ComboBox cmb = (ComboBox)sender;
            string txt = (e.Index > -1) ? cmb.Items[e.Index].ToString() : cmb.Text;
            // Two leading spaces indent every item, in the list and in the edit field alike.
            txt = "  " + txt;
            System.Drawing.Font fnt = new System.Drawing.Font(cmb.Font.FontFamily, cmb.Font.Size, cmb.Font.Style);
            System.Drawing.Brush brs = new System.Drawing.SolidBrush(e.ForeColor);
            float fltCenter = 0;
            // Centres the text vertically: bounds 18 high with text 12 high give an offset of 3.
            float fltY = ((e.Bounds.Height) - (e.Graphics.MeasureString(txt, fnt).Height)) / 2;
            System.Drawing.StringFormat strFmt = new System.Drawing.StringFormat();
            
            // In the closed edit field the text is centred horizontally by drawing it at the
            // middle x with Center alignment; dropdown rows are drawn left-aligned.
            if (e.State.ToString().Contains("ComboBoxEdit"))
            {
                strFmt.Alignment = System.Drawing.StringAlignment.Center;
                fltCenter = e.Bounds.Width / 2;
            }
            else
            {
                strFmt.Alignment = System.Drawing.StringAlignment.Near;
            }

            e.Graphics.DrawString(txt, fnt, brs, e.Bounds.X + fltCenter, e.Bounds.Y + fltY, strFmt);

            e.DrawFocusRectangle();
            // The font and brush are made new on each call, so they are released here.
            fnt.Dispose();
            brs.Dispose();
        }

        // comboBoxの選択が変わった時の処理
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 下透かし文字に表示されない文字を含む文字列を選択時は選択前に戻し１つ移動。
            if (comboBox.Text == "")
            {
                // Skips the empty entry in the direction of travel: with prev_index 4 and a new
                // index of 5, it moves on to 6. Setting SelectedIndex raises this event again, so
                // the nested call also runs the steps below.
                comboBox.SelectedIndex += comboBox.SelectedIndex > prev_index ? 1 : -1;
            }
            prev_index = comboBox.SelectedIndex;

            // A new show empties the page and the range label and turns off Download and the
            // scroll buttons, so stale rows from the previous show can't be downloaded.
            checkedListBox.Items.Clear();
            numTextBox.Text = "";
            dwld_enable = false; scrl_enable = false;
        }

        // comboBoxのドロップダウンが閉じた時の処理
        private void comboBox_DropDownClosed(object sender, EventArgs e)
        {
            // Moves focus to the search button, so Enter starts the search after a pick.
            srchButton.Select();
        }


        // 検索ボタンが押された時の処理
        private void srchButton_Click(object sender, EventArgs e)
        {
            // Every early return clears the guard again, so a rejected click does not lock later
            // searches.
            if (in_execution) return; in_execution = true;
            if (!srch_enable) { in_execution = false; return; }
            if (comboBox.Text == "") { in_execution = false; return; }
            numTextBox.Text = "";
            // Lets the cleared range label repaint before the scan blocks the UI thread.
            Application.DoEvents();
            Cursor.Current = Cursors.WaitCursor;

            // This local hides the field of the same name for the rest of the method.
            NameTable nameTable = new NameTable();
            string code = nameTable.GetCode_byTitle(comboBox.Text);

            checkedListBox.Items.Clear();
            urlList.Clear();
            ttlList.Clear();
            dwld_enable = false; scrl_enable = false;

            URL_Scan urlScan = new URL_Scan();
            // The delivery type picks the scanner and how a title is read from each URL. For any
            // other type, urlList stays cleared and no rows are shown.
            switch (nameTable.GetDelivery_byCode(code))
            {
                case "H": urlList = urlScan.getUrlList_Main(code);
                    urlList.ForEach(delegate (string url)
                    {
                        // For code "abc" and URL "abc_20030405_1.mp3" (18 characters, not over
                        // 18), the offset is 1, so num is "20030405". Longer URLs are read 9
                        // characters further in.
                        int offset = url.Length > (code.Length + 15) ? 10 : 1;
                        string num = url.Substring(code.Length + offset, 8);
                        // part is the character just before the 4-character extension. It counts
                        // only when the name ends in "_" and a digit; otherwise the part number
                        // defaults to "1".
                        string part = url.Substring(url.Length - 5, 1);
                        if (!System.Text.RegularExpressions.Regex.IsMatch(url.Remove(url.Length - 4), @"_\d$"))
                        {
                            part = "1";
                        }
                        string ttl = nameTable.GetTitle_byCode(code, num, part);
                        ttlList.Add(ttl);
                    });
                    break;

                case "J": urlList = urlScan.getPageUrl_Cycl(code);
                    // After the URLs are fetched, "meka1" and "meka2" both become "meka", so the
                    // offset and the title lookup use the shorter code.
                    if (System.Text.RegularExpressions.Regex.IsMatch(code, @"meka[1-2]"))
                    {
                        code = "meka";
                    }
                    urlList.ForEach(delegate (string url)
                    {
                        int offset = url.Length > (code.Length + 15) ? 10 : 1;
                        string num = url.Substring(code.Length + offset, 8);
                        string part = url.Substring(url.Length - 5, 1);
                        if (!System.Text.RegularExpressions.Regex.IsMatch(url.Remove(url.Length - 4), @"_\d$"))
                        {
                            part = "1";
                        }
                        string ttl = nameTable.GetTitle_byCode(code, num, part);
                        ttlList.Add(ttl);
                    });
                    break;

                case "G": urlList = urlScan.getUrlList_gogo();
                    urlList.ForEach(delegate (string url)
                    {
                        // Characters 4 to 6 of the URL are an episode number, which NameTable
                        // turns into a date.
                        string num = nameTable.GetDate_byNum(url.Substring(4, 3));
                        string ttl = nameTable.GetTitle_byCode("gogo", num, "1");
                        ttlList.Add(ttl);
                    });
                    break;

                case "T": urlList = urlScan.getUrlList_ture();
                    urlList.ForEach(delegate (string url)
                    {
                        // Six characters from index 5 become an 8-digit date by prefixing "20".
                        string num = "20" + url.Substring(5, 6);
                        string ttl = nameTable.GetTitle_byCode("ture", num, "1");
                        ttlList.Add(ttl);
                    });
                    break;

                case "L": urlList = urlScan.getUrlList_live();
                    urlList.ForEach(delegate (string url)
                    {
                        // Titles are built from a fixed prefix and the URL from index 11 on, with
                        // no NameTable lookup.
                        string ttl = "24時間生LIVE_20021004_" + url.Substring(11);
                        ttlList.Add(ttl);
                    });
                    break;
            }

            // A new search always starts on the first page.
            slct_top = 0;

            // 10個単位の端数
            int mod = ttlList.Count % 10;

            // The first page holds the list's first entries, labelled with the highest numbers.
            // When the count is not a multiple of ten, this page is the short one, so every later
            // page is full.
            if ( ttlList.Count > 0) //配信日付順 (古い順に上から下) 
            {
                // Precondition: the count is a non-zero multiple of ten. With 20 entries it shows
                // ttlList[0..9], labelled "11 - 20".
                if (mod == 0) { // 端数0のとき 最古の10回を表示する。
                    for (int i = 0; i < 10; i++){
                        checkedListBox.Items.Add(ttlList[i]);
                        checkedListBox.SetItemChecked(i, true);
                    }
                    numTextBox.Text = (ttlList.Count - 9).ToString()
                        + " - " +  ttlList.Count.ToString();
                    
                } else { // 端数0以外 最新側に端数の回を表示し、後を古い順にピックアップ。
                    // Unchecked blank rows pad the top, so the real rows sit at the bottom and
                    // checkBox_mask can cover the blanks.
                    for (int i = 0; i < 10 - mod; i++) {
                        checkedListBox.Items.Add(" ");
                        checkedListBox.SetItemChecked(i, false);
                    }

                    // With 23 entries, mod is 3: rows 7 to 9 get ttlList[0..2], checked.
                    for (int i = 0; i < mod; i++) {
                        checkedListBox.Items.Add(ttlList[i]);
                        checkedListBox.SetItemChecked(10 - mod + i, true);
                    }
                    //件数の表示設定
                    numTextBox.Text = ttlList.Count.ToString();
                    // With 23 entries the label becomes "21 - 23"; with a single leftover row (mod
                    // 1) it is only the count, for example "21".
                    if ((mod - 1) != 0) {
                        numTextBox.Text = (ttlList.Count + 1 - mod).ToString() + " - " + numTextBox.Text;
                    }
                }
                checkBox_mask();
                dwldButton.Select(); // フォーカスをダウンロードボタンへ
                // Download and scrolling are only turned on when the search found something.
                dwld_enable = true; scrl_enable = true;
                toolTip.SetToolTip(this.dwldButton, "バックナンバーのファイルをダウンロードします。");
            }
            in_execution = false;
            Cursor.Current = Cursors.Default;
        }

        //▼ ボタンを押した時の処理("dwButton_Click")
        private void dwButton_Click(object sender, EventArgs e)
        {
            dwScroll_Operation();
        }
        // 押したままだと tick 発生
        private void dwButton_MouseDown(object sender, MouseEventArgs e)
        {
            dwTimer.Start();
        }
        // 放したら tick 停止
        private void dwButton_MouseUp(object sender, MouseEventArgs e)
        {
            dwTimer.Stop();
        }
        // tick イベントで処理
        private void dwTimer_Tick(object sender, EventArgs e)
        {
            dwScroll_Operation();
        }
        
        // ▼ ボタン or ▼ マウスクリック＆ホールド
        private void dwScroll_Operation()
        {
            if (!scrl_enable) return;
            // Stops at the last page: with 23 entries, slct_top moves 0 → 3 → 13, and 13 > 12
            // blocks any further step.
            if (slct_top > ttlList.Count - 11) return;

            checkedListBox.Items.Clear();

            if ( ttlList.Count % 10 == 0) {
                slct_top += 10;
            } else{
                // The first step moves by the short first page's size, so later pages stay aligned
                // on full tens. With 23 entries that step is 3.
                slct_top += slct_top == 0 ? ttlList.Count % 10 : 10;
            }

            // With 23 entries and slct_top 3 the label reads "11-20"; at slct_top 13 it reads
            // "1-10".
            numTextBox.Text = (ttlList.Count - slct_top - 9).ToString()
                + "-" + (ttlList.Count - slct_top).ToString();
            
            // Every page after the first is full, so all ten rows are real and checked.
            for (int i = 0; i < 10; i++){
                checkedListBox.Items.Add(ttlList[slct_top + i]);
                checkedListBox.SetItemChecked(i, true);
            }
            checkBox_mask();
            dwld_enable = true;
        }
                
        //▲ ボタンを押した時の処理("upButton_Click")
        private void upButton_Click(object sender, EventArgs e)
        {
            upScroll_Operation();
        }

        // 押したままだと tick 発生
        private void upButton_MouseDown(object sender, MouseEventArgs e)
        {
            upTimer.Start();
        }
        // 放したら tick 停止
        private void upButton_MouseUp(object sender, MouseEventArgs e)
        {
            upTimer.Stop();
        }
        // tick イベントで処理
        private void upTimer_Tick(object sender, EventArgs e)
        {
            upScroll_Operation();
        }

        // ▲ ボタン or ▲ マウスクリック＆ホールド
        private void upScroll_Operation()
        {
            if (!scrl_enable) return;
            // Already on the first page.
            if (slct_top == 0) return;

            checkedListBox.Items.Clear();

            // rows is the number of real rows on the page being returned to. It is 10 unless that
            // page is the short first page, where it is slct_top itself.
            int rows = slct_top < 10 ? slct_top % 10 : 10 ;

            // Below zero only when returning to the short first page; that case is clamped next.
            slct_top -= 10;

            // From slct_top 3 with 23 entries, the label becomes "21-23" and rows 7 to 9 show
            // ttlList[0..2].
            if (slct_top < 0) {
                slct_top = 0;
                numTextBox.Text = (ttlList.Count - rows + 1).ToString() + "-" + ttlList.Count.ToString();
            } else {
                // Going back from 13 with rows 10 gives slct_top 3, labelled (23-3-9)=11 to
                // (23-3-10+10)=20.
                numTextBox.Text = (ttlList.Count - slct_top - 9).ToString() + "-"
                    + (ttlList.Count - slct_top - 10 + rows).ToString();
            }

            // Rebuilds the first page's padding exactly as the search does, so the mask and the
            // download loop see the same layout.
            if (rows < 10) {
                for (int i = 0; i < 10 - rows; i++) {
                    checkedListBox.Items.Add(" ");
                    checkedListBox.SetItemChecked(i, false);
                }
            }

            for (int i = 0; i < rows; i++) {
                checkedListBox.Items.Add(ttlList[slct_top + i]);
                checkedListBox.SetItemChecked(10 - rows + i, true);
            }
            checkBox_mask();
            scrl_enable = true;
            dwld_enable = true;
        }

        // 配信が終わったレコードを透かす処理
        private void checkBox_mask()
        {
            // Covers the unchecked rows at the top of the page with a white panel. The designer
            // adds mask before the list box, so it draws in front of it.
            mask.Top = checkedListBox.Top;
            mask.Left = checkedListBox.Left;
            // Sized from the unchecked count when the page is built, which then equals the number
            // of blank rows: 3 real rows leave 7 blank rows covered. It is not recalculated when
            // the user unchecks a row.
            mask.Height = checkedListBox.ItemHeight * (10 - checkedListBox.CheckedItems.Count);
        }
        
        // まとめてダウンロード処理呼び出し処理
        private void dwldButton_Click(object sender, EventArgs e)
        {
            // Also blocks a second click while a batch runs, because the flags are cleared just
            // below.
            if (!dwld_enable) return;

            titl_TextBox = "";
            pcst_TextBox = "";
            date_TextBox = "";
            dwld_enable = false; scrl_enable = false;

            for (int i = 0; i < 10; i++){
                // The blank rows hold the same interned " " literal added by the page builders, so
                // the reference comparison matches them.
                if (checkedListBox.Items[i] == (object)" ") {
                    checkedListBox.SetItemChecked(i, false);
                }
            }

            // The temp folder is deleted and recreated for each batch, so downloads start from an
            // empty folder.
            string tempDir = System.IO.Path.GetTempPath() + @"CSTemp\";
            // The code from the first URL supplies the prefix joined to every URL, so one batch
            // always belongs to one show.
            string code = nameTable.GetCode_byURL(urlList[0]);
            string head = nameTable.GetHead_byCode(code);

            if (System.IO.Directory.Exists(tempDir))
            {
                System.IO.Directory.Delete(tempDir, true);
            }
            System.IO.Directory.CreateDirectory(tempDir);

            dl_urlList.Clear();
            dl_fnmList.Clear();
            int n = 0;

            // Builds ten slots matching the page rows, so dl_idx can index the list box and both
            // download lists alike.
            for (int i = 0; i <= 9; i++) {
                if (checkedListBox.GetItemChecked(i)) {
                    int urlIndex = 0;
                    // Finds the first title equal to the row text; urlIndex counts the misses, so
                    // it ends on the matching urlList entry.
                    ttlList.Find(delegate (string ttl) {
                        if (checkedListBox.Items[i].ToString() == ttl) {
                            dl_urlList.Add(head + urlList[urlIndex]);

                            string fName = nameTable.GetFileName_byURL(urlList[urlIndex]);
                            dl_fnmList.Add(tempDir + fName);

                            n += 1;
                            return true;
                        } else {
                            urlIndex += 1;
                            return false;
                        }
                    });
                } else {
                    // Placeholders keep unchecked rows in their slots, and downLoad treats "" as
                    // "nothing to fetch".
                    dl_urlList.Add("");
                    dl_fnmList.Add("");
                }
            }

            // 最新の一つ前(配信日付順)からダウンロード開始
            downLoad();
        }

        // 中止ボタンをクリックした時の処理
        private void stopButton_Click(object sender, EventArgs e)
        {
            // stop_enable is set only while a batch is running.
            if (!stop_enable) return;
            if (downloadClient != null) {
                // Cancelling raises DownloadFileCompleted with Cancelled set, and that handler
                // resets the flags.
                downloadClient.CancelAsync();
                scrl_enable = true;
                checkedListBox.SetSelected(dl_idx, false);
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion 入力フォーム上の操作に対する処理

        private void checkedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {

        }

        #region ************** D&D操作に対する処理 **************
        
        // フォーム上へのドラッグイベント
        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted; anything else leaves the effect at None.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        // フォーム上へのドロップイベント
        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            // D&Dしたファイルの検出
            Activate();
            // Ignored while a search or another drop is still being handled.
            if (in_execution) return; in_execution = true;

            var files = (string[])e.Data.GetData(DataFormats.FileDrop);

            // A first dropped item that is a folder is taken as one: its visible files are taken
            // and any other dropped items are ignored. Otherwise all the dropped paths are used.
            if (System.IO.Directory.Exists(files[0]))
            {
                filenames.Clear();
                var flnames = System.IO.Directory.GetFiles(files[0]);
                foreach (string string_value in flnames)
                {
                    // 隠しファイルはスキップ
                    if ((System.IO.File.GetAttributes(string_value)
                        & System.IO.FileAttributes.Hidden) != System.IO.FileAttributes.Hidden)
                    {
                        filenames.Add(string_value);
                    }
                }
            }
            else
            {
                filenames.Clear();
                foreach (string string_value in files)
                {
                    filenames.Add(string_value);
                }
            }

            // The files are handled in name order, each as a finished download is, until one fails.
            filenames.Sort();
            // A dropped folder with no visible files ends here.
            if (filenames.Count == 0) { in_execution = false; return; }

            titl_TextBox = "";
            pcst_TextBox = "";
            date_TextBox = "";

            foreach (string filename in filenames)
            {
                // Short-circuit order: a file that fails the checks is not converted, and the loop
                // stops at the first failure. Converted files are moved, not copied, into
                // dwldFolder.
                if (!textBox_Operation(filename) || !convert_Operation(filename, dwldFolder)) break;
            }

            in_execution = false;
        }
        #endregion

        #region ************* [ファイルを操作する処理] *************
        // [ファイル▼]ボタンをクリック
        private void slctButton_Click(object sender, EventArgs e)
        {
            titl_TextBox = "";
            pcst_TextBox = "";
            date_TextBox = "";

            string downLoads;
            // Looks first for Downloads beside the Documents folder, then for a localized
            // downloads folder inside Documents, and falls back to the Desktop.
            string dwlDir = System.IO.Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            string mydwlDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (System.IO.Directory.Exists(dwlDir + @"\Downloads"))
            {
                downLoads = dwlDir + @"\Downloads";
            }
            else if (System.IO.Directory.Exists(mydwlDir + @"\マイ ダウンロード"))
            {
                downLoads = mydwlDir + @"\マイ ダウンロード";
            }
            else
            {
                downLoads = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }

            openFileDialog.InitialDirectory = downLoads;
            openFileDialog.Title = "バックナンバーファイルの選択";
            openFileDialog.FileName = "";
            openFileDialog.Filter = "MP3ファイル (*.mp3)|*.mp3";
            openFileDialog.Multiselect = true;

            // Cancelling the dialog leaves the filename list and the fields untouched.
            if (openFileDialog.ShowDialog(this) != DialogResult.OK) return;
            
            filenames.Clear();
            var files = openFileDialog.FileNames;
            foreach (string string_value in files)
            {
                filenames.Add(string_value);
            }

            filenames.Sort();
            
            // Same order and stop-at-first-failure rule as the drop handler.
            foreach (string filename in filenames)
            {
                if (!textBox_Operation(filename) || !convert_Operation(filename, dwldFolder)) break;
            }
            in_execution = false;
        }
        #endregion [ファイルを操作する処理] 

        /// <summary>
        /// Null between downloads; downLoad creates it on demand and attaches the progress and
        /// completion handlers once per instance.
        /// </summary>
        private System.Net.WebClient downloadClient;
        // ダウンロード
        private void downLoad()
        {
            // Turns on Stop for the whole batch; the completion handler turns it off when the
            // batch ends.
            stop_enable = true;
            progressBar1.Maximum = 100;
            // After a success the completion handler sets this to null, so each later download
            // gets a fresh client with its handlers.
            if (downloadClient == null)
            {
                downloadClient = new System.Net.WebClient();
                downloadClient.DownloadProgressChanged +=
                    new System.Net.DownloadProgressChangedEventHandler(
                        downloadClient_DownloadProgressChanged);
                downloadClient.DownloadFileCompleted +=
                    new System.ComponentModel.AsyncCompletedEventHandler(
                        downloadClient_DownloadFileCompleted);
            }

            //　チェックが付いたものでURLが登録されているデータのうち最も行数の多い行の添え字
            // ダウンロードが終わるごとに一つ前のデータに添え字を振り直しダウンロードする。
            for (int i = 9; i >= 0; i--) {
                // Precondition: dwldButton_Click has filled all ten slots. When every slot is "",
                // dl_idx keeps its old value and the check below ends the batch.
                if (dl_urlList[i] != "") {
                    dl_idx = i;
                    break;
                }
            }
            //ダウンロードが終わったらリターンする。
            if (dl_urlList[dl_idx] == "")
            {
                // Nothing left to fetch: only scrolling is turned back on.
                scrl_enable = true;
                checkedListBox.SetSelected(dl_idx, false);
                return;
            }

            System.Uri uri = new System.Uri(dl_urlList[dl_idx]);

            // Highlights the row being fetched.
            checkedListBox.SetSelected(dl_idx, true);

            //非同期でのファイルのダウンロードを開始
            downloadClient.DownloadFileAsync(uri, dl_fnmList[dl_idx]);
        }

        // ダウンロード中に状態が変化
        private void downloadClient_DownloadProgressChanged(
            object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // The bar's maximum is 100, matching the percentage.
            progressBar1.Value = e.ProgressPercentage;
        }

        // ダウンロードが完了した時や、キャンセルされた時
        private void downloadClient_DownloadFileCompleted(
            object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // A cancel keeps the client and leaves the row checked, so Download can restart the
            // batch.
            if (e.Cancelled){
                progressBar1.Value = 0;
                MessageBox.Show("キャンセルされました。",Title);
                stop_enable = false; srch_enable = true;
                scrl_enable = true; dwld_enable = true;
                return;
            }

            // On failure the row is unchecked and the batch stops; pressing Download again resumes
            // with the rows still checked.
            if (e.Error != null){
                progressBar1.Value = 0;
                MessageBox.Show("番組のファイルがサーバー上に見つかりません。",e.Error.Message);
                stop_enable = false; srch_enable = true;
                scrl_enable = true; dwld_enable = true;
                checkedListBox.SetItemChecked(dl_idx, false);
                return;
            }

            // The next downLoad call builds a new client.
            downloadClient = null;

            // The downloaded temp file goes through the same checks and tagging as a dropped file,
            // and any failure stops the batch.
            if (!textBox_Operation(dl_fnmList[dl_idx])){
                stop_enable = false; srch_enable = true;
                scrl_enable = true; dwld_enable = true;
                progressBar1.Value = 0;
                return;
            }

            if (!convert_Operation(dl_fnmList[dl_idx], dwldFolder)){
                stop_enable = false; srch_enable = true;
                scrl_enable = true; dwld_enable = true;
                progressBar1.Value = 0;
                return;
            }

            // The finished row's check is what ends the batch once all rows are unchecked.
            checkedListBox.SetItemChecked(dl_idx, false);
            progressBar1.Value = 0;

            // Counts only checked rows, so rows the user left unchecked do not hold the batch
            // open.
            if (checkedListBox.CheckedItems.Count == 0) {
                stop_enable = false; srch_enable = true;
                scrl_enable = true; dwld_enable = true;
                Cursor.Current = Cursors.Default;
                // Download stays off after a completed batch until a search or a page change turns
                // it back on.
                dwld_enable = false;
                checkedListBox.SetSelected(dl_idx, false);
                MessageBox.Show("ダウンロードが完了しました。", Title,
                    MessageBoxButtons.OK, MessageBoxIcon.Information ); 
            } else {
                checkedListBox.SetItemChecked(dl_idx, false);
                // ダウンロードが終わったもののダウンロードリンク先の記憶を削除
                dl_urlList[dl_idx] = "";
                // Clearing the slot makes the search below and in downLoad skip this row.
                dl_fnmList[dl_idx] = "";

                downloadClient = null;

                // 次ダウンロードアイテムの取得
                // When no slot is left (a row checked during the batch has none), dl_idx stays on
                // the cleared slot and downLoad ends the batch.
                for (int i = 9; i >= 0; i--) {
                    if (dl_urlList[i] != "") {
                        dl_idx = i;
                        break;
                    }
                }

                // Chains the next fetch from the completion event, so only one download runs at a
                // time.
                downLoad();
            }
        }

        /// <summary>
        /// Checks a file and loads the fields convert_Operation needs: the show name, the date, the
        /// reading and the artwork. It returns false after showing an error when the file is not
        /// usable.
        /// </summary>
        private bool textBox_Operation(string path)
        {
            titl_TextBox = System.IO.Path.GetFileName(path);
            // Artwork images are looked up in an ArtWork folder next to the executable.
            string path_bs = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "ArtWork");
            pctFile = null;
            
            if (System.IO.Path.GetExtension(path).ToLower() != ".mp3")
            {
                MessageBox.Show("ファイル形式がMP3ではありません。"
                    , Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            string fileNameroot = System.IO.Path.GetFileNameWithoutExtension(path).ToLower();

            // The name must end in "_", 8 digits, "_" and one or two digits; for example
            // "abc_20030405_1" or "abc_20030405_12". The check runs on the lowercased name.
            if (!System.Text.RegularExpressions.Regex.IsMatch(fileNameroot, @".*_\d\d\d\d\d\d\d\d_\d$") 
             && !System.Text.RegularExpressions.Regex.IsMatch(fileNameroot, @".*_\d\d\d\d\d\d\d\d_\d\d$"))
            {
                MessageBox.Show("ファイル名がフォーマットに合っていません。\nID名,日付,末尾 (例：voynich_20030405_1) を確認してください。"
                    , Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Takes the text before the first underscore: "abc_20030405_1" gives "abc".
            string idTxt = fileNameroot.Remove(fileNameroot.IndexOf("_"));
            if (idTxt == "photo")
            {
                idTxt = "Photo";
            }

            // The show name is cleared when the id changes; it is set again from the title lookup
            // just below.
            if (idTxt != idName) pcst_TextBox = "";
            idName = idTxt;
            
            // The 8 characters after the first underscore: "abc_20030405_1" gives "20030405".
            string numTxt = fileNameroot.Substring(fileNameroot.IndexOf("_") + 1).Remove(8);
            // This id and date pair is looked up under "live", the code the search uses for that
            // delivery.
            if (idTxt == "tokuban" && numTxt == "20021004")
            {
                idTxt = "live";
            }
            NameTable nmTbl = new NameTable();
            string ttlTxt = nmTbl.GetTitle_byCode(idTxt, numTxt, "1");
            // The show name is the title with its last 13 characters dropped; it is empty for
            // shorter titles.
            pcst_TextBox = ttlTxt.Length >= 13 ? ttlTxt.Remove(ttlTxt.Length - 13) : "";
            // "20030405" becomes "2003/04/05".
            date_TextBox = numTxt.Remove(4) + "/" + numTxt.Substring(4, 2) + "/" + numTxt.Substring(6);
            phonetic = nmTbl.GetPhonetic_byCode(idTxt, numTxt);
            
            // Checked after the fields are filled, so a failing file still leaves them changed.
            if (ttlTxt == "")
            {
                MessageBox.Show("ファイル名に対応するタイトルが有りません。", Title,
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Reads the file's current tags to see whether it already carries a picture.
            var tgCheck = new ID3.ID3Tags(path);
            List<string> pctOldFiles;

            // Delivery type "F" always takes artwork from the ArtWork folder; other types only
            // need it when the MP3 has no embedded picture.
            if (nmTbl.GetDelivery_byCode(idTxt) == "F")
            {
                pctOldFiles = new System.Collections.Generic.List<string>(System.IO.Directory.GetFiles(path_bs));
                bool pctxst = false;
                pctFile = null; //pctFileにファイル形式も含めたパス
                pctOldFiles.Find(delegate (string xpt)
                {
                    // Once a match is found, later files return true so Find stops.
                    if (pctxst) return true;

                    string tx = System.IO.Path.GetExtension(xpt).ToLower();
                    if (tx != ".jpg" && tx != ".jpe" && tx != ".jpeg"
                        && tx != ".jfif" && tx != ".png" && tx != ".gif")
                    {
                        return false;
                    }

                    string rt = System.IO.Path.GetFileNameWithoutExtension(xpt);
                    // The image's base name is used as a regular expression anchored at the start
                    // or at the end of the show name; the first image in folder order that matches
                    // is taken.
                    if (System.Text.RegularExpressions.Regex.IsMatch(System.IO.Path.GetFileNameWithoutExtension(pcst_TextBox), @"^" + rt)
                    || System.Text.RegularExpressions.Regex.IsMatch(System.IO.Path.GetFileNameWithoutExtension(pcst_TextBox), rt + @"$"))
                    {
                        pctFile = xpt;
                        pctxst = true;
                    }
                    return pctxst;

                });
                // A required image that cannot be found rejects the file.
                if (!pctxst)
                {
                    MessageBox.Show(pcst_TextBox + " の画像ファイルが有りません。", Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else if (!tgCheck.HasPicture)
            {
                // Same search as for type "F", run only because the MP3 carries no picture of its
                // own.
                pctOldFiles = new System.Collections.Generic.List<string>(System.IO.Directory.GetFiles(path_bs));
                bool pctxst = false;
                pctFile = null; //pctFileにファイル形式も含めたパス
                pctOldFiles.Find(delegate (string xpt)
                {
                    if (pctxst) return true;

                    string tx = System.IO.Path.GetExtension(xpt).ToLower();
                    if (tx != ".jpg" && tx != ".jpe" && tx != ".jpeg"
                        && tx != ".jfif" && tx != ".png" && tx != ".gif")
                    {
                        return false;
                    }

                    string rt = System.IO.Path.GetFileNameWithoutExtension(xpt);
                    if (System.Text.RegularExpressions.Regex.IsMatch(System.IO.Path.GetFileNameWithoutExtension(pcst_TextBox), @"^" + rt)
                    || System.Text.RegularExpressions.Regex.IsMatch(System.IO.Path.GetFileNameWithoutExtension(pcst_TextBox), rt + @"$"))
                    {
                        pctFile = xpt;
                        pctxst = true;
                    }
                    return pctxst;

                });
                if (!pctxst)
                {
                    MessageBox.Show(pcst_TextBox + " の画像ファイルが有りません。", Title,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            // When the MP3 already has a picture and the type is not "F", pctFile stays null and
            // the existing picture is kept.
            return true;
        }

        // 「処理の変更（日付の年修正、album項目に記録）＆出力」
        private bool convert_Operation(string fName, string outDir)
        {
            // Rewrites the ID3 tags from the fields set by textBox_Operation, then moves the file
            // to outDir under the new title name, replacing any file with the same name.
            string numTxt;
            string ttlDate = date_TextBox.Replace("/", "");
            string date = "T00:00:00Z";
            // For show "Show" and date 2003/04/05 the base name is "Show_20030405".
            string ttlName = pcst_TextBox + "_" + ttlDate;

            // 末尾数に応じて日付を修正
            if (System.Text.RegularExpressions.Regex.IsMatch(titl_TextBox.ToLower(), @".*_\d\d\d\d\d\d\d\d_[2-9].mp3$"))
            {
                // For "x_20030405_2.mp3", numTxt is "2": the time becomes T00:02:00Z and the name
                // gets "_2". A suffix of 1 matches neither branch, so the time stays midnight and
                // no suffix is added.
                numTxt = titl_TextBox.Substring(titl_TextBox.Length - 5, 1);
                date = "T00:0" + numTxt + ":00Z";
                ttlName = ttlName + "_" + numTxt;
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(titl_TextBox.ToLower(), @".*_\d\d\d\d\d\d\d\d_\d\d.mp3$"))
            {
                if (titl_TextBox == "tokuban") titl_TextBox = "Live";
                // For "x_20030405_12.mp3", the two characters before ".mp3" are "12", giving
                // T00:12:00Z and the suffix "_12".
                numTxt = titl_TextBox.Substring(titl_TextBox.Length - 6, 2);
                date = "T00:" + numTxt + ":00Z";
                ttlName = ttlName + "_" + numTxt;
            }

            // Tags are written into fName itself, before the move.
            var tgFile = new ID3.ID3Tags(fName);

            tgFile.TitleName = ttlName;
            // An empty artist gets a fixed default; an existing artist is kept.
            if (tgFile.ArtistName == "")
                tgFile.ArtistName = "talnora";

            if (tgFile.AlbumName != pcst_TextBox)
                tgFile.AlbumName = pcst_TextBox;

            // The sort title is the title with the show name swapped for its reading; the album
            // sort is the reading itself.
            if (phonetic != "")
                tgFile.TitleSort = ttlName.Replace(pcst_TextBox, phonetic);
            
            if (phonetic != "")
                tgFile.AlbumSort = phonetic;

            tgFile.GenreName = "Podcast"; // ジャンルに「Podcast」と指定する
            // Date 2003/04/05 with suffix 2 gives "2003-04-05T00:02:00Z", and the year tag "2003".
            tgFile.DateTime = date_TextBox.Replace("/", "-") + date; //年月日を丸めたものにする
            tgFile.YearCode = date_TextBox.Remove(4);

            tgFile.Podcast = true;

            NameTable nmTbl = new NameTable();
            // The ID and URL tags are looked up with idName, the id of the file checked last.
            tgFile.IdString = nmTbl.GetID_byCode(idName, titl_TextBox);
            tgFile.UrlString = nmTbl.GetURL_byCode(idName);
            // 画像を設定する
            if (pctFile != null)
            {
                string ext = System.IO.Path.GetExtension(pctFile).ToLower();
                // PNG and GIF files are both marked PNG; every other extension is marked JPG.
                tgFile.PictType = ext == ".png" || ext == ".gif" ? "PNG" : "JPG";
                    
                try
                {
                    // A load failure ends the method before any tag is written.
                    tgFile.PictImage = System.Drawing.Image.FromFile(pctFile);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("画像ファイル '" + System.IO.Path.GetFileName(pctFile) + "' が読めません。" 
                        + ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                tgFile.SetPicture = true;
            }

            // The tags are written before the move, so a failed move leaves the file retagged in
            // its old place.
            tgFile.WriteTag();
            
            // ファイルの出力
            try
            {
                // Deleting first lets Move replace a file of the same name, since File.Move does
                // not overwrite.
                if (System.IO.File.Exists(outDir + @"\" + ttlName + System.IO.Path.GetExtension(fName)))
                {
                    System.IO.File.Delete(outDir + @"\" + ttlName + System.IO.Path.GetExtension(fName));
                }
                // Target: outDir\ + title name + original extension, for example
                // "Show_20030405_2.mp3".
                System.IO.File.Move(fName, outDir + @"\" + ttlName + System.IO.Path.GetExtension(fName));
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens the help PDF named after the product in the startup folder; any failure to start
        /// it shows an error instead.
        /// </summary>
        private void MainForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start
                    (Application.StartupPath + @"\" + Application.ProductName + ".pdf");
            }
            catch
            {
                MessageBox.Show("Acrobatファイルが開けません。", Title, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }

    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for drag-and-drop and the common dialogs
        /// this form uses.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
