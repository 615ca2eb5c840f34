/*
 * Reads an MP3 file's current tag to report whether it has a picture and what its artist and album
 * are, then rewrites its ID3v2 tag from the property values. The constructor only keeps the path
 * and reads those three values; every other property starts null until the caller sets it.
 * WriteTag reopens the file and forces an ID3v2.4 tag. It writes each non-null text property to
 * its frame, replaces the podcast flag and, when SetPicture is true, the cover picture, then
 * saves.
 */
using System;
using System.Drawing.Imaging;
using System.IO;

namespace ID3
{
    /// <summary>
    /// MP3ファイルのID3v2タグを読み書きする。タグの処理は TagLibSharp に任せる。
    /// </summary>
    public class ID3Tags
    {
        /// <summary>
        /// The file is not held open between the constructor and WriteTag; WriteTag reopens it from
        /// this path.
        /// </summary>
        private string path;

        public bool HasPicture { get; private set; }
        public string ArtistName { get; set; }
        public string AlbumName { get; set; }
        public string TitleName { get; set; }
        public string TitleSort { get; set; }
        public string AlbumSort { get; set; }
        public string GenreName { get; set; }
        /// <summary>リリース日時 (例：2003-04-05T00:03:00Z)</summary>
        public string DateTime { get; set; }
        public string YearCode { get; set; }
        public bool Podcast { get; set; }
        /// <summary>Podcast ID</summary>
        public string IdString { get; set; }
        /// <summary>Podcast フィード</summary>
        public string UrlString { get; set; }
        /// <summary>"JPG" または "PNG"</summary>
        public string PictType { get; set; }
        public System.Drawing.Image PictImage { get; set; }
        public bool SetPicture { get; set; }

        public ID3Tags(string path)
        {
            this.path = path;
            using (var file = TagLib.File.Create(path))
            {
                HasPicture = file.Tag.Pictures.Length > 0;
                // A missing performer or album becomes "", and SetText writes "" rather than
                // skipping it, so WriteTag stores empty TPE1 or TALB frames unless the caller sets
                // these.
                ArtistName = file.Tag.FirstPerformer ?? "";
                AlbumName = file.Tag.Album ?? "";
            }
        }

        public void WriteTag()
        {
            using (var file = TagLib.File.Create(path))
            {
                // Passing true creates an ID3v2 tag when the file has none, so the cast always has
                // a tag to work on.
                var tag = (TagLib.Id3v2.Tag)file.GetTag(TagLib.TagTypes.Id3v2, true);
                tag.Version = 4;
                SetText(tag, "TIT2", TitleName);
                SetText(tag, "TPE1", ArtistName);
                SetText(tag, "TALB", AlbumName);
                SetText(tag, "TSOT", TitleSort);
                SetText(tag, "TSOA", AlbumSort);
                SetText(tag, "TCON", GenreName);
                SetText(tag, "TDRL", DateTime);
                SetText(tag, "TYER", YearCode);
                SetText(tag, "TGID", IdString);
                SetText(tag, "WFED", UrlString);

                // PCST is removed before it is conditionally added, so clearing Podcast deletes
                // the flag and setting it twice never leaves two frames.
                tag.RemoveFrames("PCST");
                if (Podcast)
                {
                    tag.AddFrame(new TagLib.Id3v2.UnknownFrame("PCST", new TagLib.ByteVector(new byte[4])));
                }

                if (SetPicture)
                {
                    // Only the exact text "PNG" selects PNG; "png", null or anything else saves as
                    // JPEG.
                    bool png = PictType == "PNG";
                    var stream = new MemoryStream();
                    // PictImage must be non-null whenever SetPicture is true; the image is
                    // re-encoded here rather than copied from its source bytes.
                    PictImage.Save(stream, png ? ImageFormat.Png : ImageFormat.Jpeg);
                    // Every existing APIC frame is dropped, whatever its picture type, so the file
                    // ends with the single front cover added below.
                    tag.RemoveFrames("APIC");
                    tag.AddFrame(new TagLib.Id3v2.AttachmentFrame
                    {
                        Type = TagLib.PictureType.FrontCover,
                        MimeType = png ? "image/png" : "image/jpeg",
                        Data = new TagLib.ByteVector(stream.ToArray())
                    });
                }
                file.Save();
            }
        }

        // 値の無い項目は書き換えない
        private static void SetText(TagLib.Id3v2.Tag tag, string frame, string text)
        {
            // A null leaves any existing frame untouched, while an empty string overwrites it with
            // empty text.
            if (text != null) tag.SetTextFrame(frame, text);
        }
    }
}
