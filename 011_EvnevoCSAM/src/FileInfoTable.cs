/*
 * Holds one row read from a table that records stored backup files. Every column is kept as a
 * string, including the split-file count, file size, date, time and delete flag, so callers must
 * parse these values themselves.
 */
namespace Evnevo.CSAM
{
    /// <summary>
    /// ファイル情報(テーブル読み込み用)
    /// </summary>
    public class FileInfoTable
    {
        public string szPartitionKey;
        public string szRowKey;
        public string szTimestamp;
        public string szSplitFilesCount;
        public string szProductInfo;
        public string szName;
        public string szType;
        public string szIconImage;
        public string szKshCode;
        public string szKshId;
        public string szDataId;
        public string szCompany;
        public string szFileDate;
        public string szFileTime;
        public string szFileInfo;
        public string szDeleteFlg;
        public string szFileSize;
        public string szSerialNo;
    }
}
