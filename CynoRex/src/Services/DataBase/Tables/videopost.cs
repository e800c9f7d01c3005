/*
 * Defines the sqlite-net table videopost, keyed on videopostid. Each row holds one video's thread
 * and post ids, file name, local paths, text-held bytes, a flag and text dates.
 */
namespace CynoRex.Services.DataBase.Tables
{
    using SQLite;

    public class videopost
    {
        /// <summary>
        /// The attribute applies across the blank line, and the key is set by the caller.
        /// </summary>
        [PrimaryKey]

        public int videopostid { get; set; }

        [MaxLength(20)]
        public int threadid { get; set; }

        public int postid { get; set; }

        public string videofilename { get; set; }

        /// <summary>
        /// Video and thumbnail bytes are held as strings here, not in blob columns.
        /// </summary>
        public string videobytes { get; set; }

        public string videothumbnailImagelocalpath { get; set; }

        public string videothumbnailbytes { get; set; }

        public string videofulllocalpath { get; set; }

        /// <summary>
        /// flag is saved as integer 0 or 1.
        /// </summary>
        public bool flag { get; set; }

        public string createddate { get; set; }

        public string refreshdatetime { get; set; }
    }
}
