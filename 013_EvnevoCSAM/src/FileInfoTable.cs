namespace Evnevo.CSAM
{
    public class FileInfoTable
    {
        //Key
        public string szPartitionKey;

        //Row
        public string szRowKey;

        //タイムスタンプ
        public string szTimestamp;

        //szSplitFilesCount
        public string szSplitFilesCount;

        //商品情報
        public string szProductInfo;

        //名前
        public string szName;

        //タイプ
        public string szType;

        //アイコン画像
        public string szIconImage;

        //Kamoku
        public string szKshCode;

        // Kamoku Id
        public string szKshId;

        //データ識別ID
        public string szDataId;

        //会社ID
        public string szCompany;

        //データ保存日
        public string szFileDate;

        //データ保存時間
        public string szFileTime;

        //ＸＭＬファイル情報
        public string szFileInfo;

        //データ削除フラグ
        public string szDeleteFlg;

        //ＸＭＬファイルサイ
        public string szFileSize;

        //セリアルナンバー
        public string szSerialNo;

        //データ作成時のエラー
        public bool bFileError;
    }
}
