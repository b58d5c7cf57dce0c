using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Evnevo.CSAM
{
    #region States
    [ComVisible(true)]
    public struct StSearchShop
    {
        /// <summary>
        /// 対象ショップ指定
        /// </summary>
        public long	iShopEDPNo;
        /// <summary>
        /// 最終同期日時
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string StartDate;
    }

    /// <summary>
    /// 取引先種別情報
    /// </summary>
    [ComVisible(true)]
    public struct StUrgDnpy
    {
        /// <summary>
        /// 対象ショップ指定
        /// </summary>
        public long iShopEDPNo;
        /// <summary>
        /// 登録日
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string CreateDay;
        /// <summary>
        /// 登録時間
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string CreateTime;
        /// <summary>
        /// 納品伝票日
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string UrgDnpyDay;
        /// <summary>
        /// 納品伝票時間
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string UrgDnpyTime;
        /// <summary>
        /// 基幹納品伝票No
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string cDnpyNo;
        /// <summary>
        /// 発注納品区分
        /// </summary>
        public int iUrgDnpyKb;
        /// <summary>
        /// 発注者
        /// </summary>
        public int iAkdnSht;
        /// <summary>
        /// 引当担当者
        /// </summary>
        public long iAkdnTaiouEDPNo;
        /// <summary>
        /// 入荷予定
        /// </summary>
        public long iHssYoteiDay;
        /// <summary>
        /// 納品税抜き合計
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal mZnkTaxTtl;
        /// <summary>
        /// 課税税抜き合計
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal mZkmTaxTtl;
        /// <summary>
        /// 納品税込み合計
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal mZnkTtl;
        /// <summary>
        /// 課税税込み合計
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal mZkmTtl;
        /// <summary>
        /// 課税対象外金額合計
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal mZeigaiTtl;
        /// <summary>
        /// 課税合計
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal mTtlKngk;
        /// <summary>
        /// 明細行数
        /// </summary>
        public int iMsGyouSu;
        /// <summary>
        /// 請求予定
        /// </summary>
        public long iSkyYoteiDay;
        /// <summary>
        /// 但し書き
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Tekiyo;
        /// <summary>
        /// 明細
        /// </summary>
        public StUrgDnpyMs[] listMs;
        /// <summary>
        /// 請求取引先
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string TkskID;	  // 取引先コード
        /// <summary>
        /// 納品先
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string HssskID;	// 発送先ID
    }
    /// <summary>
    /// 取引先明細情報
    /// </summary>
    [ComVisible(true)]
    public struct StUrgDnpyMs
    {
        /// <summary>
        /// 発注納品明細区分
        /// </summary>
        public int iUrgMsKb;
        /// <summary>
        /// 倉庫マスタREFNo
        /// </summary>
        public long iSoukoEDPNo;
        /// <summary>
        /// 入荷済数
        /// </summary>
        public int iHssZumi;
        /// <summary>
        /// 商品コード
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string ShhnID;
        /// <summary>
        /// 基幹商品コード
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string cKikkKtbn;
        /// <summary>
        /// 発注色
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string cColor;
        /// <summary>
        /// 発注サイズ
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string cSize;
        /// <summary>
        /// 納品本数入数
        /// </summary>
        public int iHnbIriSu;
        /// <summary>
        /// 発注箱数
        /// </summary>
        public int iHakoSu;
        /// <summary>
        /// 数量
        /// </summary>
        public int mSry;
        /// <summary>
        /// 数量単位
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string cSryTani;
        /// <summary>
        /// 単価
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal mTnk;
        /// <summary>
        /// 原単価
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal mGntnk;
        /// <summary>
        /// 適用税率区分コード
        /// </summary>
        public int iTaxRateKbCd;
        /// <summary>
        /// 課税区分
        /// </summary>
        public int iTaxKb;
        /// <summary>
        /// 簡易課税事業区分
        /// </summary>
        public int iKaniTaxJgyKb;
        /// <summary>
        /// 納品税抜き金額
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal mZnkTaxYn;
        /// <summary>
        /// 課税抜き金額
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal mZkmTaxYn;
        /// <summary>
        /// 課税税込み金額
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal mChsTaxYn;
        /// <summary>
        /// 納品金額
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)]
        public decimal mKngk;
        /// <summary>
        /// 商品名称
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string cShhnNm;
    }

    /// <summary>
    /// 実在庫照会結果
    /// </summary>
    [ComVisible(true)]
    public struct StShhn
    {
        /// <summary>ショップEDPNo</summary>
        public long		iShopEDPNo;
        /// <summary>商品コード</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	ShhnID;
        /// <summary>商品名称</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cShhnNm;
        /// <summary>最終更新日時</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	OrderDateTime;
    }

    [ComVisible(true)]
    public struct StShop
    {
        /// <summary>ショップEDPNo</summary>
        public long		iShopEDPNo;
        /// <summary>EC識別No</summary>
        public int		iECNo;
        /// <summary>ショップ名</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cShopNm;
        /// <summary>シリアル番号</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cServiceSerial;
        /// <summary>ログインID</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cAuthID;
        /// <summary>ログインパスワード</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cAuthPass;
        /// <summary>最終同期時刻</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	dLastSyncedTime;
        /// <summary>(VB時代の遺産)利用開始日</summary>
        public long dStartDate;
        /// <summary>取引先区分</summary>
        public int iToriKb;
        /// <summary>ダウンロード件数</summary>
        public int iDnpyCnt;
        /// <summary>店舗が保持する独自情報1/WOWMAのみ</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string cDkjKmk1;
        /// <summary>店舗が保持する独自情報2/WOWMAのみ</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string cDkjKmk2;
        /// <summary>エラーリスト</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	ErrorList;
        /// <summary>パスワード変更フラグ/WOWMAのみ</summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool		IsChangedPass;
    }

    // 名称表示用構造体
    [ComVisible(true)]
    public struct StTksk
    {
        /// <summary>ショップEDPNo</summary>
        public long		iShopEDPNo;
        /// <summary> ゲストフラグ </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool		Guest;
        /// <summary> 注文者Ｉｄ </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	TkskID;
        /// <summary> 氏名 </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cTkskNm;
        /// <summary> 電話番号 </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cTkskTel;
        /// <summary> メールアドレス </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cTkskMail;
        /// <summary> 郵便番号 </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cTkskYubin;
        /// <summary> 住所 </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cTkskAddress1;
        /// <summary> 無番地 </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cTkskAddress2;
        /// <summary> 納品書コメント </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cDnpyNo;
    }

    [ComVisible(true)]
    public struct StHsssk
    {
        /// <summary>ショップEDPNo</summary>
        public long		iShopEDPNo;
        /// <summary> 発送先Ｉｄ </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	HssskID;
        /// <summary> 氏名 </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cHssskNm;
        /// <summary> 連絡先電話番号 </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cHssskTel;
        /// <summary> 郵便番号 </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cHssskYubin;
        /// <summary> 住所 </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cHssskAddress1;
        /// <summary> 番地以降 </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string	cHssskAddress2;
    }
    #endregion
}
