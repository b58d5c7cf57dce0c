// The viewer's shared state (one instance): the host's and the viewer's window handles, versions,
// start mode and run state, the task queue and viewer form, the evidence DataSet, proxy and login
// values sent by the host, the company and year, and the background download bookkeeping.
using System;
using System.Collections.Generic;
using Evnevo.VM1EX.SyohyoData;
using Evnevo.VM1EX.UControl;

namespace Evnevo.VM1EX
{
    public class CData
    {
        private static readonly CData _instance = new CData();

        private CData()
        {
            DsSyohyo = new DsSyohyo();
            Ma1APVersion = "";
            ProxyHost = ProxyPort = ProxyUserId = ProxyPassword = "";
            UserId = Password = "";
            BgToken = "";
            DownloadedUuids = new HashSet<string>();
            RequestingUuids = new HashSet<string>();
            dicThumbImage = new Dictionary<string, UcImage>();
        }

        public static CData Instance
        {
            get { return _instance; }
        }

        // MA1・ビューワ
        public IntPtr HandleMa1 { get; set; }
        public IntPtr HandleViewer { get; set; }
        public short ViewerVersion { get; set; }
        public short Ma1IFVersion { get; set; }
        public string Ma1APVersion { get; set; }
        public E_START_MODE StartMode { get; set; }
        public E_RUN_STATUS RunStatus { get; set; }
        public CTask Task { get; set; }
        public FSyohyoView Viewer { get; set; }
        public DsSyohyo DsSyohyo { get; set; }

        // 表示設定
        public bool Gearing { get; set; }
        public bool AutoPaste { get; set; }
        public int ThumbSizeRitu { get; set; }
        public int SyohyoSizeRitu { get; set; }

        // プロキシ・認証
        public bool ProxyUse { get; set; }
        public bool ProxyIEProxy { get; set; }
        public string ProxyHost { get; set; }
        public string ProxyPort { get; set; }
        public string ProxyUserId { get; set; }
        public string ProxyPassword { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }

        // 連携情報
        public long Uni_c_code { get; set; }
        public Guid NendoGuid { get; set; }

        // バックグラウンド取得
        public string BgToken { get; set; }
        public long BgUserUniCd { get; set; }
        public bool Downloading { get; set; }
        public bool EndRequested { get; set; }
        public int DownloadImgCount { get; set; }
        public HashSet<string> DownloadedUuids { get; private set; }
        public HashSet<string> RequestingUuids { get; private set; }

        // 画面
        public DsSyohyo.DaImageRow ClickedImage { get; set; }
        public Dictionary<string, UcImage> dicThumbImage { get; set; }
    }
}
