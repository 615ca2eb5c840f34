/*
 * Holds a fixed table of programmes keyed by short codes, and converts between the forms an
 * episode can take: an archive URL in one of several layouts, a code, a display title, a reading
 * and a file name. The constructor fills four parallel lists row by row, so one index links a
 * delivery letter, a code, a title and a reading. Every table lookup finds the first matching code
 * or title and reads the other lists at that index. URL handling tests a series of regular
 * expressions in a fixed order, and the gogo case calls GetDate_byNum to turn an episode number
 * into a date. The base, ID and feed URL methods use their own switches rather than the table.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace JalneRia
{
	/// <summary>
	/// The lists are written only by the constructor and no method changes them later, so every
	/// instance answers every lookup the same way.
	/// </summary>
	public class NameTable
	{
		/// <summary>
		/// Parallel lists: entry i of delivery, codeName, titleName and phoneTic describe the same
		/// programme, so rows must always be added to all four together, as the entry delegate
		/// does.
		/// </summary>
		List<string> delivery=new List<string>();
		List<string> codeName=new List<string>();
		List<string> titleName=new List<string>();
		List<string> phoneTic=new List<string>();
		List<string> idString=new List<string>();
		List<string> urlString=new List<string>();

		// タグにわかりやすい名前を指定するためのディレクトリ
		// Tag名=7桁コード,ディレクトリ名,よみ
		delegate void Action(string s1,string s2,string s3,string s4);
		public NameTable()
		{
			// Appends one row across all four lists at once, which keeps their indices aligned;
			// the Action used here is the four-string delegate declared in this class, not
			// System.Action.
			Action entry = delegate(string type, string code, string title, string phone)
			{
				delivery.Add(type);
				codeName.Add(code);
				titleName.Add(title);
				phoneTic.Add(phone);
			};
			entry("H","voynich","ヴォイニッチの科学書","ヴぉいにっちのかがくしょ");
entry("H","avenue","talnora Tech Avenue","talnora Tech Avenue");
entry("H","muncolo","むんころ","");
entry("H","shinpa","劇団新波！ラジオドラマ","げきだんしんぱ!らじおどらま");
entry("H","gosuisen","ごすいせん","");
entry("H","haikara","魂系創作料理＆酒　ダイニング　ハイカラ通り","たましいけいそうさくりょうり＆さけ　ダイニング　ハイカラどおり");
entry("H","apple","Appleるんるん","");
entry("H","otodashi","オトダシ","おとだし");
// Rows of empty strings are real entries: each takes an index and counts towards Count, and an
// empty code or title lookup matches the first of them and returns an empty result.
entry("","","","");
entry("H","kitaguni","雪国雑話","ゆきぐにざつわ");
entry("H","doudemo","どぉ～でもいいNEWS","");
entry("H","trend","トレンドウォッチ","");
entry("H","alpaca","アルパカ通信","アルパカつうしん");
entry("H","othersid","The other side journal","");
entry("H","new","あたらしものウォッチ","");
entry("H","netrepor","ナマダシ","ナマダシ");
entry("","","","");
entry("H","sports","くりらじスポーツ","");
entry("H","shiya","深夜の遠吼え","しんやのとおぼえ");
entry("H","tokuban","特番","とくばん");
entry("H","music","みゅ～じくん！","");
entry("H","lucies","ルーシーズのエイトビートノット","");
entry("H","tanaka","田中健の独立しよう！","たなかけんのどくりつしよう!");
entry("H","hensei","くりらじ編成会議","くりらじへんせいかいぎ");
entry("","","","");
entry("J","meka2","サイクリングPodcast新番組","サイクリングPodcastしんばんぐみ");
entry("J","meka1","talnora　サイクルメカニクル","");
entry("J","manma","お届け！まんま亭","おとどけ！まんまてい");
entry("J","blitzen","BLITZEN PODCAST","");
entry("J","bnews","Bicycle News","");
entry("J","shimano","Shimano Road To The Dream","");
entry("J","kondo","Massas Channel","");
entry("J","bjroom","BJの部屋","BJのへや");
entry("","","","");
entry("J","garapa","ガラパチャンネル","");
entry("J","vuelta","くりらじワールドサイクリングニュース","");
entry("J","ueno","遙かなるシャンゼリゼを目指して","はるかなるしゃんぜりぜをめざして");
entry("J","jtour","J-Tour Podcast","");
entry("J","miyata-s","Team MIYATA Podcast","");
entry("J","beginne","サイクルロードレースを１０倍楽しく見る方法","さいくるろーどれーすを１０ばいたのしくみるほうほう");
entry("","","","");
entry("H","gyokaku","yanmaの「行革侍が行く」","yanmaの「ぎょうかくざむらいがいく」");
entry("H","2dlove","関西二次元らばーず","かんさいにじげんらばーず");
entry("H","mental","メンタるんるん","");
entry("H","voi-book","ヴォイニッチの書棚","ヴぉいにっちのしょだな");
entry("H","bjnews","正樹＆ＢＪのウイークリーＢＪニュース","まさき＆ＢＪのうぃーくりーＢＪにゅーす");
entry("H","vp","ViewPoint","");
entry("H","jouken","情熱工房見聞録","じょうねつこうぼうけんぶんろく");
entry("H","netrback","週刊netreport","しゅうかんnetreport");
entry("","","","");
entry("H","special","Cycling Podcastツールドフランス スペシャル","");
entry("H","karato","新鮮！！　しものせき唐戸市場","しんせん!!しものせきからといちば");
entry("H","shouwa","懐かしの昭和","なつかしのしょうわ");
entry("H","Photo","Photo shoot","");
entry("H","creators","Creators Clip クリクリ","");
entry("H","mfwn","music file What's new","");
entry("H","cycle","くりらじサイクルくるくる★","くりらじサイクルくるくる");
entry("H","hiromin","教えてひろみん！暮らしにまつわるお金の話","おしえてひろみん!くらしにまつわるおかねのはなし");
entry("","","","");
entry("H","b21","bicycle21","");
entry("H","gensyoku","関西原色図鑑","かんさいげんしょくずかん");
entry("H","car","くるまでポン！リターンズ","");
entry("H","jahjah","JAH☆JAH RADIO","JAH JAH RADIO");
entry("H","amadio","am@dion","");
entry("H","tech","くりらじテクノロジーニュース","");
entry("H","reveil","サイクリングカフェ・レベイユマタン","");
entry("H","skype","Skype Podcast","");
entry("","","","");
entry("H","psysad","あほでも受かる？？？初級シスアド講座","あほでもうかる？？？しょきゅうしすあどこうざ");
entry("H","kobe","KOBE H'S BAR","");
entry("H","hime","いちひめ、にたろう、さんおねぇ～","");
entry("H","guda","ぐだぐだぁ","");
entry("H","kangae","只今、考え中。","ただいま、かんがえちゅう");
entry("H","afer","アフィリエイトdeど～ん","");
entry("H","gfs","Geisha_Fujiyama_Sukiyaki","");
entry("H","devnote","Developer's note","");
entry("","","","");
entry("H","female","おんなのこだもんっ","");
entry("H","free","Free Talk","");
entry("H","entam","えんた♪も","えんたも");
entry("H","rool","タイガー森のハッキンロール","たいがーもりのはっきんろーる");
entry("H","nport","ヌポルト","");
entry("H","vote","the投票！","theとうひょう!");
entry("H","tora","ビジネスモデルの虎","びじねすもでるのとら");
entry("H","manga","BJのマンガ道","BJのまんがみち");
entry("","","","");
entry("H","dragon","タイガー森の洋楽ん","たいがーもりのようがくん");
entry("H","mj","ＢＪのミッドナイトジャパ～ン","");
entry("H","onko","くりらじ温故知新","くりらじおんこちしん");
entry("H","tv","てれピー","");
entry("H","tiptack","恋のチップタック","こいのちっぷたっく");
entry("H","cnn","CNNみたいなぁ～","");
entry("H","obio","くりらじ週刊新製品","くりらじしゅうかんしんせいひん");
entry("H","space","くりらじスペースチャンネル","");
entry("","","","");
entry("H","enta","エンタメの目玉","");
entry("H","mowton","Mowton","");
entry("H","udauda","BJのうだうだと～く","");
entry("H","kattoke","悩むなら買っとけ！","なやむならかっとけ!");
entry("H","ksd","NeoKSD","");
entry("H","five","That's 5inch","");
entry("H","xp","Click L@b-XP","");
entry("H","koizumi","頑張れ小泉君","がんばれこいずみくん");
entry("","","","");
entry("G","gogo","午後おやラジオ","ごごおやラジオ");
entry("T","ture","ころんのつれづれ","");
entry("L","live","24時間生LIVE","");
// The code voi shares its title with voynich, so GetCode_byTitle on that title returns voynich,
// the first match.
entry("F","voi","ヴォイニッチの科学書","ヴぉいにっちのかがくしょ");
		}

		public int Count
		{
			// Includes the blank separator rows, since they are stored like any other entry.
			get { return titleName.Count; }
		}

		public string GetTitle_byNum(int i)
		{
			// An index at or past the end gives an empty string, as does a blank row; a negative
			// index is not caught, and the list indexer throws.
			if (i >= titleName.Count ) return "";
			return titleName[i];
		}

		public string GetCode_byTitle(string title)
		{
			int i = 0;
			bool b = false;
			// Find stops at the first element for which the delegate returns true, so i ends as
			// the one-based position of the first match; when nothing matches, i just equals the
			// list length, which is why b and not i decides the result.
			titleName.Find(delegate(string s)
			{
				i++;
				if (s == title) { b = true; }
				return (b);
			});
			if (!b) return "";
			// For the title むんころ, i ends at 3 and codeName[2] gives muncolo.
			return (codeName[i-1]);
		}

		/// <summary>
		/// Tries each archive pattern in order and returns the result of the first that matches;
		/// the patterns are not anchored and the unescaped dot matches any character, so any
		/// substring can decide. For example, alpaca_20050901_1.mp3 gives alpaca, and an unmatched
		/// URL gives an empty string.
		/// </summary>
		public string GetCode_byURL(string url)
		{
			// 2005/09/12までのバックナンバー
			if (Regex.IsMatch((url), @"(?i)_\d\d\d\d\d\d\d\d_\d.mp3"))
				return url.Remove(url.IndexOf("_"));
			// 2005/09/13以降のバックナンバー
			if (Regex.IsMatch((url), @"(?i)\d\d\d\d\d\d\d\d/.*\d.mp3"))
			{
				// For 20051001/alpaca1.mp3 the file name is alpaca1.mp3, and cutting from one
				// character before the last dot drops the single episode digit and the extension,
				// leaving alpaca.
				string fname = url.Substring(url.LastIndexOf("/")+1);
				return fname.Remove(fname.LastIndexOf(".")-1);
			}
			// 2004/06/20までのバックナンバー ココから↓
			if (Regex.IsMatch((url), @"(?i)_\d\d\d\d\d\d\d\d.mp3"))
				return url.Remove(url.LastIndexOf("_"));
			// 2004/06/27以降のバックナンバー
			if (Regex.IsMatch((url), @"(?i)\d\d\d\d\d\d\d\d/.*\d.ra"))
			{
				string fname = url.Substring(url.LastIndexOf("/") + 1);
				// Removing the last four characters drops one digit plus .ra, so
				// 20040701/alpaca1.ra gives alpaca.
				return fname.Remove(fname.Length - 4);
			}
			// 午後おやラジオ
			if (Regex.IsMatch((url), @"(?i)mp3/\d\d\d.mp3"))
				return "gogo";
			// ころんのつれづれ
			if (Regex.IsMatch((url), @"(?i)ture/\d\d\d\d\d\d.mp3"))
				return "ture";
			// 特別番組
			if (Regex.IsMatch((url), @"24h/tokuban\d.mp3")
				|| Regex.IsMatch((url), @"24h/tokuban\d\d.mp3"))
				return "tokuban";

			else return "";
		}

		/// <summary>
		/// Builds the name an episode is saved under, mostly as code_yyyyMMdd_n plus extension,
		/// checking patterns in the same order as GetCode_byURL; an unmatched URL gives an empty
		/// string. The first rule returns the last path segment unchanged.
		/// </summary>
		public string GetFileName_byURL(string url)
		{
			// 2005/10/12までのバックナンバー
			if (Regex.IsMatch((url), @"(?i)_\d\d\d\d\d\d\d\d_\d.mp3"))
				return (url.Substring(url.LastIndexOf("/") + 1));
			// 2005/09/13以降のバックナンバー
			if (Regex.IsMatch((url), @"(?i)\d\d\d\d\d\d\d\d/.*\d.mp3"))
			{
				// folder is everything before the last slash, so 20051001/alpaca1.mp3 gives folder
				// 20051001 and stem alpaca, and appending the last five characters yields
				// alpaca_20051001_1.mp3; with more path segments, folder would carry them too.
				string folder = url.Remove(url.LastIndexOf("/"));
				string fname = url.Substring(url.LastIndexOf("/") + 1);
				fname = fname.Remove(fname.LastIndexOf(".") - 1);
				fname += "_" + folder + "_" + url.Substring(url.Length - 5);
				return (fname);
			}
			// 2004/06/20までのバックナンバー ココから↓
			if (Regex.IsMatch((url), @"(?i)_\d\d\d\d\d\d\d\d.mp3"))
			{
				// alpaca_20040601.mp3 becomes alpaca_20040601_1.mp3, with the suffix _1 inserted
				// before the extension.
				string stem = url.Remove(url.LastIndexOf("."));
				return (stem+"_1"+ url.Substring(url.LastIndexOf(".")));
			}
			// 2004/06/27以降のバックナンバー
			if (Regex.IsMatch((url), @"(?i)\d\d\d\d\d\d\d\d/.*\d.ra"))
			{
				string folder = url.Remove(url.LastIndexOf("/"));
				string fname = url.Substring(url.LastIndexOf("/") + 1);
				fname = fname.Remove(fname.Length -4);
				// 20040701/alpaca1.ra gives alpaca_20040701_1.ra; the last four characters keep
				// both the digit and the .ra extension.
				fname += "_" + folder + "_" + url.Substring(url.Length - 4);
				return (fname);
			}
			// 午後おやラジオ
			if (Regex.IsMatch((url), @"(?i)mp3/\d\d\d.mp3"))
			{
				// A fresh NameTable is built only to reach GetDate_byNum, which reads none of the
				// lists.
				NameTable table = new NameTable();
				// Substring(4, 3) takes the three characters after a leading mp3/, so mp3/045.mp3
				// looks up number 45, giving 20011203 and then gogo_20011203_1.mp3; a number
				// outside the table gives gogo__1.mp3.
				string date = table.GetDate_byNum(url.Substring(4, 3));
				return ("gogo_"+date+"_1.mp3");
			}
			// ころんのつれづれ
			if (Regex.IsMatch((url), @"(?i)ture/\d\d\d\d\d\d.mp3"))
			{
				// The six digits after the last slash are read as yyMMdd and prefixed with 20, so
				// ture/050101.mp3 becomes ture_20050101_1.mp3.
				string date = "20"+url.Substring(url.LastIndexOf("/") + 1, 6);
				return ("ture_" + date + "_1.mp3");
			}

			// 特別番組
			if (Regex.IsMatch((url), @"24h/tokuban\d.mp3")
				|| Regex.IsMatch((url), @"24h/tokuban\d\d.mp3"))
					return ("tokuban_20021004_" + url.Substring(11));

			else return "";
		}

		/// <summary>
		/// Returns the delivery letter of the first row whose code matches, using the same
		/// one-based counting as GetCode_byTitle; meka1 gives J, and an unknown code gives an empty
		/// string, as does an empty code, which matches a blank row.
		/// </summary>
		public string GetDelivery_byCode(string code)
		{
			int i = 0;
			bool b = false;
			codeName.Find(delegate(string s)
			{
				i++;
				if (s == code) { b = true; }
				return (b);
			});
			if (!b) return "";
			return (delivery[i - 1]);
		}

		/// <summary>
		/// Joins the title, an underscore, the date with slashes removed, then _xtnd unless xtnd is
		/// 1, then .mp3. For alpaca, 20040620 and 2 this gives アルパカ通信_20040620_2.mp3, and with xtnd
		/// 1 it gives アルパカ通信_20040620.mp3. An unknown code gives an empty string.
		/// </summary>
		public string GetTitle_byCode(string code, string date, string xtnd)
		{
			//タイトル
			int i = 0;
			bool b = false;
			//メカニクルのタグの振り分けをする
			if(code=="meka")
			{
				// The meka branch needs date as eight digits in yyyyMMdd form: 20090930 becomes
				// 2009/09/30 and maps to meka1, while 20091001 maps to meka2; a shorter or
				// non-date string makes Substring or Parse throw.
				string date_str=date.Remove(4)+"/"+date.Substring(4,2)+"/"+date.Substring(6);
				//09/10/01以降のものは「サイクリングPodcast新番組」に向ける
				if(DateTime.Parse(date_str)<DateTime.Parse("2009/10/01")){
					code="meka1";
				}else{
					code="meka2";
				}
			}
			
			codeName.Find(delegate(string s)
			{
				i++;
				if (s == code) { b = true; }
				return (b);
			});
			if (!b) return "";
			return (titleName[i - 1] + "_" + date.Replace("/", "") + (xtnd == "1" ? "" : "_" + xtnd)+".mp3");
		}

		/// <summary>
		/// Returns the reading for a code, with the same meka redirect by date; many rows have an
		/// empty reading, so an empty result alone does not show that the code is unknown.
		/// </summary>
		public string GetPhonetic_byCode(string code, string date)
		{
			int i = 0;
			bool b = false;
			//メカニクルのタグの振り分けをする
			if(code=="meka"){
				// The same eight-digit date rule as in GetTitle_byCode applies here.
				string date_str=date.Remove(4)+"/"+date.Substring(4,2)+"/"+date.Substring(6);
				//09/10/01以降のものは「サイクリングPodcast新番組」に向ける
				if(DateTime.Parse(date_str)<DateTime.Parse("2009/10/01")){
					code="meka1";
				}else{
					code="meka2";
				}				
			}
	
			codeName.Find(delegate(string s)
			{
				i++;
				if (s == code) { b = true; }
				return (b);
			});
			if (!b) return "";
			return (phoneTic[i - 1]);
		}

		/// <summary>
		/// Maps a code to a base URL by its own switch, independent of the table; any other code,
		/// including an unknown or empty one, falls to the default host.
		/// </summary>
		public string GetHead_byCode(string code)
		{
			switch (code)
			{
				case "mfwn": return "http://podcast-host.example/podcast/mfwn/";
				case "tanaka": return "http://podcast-host.example/podcast/tanaka/";
				case "jahjah": return "http://podcast-host.example/podcast/cgi/mp3merge.mp3?jahjah/";
				case "alpaca": return "http://podcast-host.example/podcast/cgi/mp3merge.mp3?alpaca/";
				case "kangae": return "http://mirror-host.example/podcast/";
				case "gogo": return "http://studio-host.example/";
				case "ture": return "http://studio-host.example/";
				case "live": return "http://www.station-host.example/24h/";
				case "voi": return "http://station-host.example/febe/u72e9mhc_voynich_";
				default: return "http://www.station-host.example/";
			}
		}

		/// <summary>
		/// For mfwn, tanaka and jahjah fName is ignored, while alpaca and voi append it to their
		/// prefix.
		/// </summary>
		public string GetID_byCode(string code, string fName)
		{
			switch (code)
			{
				case "mfwn": return "http://podcast-host.example/podcast/mfwn/";
				case "tanaka": return "http://podcast-host.example/podcast/tanaka/";
				case "jahjah": return "http://podcast-host.example/podcast/cgi/mp3merge.mp3?jahjah/";
				case "alpaca": return "http://podcast-host.example/podcast/cgi/mp3merge.mp3?alpaca/" + fName;
				case "voi": return "http://station-host.example/febe/u72e9mhc_voynich_"  + fName;
				// kitaguni_20001116_1.mp3 yields the folder 20001116 and the path
				// 20001116/kitaguni_20001116_1.mp3 on the default host; with no underscore the
				// first eight characters are used, and too few characters after that point makes
				// Substring throw.
				default: return "http://www.station-host.example/" + fName.Substring(fName.IndexOf("_")+1,8) + "/" + fName;
			}
		}

		/// <summary>
		/// The listed codes get an empty string, voi points to a feed on another host, vuelta uses
		/// the host without the www prefix, and every other code gets rss/code.xml on the default
		/// host.
		/// </summary>
		public string GetURL_byCode(string code)
		{
			switch (code)
			{
				case "voi-book": return "";
				case "netrepor": return "";
				case "gyokaku": return "";
				case "psysad": return "";
				case "bjroom": return "";
				case "kondo": return "";
				case "voi": return "http://www.febe.jp/podcast/brilavel/voynich_u72e9mhc.xml";
				case "vuelta": return "http://station-host.example/rss/" + code + ".xml";
				default: return "http://www.station-host.example/rss/" + code + ".xml";
			}
		}

		public string GetDate_byNum(string num)
		{
			// Indexed by episode number minus one, starting at number 1; numbers with no date hold
			// a dash, which is returned unchanged.
			string[] buckNo = { // 番号とファイル名の対応表(00/11/14第１回)
				"20001116", //kitaguni_20001116.mp3
				"20001120", //kitaguni_20001120_2.mp3 自由研究
				"20001127", //kitaguni_20001127.mp3
				"20001204", //kitaguni_20001204.mp3
				"20001211", //doudeo_20001211.mp3
				"20001219", //doude_20001219.mp3
				"20001228", //doudeo_20001228.mp3
				"20010107", //doudeo_20010107.mp3
				"20010112", //doudeo_20010112.mp3
				"20010126", //doudeo_20010126.mp3
				"20010202", //doudeo_20010202.mp3
				"20010210", //trend_20010210.mp3
				"20010217", //trend_20010217.mp3
				"20010302", //trend_20010302.mp3
				"20010309", //trend_20010309.mp3
				"20010316", //trend_20010316.mp3
				"20010323", //trend_20010323.mp3
				"20010330", //trend_20010330.mp3
				"20010406", //trend_20010406.mp3
				"20010413", //trend_20010413.mp3
				"20010420", //alpaca_20010420.mp3
				"20010427", //alpaca_20010427.mp3
				"20010512", //alpaca_20010512.mp3
				"20010519", //alpaca_20010519.mp3
				"20010526", //alpaca_20010526.mp3
				"20010602", //alpaca_20010602.mp3
				"20010609", //alpaca_20010609.mp3
				"20010616", //alpaca_20010616.mp3
				"20010623", //alpaca_20010623.mp3
				"20010630", //alpaca_20010630.mp3
				"-","-","-","-","-","-","-","-","-","-","-","-",
				 "20011119",//alpaca_20011119.mp3  移動
				 "-",
				 "20011203",//alpaca_20011203.mp3 
				 "20011210",//alpaca_20011210.mp3 
				 "20011216",//alpaca_20011216.mp3 特別企画 池袋訪問  もつなべ編
				 "20011228",//alpaca_20011228_24h.mp3 年末年始企画第1回 24時間企画
				 "20020111",//alpaca_20020111.mp3 深夜特別企画 「新春オナラバーチャレンジ」
				 "20020119", //alpaca_20020119.mp3
				 "20020203",// alpaca_20020203.mp3
				 "20020220",//alpaca_20020220.mp3
				 "20020225", //alpaca_20020225.mp3
				 "20020302", //alpaca_20020302.mp3
				 "20020321", //alpaca_20020321.mp3
				 "20020324", //alpaca_20020324.mp3
				 "20020401", //alpaca_20020401.mp3
				"20020423", //alpaca_20020423.mp3
				 "20020427", // alpaca_20020427.mp3
				 "20020506", // alpaca_20020506.mp3
				 "20020512", // alpaca_20020512.mp3
				 "20020523", //alpaca_20020523.mp3
				 "20020605", // alpaca_20020605.mp3
				 "20020619", // alpaca_20020619.mp3
				 "20020708", // alpaca_20020708.mp3
				 "20020728",// alpaca_20020728.mp3
				 "20020810", // alpaca_20020810.mp3
				 "20020824", // alpaca_20020824.mp3
				 "20020911", //alpaca_20020911.mp3
				 "20021002", //alpaca_20021002.mp3
				 "20021012", //alpaca_20021012.mp3
				 "20021019", //alpaca_20021019.mp3 
				 "20021103",//alpaca_20021103.mp3 
				 "20021212",//alpaca_20021212.mp3 
				 "20021216",//alpaca_20021216.mp3 
				 "20021226",//alpaca_20021226.mp3 
				 "20030111",//alpaca_20030111.mp3 
				 "20030222",//alpaca_20030222.mp3 
				 "20030305",//alpaca_20030305.mp3 
				 "20030315",//alpaca_20030315.mp3 
				"20030329",//alpaca_20030329.mp3 
				 "20030426",//alpaca_20030426.mp3 
				 "20030524",//alpaca_20030524.mp3 
				 "20030607", //alpaca_20030607.mp3
				 "20030628", //alpaca_20030628.mp3
				 "20030726",//alpaca_20030726.mp3 
				 "20030831",//alpaca_20030831.mp3 
				 "20030913",//alpaca_20030913.mp3 
				 "20031013",//alpaca_20031013.mp3
				 "20031103",//alpaca_20031103.mp3 
				 "20031119",//alpaca_20031119.mp3 
				 "20031204",//alpaca_20031204.mp3
				 "20031213", //alpaca_20031213.mp3
				 "20040112", // alpaca_20040112.mp3
				 "20040114", //alpaca_20040114.mp3
				"20040214",//alpaca_20040214.mp3
				 "20040314",//alpaca_20040314.mp3
				 "20040321",//alpaca_20040321.mp3
				 "20040329",//alpaca_20040329.mp3
				 "20040418",//alpaca_20040418.mp3
				 "20040428",//alpaca_20040428.mp3
				"20040505",//alpaca_20040505.mp3
				 "20040524",//alpaca_20040524.mp3
				 "20040607", //alpaca_20040607.mp3
				"20040620", // alpaca_20040620.mp3
		};

	int numint;
	// TryParse accepts leading zeros, so 045 becomes 45; a non-number, 0, or anything past the end
	// gives an empty string. Number 1 returns 20001116 and number 43 returns 20011119.
	bool b = int.TryParse(num, out numint);
	if (b && numint >= 1 && numint <= buckNo.Length) return (buckNo[numint-1]);
	else return "";
	}
	}
}
