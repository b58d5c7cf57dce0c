/*
 * Handles the inter-process messages that reach the viewer process. Each message carries an id and
 * a pointer to unmanaged data. Action switches on the id while holding a static lock. It copies
 * the marshalled structures out of msg.data, updates the shared CData singleton, drives the
 * FSyohyoView form through DoAction, and answers the peer window cData.HandleMa1 with CCom.SendMsg
 * or a status message. Web work follows the same order each time: authenticate, call the
 * downloader, then DeAuth or Term in a finally block. When the Auth helper fails, it reports the
 * error and shuts the application down. Key codes forwarded by SEND_KEYS become viewer actions in
 * DoKeyAction, and GetCachedNendo supplies the company and year folders used by the STORE and GET
 * cases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;

using Evnevo.VCAM;
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.Model;
using Evnevo.VCAM.Web.Param;
using Evnevo.VCAM.Web.Result;

namespace Evnevo.VM1EX
{
    /// <summary>
    /// Turns one received MSG into changes to CData and actions on the viewer form. Every public
    /// entry point works on the single form reference captured in the constructor.
    /// </summary>
    public class CViewerAction
    {
        /// <summary>
        /// The constructor copies this reference from CData.Instance.Viewer once. A later change to
        /// CData.Instance.Viewer is not seen by an existing instance, so create the instance only
        /// after the viewer has been assigned there.
        /// </summary>
        FSyohyoView _viewer = null;
        public CViewerAction()
        {
            _viewer = CData.Instance.Viewer;
        }


        /// <summary>
        /// The whole switch runs inside lock(_lockObj), and that object is static, so messages
        /// handled by any instance are processed one at a time. Web calls, such as downloads, hold
        /// the lock until they finish. Every exception is caught at the bottom, logged, and
        /// swallowed, so the caller never sees a failure. Cases that return early leave the lock
        /// through the lock statement as usual.
        /// </summary>
        public void Action(MSG msg)
        {
            lock (_lockObj)
            {

                // Starts as success, so a case that makes no web call keeps a success value in the
                // later _ret checks.
                KCAMErrCode _ret = KCAMErrCode.AUTHERR_NONE;
                // The readable name of the id is used only as a prefix in the log lines.
                string msgName = CCom.GetMsgIDName((int)msg.id);

                CLog log = CLog.Instance;
                // A new downloader is created for each message, so its token and its KcErrCode and
                // KcErrMessage values belong to this call only. The one exception is
                // TIMER_DOWNLOAD, which copies the token into cData.BgToken so it can be reused.
                CImageDownloader dload = new CImageDownloader();
                CData cData = CData.Instance;

                try
                {
                    switch (msg.id)
                    {
                        /// <summary>起動通知</summary>
                        case (int)EV_ID.START:
                            // Startup needs no data. The handler logs the message and reports
                            // StartOk to the peer.
                            log.Out($"[ACT ]{msgName}");
                            CCom.SendMsgStatus(EV_STATUS.StartOk, "起動処理完了");
                            break;
                        // The buffer holds one DT_NOTICE_SWK_HEAD followed by ShohyoKeyCount
                        // DT_NOTICE_SWK_ITEM records packed back to back. The head has to be read
                        // first because its count decides how many items follow.
                        case (int)EV_ID.NOTICE_SWK_MOVE:
                            {
                                Guid[] arSyohyoKey;
                                List<DT_NOTICE_SWK_ITEM> swks = new List<DT_NOTICE_SWK_ITEM>();
                                DT_NOTICE_SWK_HEAD head = new DT_NOTICE_SWK_HEAD();
                                // This PtrToStructure overload fills an existing object, so the
                                // target type must be a class with a defined layout. A struct
                                // target would throw.
                                Marshal.PtrToStructure(msg.data, head);
                                arSyohyoKey = new Guid[head.ShohyoKeyCount];

                                // Each item's offset is the head size plus the item size times the
                                // index. For example, with a 40-byte head and 24-byte items, items
                                // 0, 1 and 2 sit at offsets 40, 64 and 88. A count of 0 reads
                                // nothing and leaves both collections empty.
                                int size_head = Marshal.SizeOf(typeof(DT_NOTICE_SWK_HEAD));
                                int size_item = Marshal.SizeOf(typeof(DT_NOTICE_SWK_ITEM));
                                int i;
                                for (i = 0; i < (int)head.ShohyoKeyCount; i++)
                                {
                                    DT_NOTICE_SWK_ITEM item = new DT_NOTICE_SWK_ITEM();
                                    Marshal.PtrToStructure(IntPtr.Add(msg.data, size_head + (size_item * i)), item);
                                    swks.Add(item);
                                    arSyohyoKey[i] = new Guid(item.ShohyoKey);
                                }

                                string dbg = $"[ACT ]{msgName} : SwkSerNo={head.SwkSerNo}, Result={head.Result}, isEdit={head.isEdit}, denno={head.denno}, ShohyoKeyCount={head.ShohyoKeyCount}";
                                log.Out(dbg);
                                // The viewer gets a two-element object array, with the header at
                                // index 0 and the item list at index 1. Keep that order if either
                                // side changes.
                                object obj = new object[]
                                    {
                                        head, swks
                                    };
                                _viewer.DoAction(E_ACTION.MOVE_SELECT, obj);
                                break;
                            }
                        /// <summary>終了指示</summary>
                        /// <remarks>VM2 自動取込用</remarks>
                        case (int)EV_ID.REQ_END:
                            {
                                log.Out($"[ACT ]{msgName}");

                                // The reply is unconditional. It always sends NOTICE_END with
                                // Result 1, reason code 0 and an empty reason to HandleMa1,
                                // without checking any state first.
                                var retobj = new DT_NOTICE_END_JUDGE
                                {
                                    Result = 1,
                                    RiyuCode = 0,
                                    Riyu = string.Empty
                                };
                                CCom.SendMsg(cData.HandleMa1, (int)EV_ID.NOTICE_END, retobj);

                                break;
                            }
                        /// <summary>アプリケーション終了** </summary>
                        case (int)EV_ID.SHUTDOWN:
                            // After logging, the handler passes control to ApplicationExit. That
                            // method stops the download timer, tells the peer END, ends the task,
                            // and asks WinForms to exit.
                            log.Out($"[ACT ]{msgName}");
                            ApplicationExit();
                            break;
                        /// <summary>キー入力</summary>
                        case (int)EV_ID.SEND_KEYS:
                            {
                                // The structure carries one integer that is cast straight to the
                                // Keys flags enum. Modifier bits stay in the value, and
                                // DoKeyAction separates them from the key code.
                                DT_SEND_KEYS head = new DT_SEND_KEYS();
                                Marshal.PtrToStructure(msg.data, head);
                                Keys keys = (Keys)head.keys;

                                string keysStr = CCom.GetKeysString(keys);
                                log.Out($"[ACT ]{msgName}:{keysStr}");
                                DoKeyAction(keys);
                            }
                            break;
                        /// <summary>連携情報通知</summary>
                        case (int)EV_ID.NOTICE_LINK_INFO:
                            {
                                // This is the main evidence-link flow. It reads the header and
                                // keys, refreshes the local evidence data, clears the attachment
                                // folder, and authenticates. It then requests invoices, downloads
                                // the first batch, releases the session, starts the background
                                // timer, and finally sends the journal and evidence bundle
                                // REQ_SEND_AUTO_SWK to the peer.
                                log.Out($"[ACT ]{msgName}");

                                // フィードバック取得
                                EvidenceImageEx[] eviexs = null;

                                // The head is read first because ShohyoKeyCount sizes the key
                                // array. The company code and year GUID in the head are also
                                // copied into CData before any download call runs.
                                DT_NOTICE_LINK_INFO_HEAD head = new DT_NOTICE_LINK_INFO_HEAD();
                                Marshal.PtrToStructure(msg.data, head);

                                // マルチ時は受けた証憑のドック識別区分が入ってくる
                                // グループIDは入ってこない
                                // ここで保持しているグループIDとは異なる値が入る可能性がある
                                cData.Uni_c_code = head.Uni_c_code;
                                // Converting the byte array to a Guid needs exactly 16 bytes. The
                                // result is stored in CData and is also passed directly to
                                // DoDownloadPatternEx below.
                                cData.NendoGuid = new Guid(head.NendoGuid);
                                Guid[] syohyokeys = new Guid[head.ShohyoKeyCount];

                                // The items use the same packed layout as NOTICE_SWK_MOVE. Item i
                                // starts at the head size plus the item size times i, and only its
                                // ShohyoKey is kept.
                                int size_head = Marshal.SizeOf(typeof(DT_NOTICE_LINK_INFO_HEAD));
                                int size_item = Marshal.SizeOf(typeof(DT_NOTICE_LINK_INFO_ITEM));
                                for (int i = 0; i < head.ShohyoKeyCount; i++)
                                {
                                    DT_NOTICE_LINK_INFO_ITEM item = new DT_NOTICE_LINK_INFO_ITEM();
                                    Marshal.PtrToStructure(IntPtr.Add(msg.data, size_head + (size_item * i)), item);
                                    syohyokeys[i] = new Guid(item.ShohyoKey);
                                }

                                ///Webから時時データ取得
                                dload.GetSyohyoData(cData.DsSyohyo);

                                // 添付フォルダ 前回データ削除
                                CCom.DeleteDirectory(Path.Combine(dload.GetDownloadPath(dload.GetDownloadBasePath()), CComDef.C_DOWNLOAD_ATTACH_PATH));

                                // This flag stays false unless Auth succeeds. The finally block
                                // reads it, so the download timer starts only after a successful
                                // Auth. DeAuth runs on every path, including early return and
                                // exceptions.
                                var isStartDischarge = false;
                                try
                                {
                                    isStartDischarge = Auth(dload);
                                    if (isStartDischarge == false)
                                    {
                                        // Auth has already shown the error and called
                                        // ApplicationExit. The finally block still runs DeAuth,
                                        // and no REQ_SEND_AUTO_SWK is sent.
                                        return;
                                    }

                                    // フィードバック要求
                                    bool existMultipleIntegrated;
                                    int feedbackShiwakeCount;

                                    // A failed invoice request is only logged and does not stop
                                    // the flow. _ret is overwritten by the download call on the
                                    // next step, and its two out values are used only in the
                                    // success log line.
                                    _ret = dload.DoRequireInvoice(out existMultipleIntegrated, out feedbackShiwakeCount);
                                    if (_ret != KCAMErrCode.AUTHERR_NONE)
                                    {
                                        log.Out($"\t[RequireInvoice error]{dload.KcErrCode}:{dload.KcErrMessage}");
                                    }
                                    else
                                    {
                                        log.Out($"\t[RequireInvoice success]count={feedbackShiwakeCount}");
                                    }

                                    // Pattern PTN1 downloads the received keys into the viewer.
                                    // The initial number of files comes from the FirstGetFileCount
                                    // setting. The result check below reads dload.KcErrCode
                                    // instead of the _ret value returned here.
                                    _ret = dload.DoDownloadPatternEx(E_DOWN_PATTERN.PTN1, cData.NendoGuid, syohyokeys, _viewer, Evnevo.VM1EX.Properties.Settings.Default.FirstGetFileCount, out eviexs);
                                }
                                finally
                                {
                                    // The session is released before the timer starts. When the
                                    // flag is set, the background download ticks begin only after
                                    // this foreground session has ended.
                                    dload.DeAuth();

                                    if (isStartDischarge)
                                    {
                                        _viewer.StartDownloadTimerStart();
                                    }
                                }

                                //【KDL-15441】証憑ダウンロードタスクの0件時のメッセージ表示対応
                                //DtSvcDLEviListDataクラスがWebで作り直されている事。
                                //set DT_SVC_DL_EVILIST {"Result":0}
                                //のResult値が0（正常終了）ならば証憑は登録されている。
                                //証憑が0件ではない時は20073 が返却されるが
                                //これは 最終更新日時以降に登録された伝票が0件である事を伝えるリターンコード（伝票コピー機能でよく返却される）
                                //のため、正常系（証憑0件も含む）として扱う事で本対応完了。
                                if (dload.KcErrCode == KCAMErrCode.AUTHERR_NONE || (int)dload.KcErrCode == 20073)
                                {
                                    // The viewer is told to show its first page before the bundle
                                    // is built. This happens even when the download returned no
                                    // evidence.
                                    _viewer.DoAction(E_ACTION.INIT_SHOW);
                                    // SwkCount starts at 0. If eviexs is null or empty, the bundle
                                    // is still sent, with a count of 0 and five empty lists.
                                    DT_REQ_SEND_AUTO_SWK_HEAD shiwakeHead = new DT_REQ_SEND_AUTO_SWK_HEAD
                                    {
                                        SwkCount = 0
                                    };
                                    // These five lists are parallel. Index k in each one describes
                                    // the same journal entry, in the order the entries are visited
                                    // below. Append to all of them together, or entries will be
                                    // paired with the wrong keys.
                                    List<DT_REQ_SEND_AUTO_SWK_KEY_COUNT> shiwakeHeadKeyCount = new List<DT_REQ_SEND_AUTO_SWK_KEY_COUNT>();
                                    List<DT_REQ_SEND_AUTO_SWK_KEY[]> shiwakeHeadKey = new List<DT_REQ_SEND_AUTO_SWK_KEY[]>();
                                    List<DT_REQ_SEND_AUTO_SWK_NO_COUNT> shiwakeHeadNoCount = new List<DT_REQ_SEND_AUTO_SWK_NO_COUNT>();
                                    List<DT_REQ_SEND_AUTO_SWK_NO[]> shiwakeHeadNo = new List<DT_REQ_SEND_AUTO_SWK_NO[]>();
                                    List<DT_REQ_SEND_AUTO_SWK_ITEM> shiwakeItem = new List<DT_REQ_SEND_AUTO_SWK_ITEM>();
                                    if (eviexs != null && eviexs.Count() > 0)
                                    {
                                        // 一度すべての結合情報を取得し、
                                        // PDFを末尾で検索し、存在する場合は該当頁数分を事前END=1のみとする
                                        // 新規追加：2024/2/9
                                        List<PDF_JOIN_GROUP> pdfJoinGroups = new List<PDF_JOIN_GROUP>();
                                        // The array grows by one with Array.Resize for each kept
                                        // entry, so newEviexs keeps the input order of eviexs.
                                        EvidenceImageEx[] newEviexs = new EvidenceImageEx[0];
                                        foreach (EvidenceImageEx inE in eviexs)
                                        {
                                            // PDFの場合
                                            if (inE.PdfSentoEviNo != "")
                                            {
                                                PDF_JOIN_GROUP newJoin = new PDF_JOIN_GROUP
                                                {
                                                    sentoEviNo = inE.PdfSentoEviNo,
                                                    docKbn = inE.UniKCd
                                                };

                                                // 未取得の場合は処理を進める
                                                if (!pdfJoinGroups.Contains(newJoin))
                                                {
                                                    pdfJoinGroups.Add(newJoin);
                                                    Array.Resize(ref newEviexs, newEviexs.Length + 1);
                                                    newEviexs[newEviexs.Length - 1] = inE;
                                                }
                                            }
                                            // PDF以外なら即時処理を進める
                                            else
                                            {
                                                Array.Resize(ref newEviexs, newEviexs.Length + 1);
                                                newEviexs[newEviexs.Length - 1] = inE;
                                            }
                                        }

                                        // The header count is the total number of journals across
                                        // the kept evidence, and each addition is cast to Int16.
                                        // For example, evidences with 3 and 2 journals give
                                        // SwkCount 5. The later loop appends exactly that many
                                        // entries.
                                        foreach (EvidenceImageEx eviex in newEviexs)
                                        {
                                            shiwakeHead.SwkCount += (Int16)eviex.Shiwakes.Count();
                                        }

                                        foreach (EvidenceImageEx eviex in newEviexs)
                                        {
                                            // Each journal gets its own key and number arrays. All
                                            // journals of one PDF evidence receive the same page
                                            // set, because the lookup below depends only on the
                                            // evidence and not on the journal.
                                            foreach (ShiwakePresume shiwake in eviex.Shiwakes)
                                            {
                                                DT_REQ_SEND_AUTO_SWK_KEY_COUNT keyCount = new DT_REQ_SEND_AUTO_SWK_KEY_COUNT();
                                                var keys = new DT_REQ_SEND_AUTO_SWK_KEY[0];
                                                DT_REQ_SEND_AUTO_SWK_NO_COUNT eviCount = new DT_REQ_SEND_AUTO_SWK_NO_COUNT();
                                                var evis = new DT_REQ_SEND_AUTO_SWK_NO[0];
                                                DT_REQ_SEND_AUTO_SWK_ITEM item = new DT_REQ_SEND_AUTO_SWK_ITEM();

                                                // PDFの場合
                                                if (eviex.PdfSentoEviNo != "")
                                                {
                                                    // Passing an empty filter returns every DaImage row,
                                                    // sorted by GroupNo and then JunNo. The matching is
                                                    // done in the loop, so the pages of a PDF come out
                                                    // in group and sequence order. The query runs again
                                                    // for each journal.
                                                    const string sort = "GroupNo, JunNo";
                                                    var images = CData.Instance.DsSyohyo.DaImage.Select(filterExpression: "", sort: sort);

                                                    foreach (SyohyoData.DsSyohyo.DaImageRow daImgRow in images)
                                                    {
                                                        // 先頭IDと証憑区分が一致するものの情報をすべて格納
                                                        if (eviex.PdfSentoEviNo == daImgRow.LeadJoin
                                                        && eviex.UniKCd == daImgRow.DocKbn)
                                                        {
                                                            // Both arrays grow together, so index j in keys and
                                                            // index j in evis always describe the same image
                                                            // row.
                                                            Array.Resize(ref keys, keys.Length + 1);
                                                            Array.Resize(ref evis, evis.Length + 1);
                                                            keys[keys.Length - 1] = new DT_REQ_SEND_AUTO_SWK_KEY
                                                            {
                                                                ShohyoKey = new Guid(daImgRow.Uuid).ToByteArray()
                                                            };
                                                            evis[evis.Length - 1] = new DT_REQ_SEND_AUTO_SWK_NO
                                                            {
                                                                ShohyoNo = daImgRow.EviNo
                                                            };
                                                        }
                                                    }
                                                }
                                                // PDF以外
                                                else
                                                {
                                                    // Non-PDF evidence contributes exactly one key and
                                                    // one number, both taken from the evidence itself.
                                                    Array.Resize(ref keys, keys.Length + 1);
                                                    Array.Resize(ref evis, evis.Length + 1);
                                                    keys[keys.Length - 1] = new DT_REQ_SEND_AUTO_SWK_KEY
                                                    {
                                                        ShohyoKey = new Guid(eviex.Uuid).ToByteArray()
                                                    };
                                                    evis[evis.Length - 1] = new DT_REQ_SEND_AUTO_SWK_NO
                                                    {
                                                        ShohyoNo = eviex.EviNo
                                                    };
                                                }

                                                // The counts are cast to Int16 to match the message
                                                // fields. For a non-PDF journal both are 1. For a
                                                // PDF journal both equal the number of matching
                                                // rows, which can be 0 if no row matches.
                                                keyCount.ShohyoKeyCount = (Int16)keys.Count();
                                                eviCount.ShohyoNoCount = (Int16)evis.Count();

                                                // Each ShiwakePresume field is copied one by one
                                                // into the message item. A field added to either
                                                // type has to be added here too, or it is silently
                                                // left at its default.
                                                item.dent_no = shiwake.dent_no;                   //内部伝票番号
                                                item.gyo_no = shiwake.gyo_no;                     //伝票行番号
                                                item.dent_date = shiwake.dent_date;               //伝票日付 =YYYYMMDD
                                                item.dr_kmk_code = shiwake.dr_kmk_code;           //借方科目コード（内部コード）
                                                item.dr_kmk_name = shiwake.dr_kmk_name;           //借方科目
                                                item.dr_hoj_kmk_code = shiwake.dr_hoj_kmk_code;   //借方補助科目コード（内部コード）
                                                item.dr_hoj_kmk_name = shiwake.dr_hoj_kmk_name;   //借方補助科目
                                                item.dr_bmn_code = shiwake.dr_bmn_code;           //借方_部門コード
                                                item.dr_bmn_name = shiwake.dr_bmn_name;           //借方_部門
                                                item.dr_kazei_kubun_code = shiwake.dr_kazei_kubun_code; //借方課税区分コード
                                                item.dr_jigyo_bunrui_code = shiwake.dr_jigyo_bunrui_code; //借方事業分類_コード
                                                item.dr_zei_shori_code = shiwake.dr_zei_shori_code; //借方税処理
                                                item.dr_keikasochi_code = shiwake.dr_keikasochi_code; //借方軽減税経過措置
                                                item.dr_zeiritsu = shiwake.dr_zeiritsu;           //借方税率
                                                item.dr_kingaku = shiwake.dr_kingaku;             //税抜金額
                                                item.dr_shohizei = shiwake.dr_shohizei;           //消費税額
                                                item.cr_kmk_code = shiwake.cr_kmk_code;           //貸方科目コード（内部コード）
                                                item.cr_kmk_name = shiwake.cr_kmk_name;           //貸方科目
                                                item.cr_hoj_kmk_code = shiwake.cr_hoj_kmk_code;   //貸方補助科目コード（内部コード）
                                                item.cr_hoj_kmk_name = shiwake.cr_hoj_kmk_name;   //貸方補助科目
                                                item.cr_bmn_code = shiwake.cr_bmn_code;           //貸方_部門コード
                                                item.cr_bmn_name = shiwake.cr_bmn_name;           //貸方_部門
                                                item.cr_kazei_kubun_code = shiwake.cr_kazei_kubun_code; //貸方課税区分コード
                                                item.cr_jigyo_bunrui_code = shiwake.cr_jigyo_bunrui_code; //貸方事業分類_コード
                                                item.cr_zei_shori_code = shiwake.cr_zei_shori_code; //貸方税処理
                                                item.cr_keikasochi_code = shiwake.cr_keikasochi_code; //貸方軽減税経過措置(内部コード)
                                                item.cr_zeiritsu = shiwake.cr_zeiritsu;           //貸方_消費税(内部コード)
                                                item.cr_kingaku = shiwake.cr_kingaku;             //貸方_金額(内部コード)
                                                item.cr_shohizei = shiwake.cr_shohizei;           //貸方_税額(内部コード)
                                                item.tekiyo = shiwake.tekiyo;                     //摘要(内部コード)
                                                item.hojo_tekiyo = shiwake.hojo_tekiyo;           //補助摘要(内部コード)
                                                item.memo = shiwake.memo;                         //摘要(内部コード)
                                                item.fusen1 = shiwake.fusen1;                     //付箋(内部コード)
                                                item.fusen2 = shiwake.fusen2;                     //付箋(内部コード)
                                                item.dent_shubetsu = shiwake.dent_shubetsu;       //伝票種別(0:通常入力 1:連動入力)
                                                item.predict_id = shiwake.predict_id;             //仕訳作成者/早見表用
                                                item.transaction_no = shiwake.transaction_no;     //取引先用

                                                // The five appends happen in the same iteration,
                                                // which keeps the parallel lists aligned.
                                                shiwakeHeadKeyCount.Add(keyCount);
                                                shiwakeHeadKey.Add(keys);
                                                shiwakeHeadNoCount.Add(eviCount);
                                                shiwakeHeadNo.Add(evis);
                                                shiwakeItem.Add(item);
                                            }
                                        }
                                    }

                                    // The bundle goes to HandleMa1 in this argument order: header,
                                    // key counts, key arrays, number counts, number arrays, items.
                                    // The peer reads its fields in that order.
                                    CCom.SendMsg(cData.HandleMa1, (int)EV_ID.REQ_SEND_AUTO_SWK, shiwakeHead, shiwakeHeadKeyCount, shiwakeHeadKey, shiwakeHeadNoCount, shiwakeHeadNo, shiwakeItem);
                                }
                                else
                                {
                                    // This is the failure path for any code other than success or
                                    // 20073. The same code and message are written to the log,
                                    // formatted with C_MSG_ERR into a dialog over the viewer, and
                                    // sent to the peer as ErrOther.
                                    log.Out($"\t[失敗]{dload.KcErrCode}:{dload.KcErrMessage}");
                                    string msg2 = string.Format(CComDef.C_MSG_ERR, "証憑データダウンロード", dload.KcErrCode, dload.KcErrMessage);
                                    CCom.ShowError(_viewer, msg2);
                                    CCom.SendMsgStatus(EV_STATUS.ErrOther, dload.KcErrMessage);
                                }
                                break;
                            }
                        /// <summary>証憑連携準備（伝票モード）</summary>
                        /// <remarks>VM1_Slip用</remarks>
                        case (int)EV_ID.NOTICE_LINK_TEMP:
                            {
                                // A temporary link is confirmed only when Result is 1. Result 0 is
                                // ignored silently. Any other value logs the reason and shows the
                                // message looked up by its reason code.
                                log.Out($"[ACT ]{msgName}");

                                DT_NOTICE_LINK_TEMP prm = new DT_NOTICE_LINK_TEMP();
                                Marshal.PtrToStructure(msg.data, prm);
                                if (prm.Result == 1)
                                {
                                    _viewer.DoAction(E_ACTION.DECIDE_LINK_TEMP, prm);
                                }
                                else
                                {
                                    if (prm.Result != 0)
                                    {
                                        log.Out($"→[失敗]{prm.RiyuCode}:{prm.Riyu}");
                                        CCom.ShowRiyuMessage(prm.RiyuCode);
                                    }
                                }

                                break;
                            }
                        /// <summary>証憑連携取消（伝票モード）</summary>
                        /// <remarks>VM1_Slip用</remarks>
                        case (int)EV_ID.NOTICE_LINK_TEMP_CAN:
                            {
                                log.Out($"[ACT ]{msgName}");
                                // This case reuses the DT_NOTICE_LINK_TEMP layout. Unlike the
                                // previous case, every Result other than 1, including 0, is
                                // treated as failure and shows the reason message.
                                DT_NOTICE_LINK_TEMP head = new DT_NOTICE_LINK_TEMP();
                                Marshal.PtrToStructure(msg.data, head);
                                if (head.Result == 1)
                                {
                                    _viewer.DoAction(E_ACTION.DECIDE_LINK_TEMP_CAN, head);
                                }
                                else
                                {
                                    log.Out($"→[失敗]{head.RiyuCode}:{head.Riyu}");
                                    CCom.ShowRiyuMessage(head.RiyuCode);
                                }
                            }
                            break;
                        /// <summary>プロキシ設定取得通知</summary>
                        /// <remarks>VM2 自動取込用</remarks>
                        case (int)EV_ID.NOTICE_PROXY_INFO:
                            {
                                log.Out($"[ACT ]{msgName}");
                                // Both flags count as true only when the field equals 1, so any
                                // other value turns them off.
                                DT_NOTICE_PROXY_INFO head = new DT_NOTICE_PROXY_INFO();
                                Marshal.PtrToStructure(msg.data, head);
                                cData.ProxyUse = (head.Use == 1);
                                cData.ProxyIEProxy = (head.IEProxy == 1);
                                // When the system proxy is selected, the explicit host, port and
                                // credentials are cleared, so values from an earlier notice are
                                // not kept.
                                if (head.IEProxy == 1)
                                {
                                    cData.ProxyHost = "";
                                    cData.ProxyPort = "";
                                    cData.ProxyUserId = "";
                                    cData.ProxyPassword = "";
                                }
                                else
                                {
                                    // Null marshalled strings become empty strings, so later code
                                    // always sees a non-null value.
                                    cData.ProxyHost = (head.Address != null) ? head.Address : "";
                                    cData.ProxyPort = (head.Port != null) ? head.Port : "";
                                    cData.ProxyUserId = (head.UserId != null) ? head.UserId : "";
                                    cData.ProxyPassword = (head.Password != null) ? head.Password : "";
                                }
                                // The password is passed through CCom.DispPasswd before it is
                                // logged. The other proxy fields are logged as they are.
                                log.Out($"\t[成功]Use={head.Use}, IEProxy={head.IEProxy}, Address='{cData.ProxyHost}', Port='{cData.ProxyPort}', UserId='{cData.ProxyUserId}', Password='{CCom.DispPasswd(cData.ProxyPassword)}'");
                                break;
                            }
                        /// <summary>認証情報通知</summary>
                        /// <remarks>VM2 自動取込用</remarks>
                        case (int)EV_ID.NOTICE_KC_CERT:
                            {
                                log.Out($"[ACT ]{msgName}");
                                // Only Result 1 stores the received user id and password, with
                                // null turned into empty. Any other result clears both, so
                                // credentials from an earlier notice do not survive a failed one.
                                DT_NOTICE_KC_CERT head = new DT_NOTICE_KC_CERT();
                                Marshal.PtrToStructure(msg.data, head);
                                if (head.Result == 1)
                                {
                                    cData.UserId = (head.UserId != null) ? head.UserId : "";
                                    cData.Password = (head.Password != null) ? head.Password : "";
                                    log.Out($"\t[成功]Result{head.Result}, UserId={((head.UserId != null) ? head.UserId : "")}, Password={CCom.DispPasswd((head.Password != null) ? head.Password : "")}");
                                }
                                else
                                {
                                    cData.UserId = "";
                                    cData.Password = "";
                                    log.Out($"\t[失敗]{head.RiyuCode}:{((head.Riyu != null) ? head.Riyu : "")}");
                                }
                                break;
                            }
                        /// <summary>仕訳画面呼出し（絞込対象）</summary>
                        case (int)EV_ID.NOTICE_SWK_NARROW:
                            {
                                log.Out($"[ACT ]{msgName}");
                                // Result 0 means no journal and 1 means the filter succeeded. The
                                // log treats every other value as an error. The viewer action,
                                // however, runs for any value except -1, and only -1 shows the
                                // reason message.
                                DT_NOTICE_SWK_NARROW head = new DT_NOTICE_SWK_NARROW();
                                Marshal.PtrToStructure(msg.data, head);
                                log.Out("→" + ((head.Result == 0) ? "0:仕訳なし" : ((head.Result == 1) ? "1:絞り込み成功" : "[失敗]エラー")));
                                if (head.Result != -1)
                                {
                                    _viewer.DoAction(E_ACTION.NOTICE_SWK_NARROW);
                                }
                                else
                                {
                                    CCom.ShowRiyuMessage(head.RiyuCode);
                                }
                                break;
                            }
                        /// <summary>証憑連携結果一括通知</summary>
                        case (int)EV_ID.NOTICE_SEND_AUTO_SWK:
                            {
                                log.Out($"[ACT ]{msgName}");

                                // The reply buffer is variable-length. One head comes first. Then,
                                // for each journal i, the buffer holds a key count, n_i keys, a
                                // number count, n_i numbers, and one item. shiKeyTail is the total
                                // number of keys in the earlier journals, and every offset below
                                // is rebuilt from the sizes, i, shiKeyTail and j.
                                DT_NOTICE_SEND_AUTO_SWK_HEAD shiwakeHead = new DT_NOTICE_SEND_AUTO_SWK_HEAD();
                                Marshal.PtrToStructure(msg.data, shiwakeHead);

                                int shiKeyTail = 0;

                                int size1st = Marshal.SizeOf(typeof(DT_REQ_SEND_AUTO_SWK_KEY_COUNT));
                                int size2nd = Marshal.SizeOf(typeof(DT_REQ_SEND_AUTO_SWK_KEY));
                                int size3rd = Marshal.SizeOf(typeof(DT_REQ_SEND_AUTO_SWK_NO_COUNT));
                                int size4th = Marshal.SizeOf(typeof(DT_REQ_SEND_AUTO_SWK_NO));
                                // Only the head and item use the reply types. The counts, keys and
                                // numbers reuse the request structures, so their sizes must match
                                // what the peer writes.
                                int size5th = Marshal.SizeOf(typeof(DT_NOTICE_SEND_AUTO_SWK_HEAD));
                                int size6th = Marshal.SizeOf(typeof(DT_NOTICE_SEND_AUTO_SWK_ITEM));

                                IntPtr pnt = msg.data;
                                for (int i = 0; i < shiwakeHead.SwkCount; i++)
                                {
                                    DT_REQ_SEND_AUTO_SWK_KEY_COUNT keyCount = new DT_REQ_SEND_AUTO_SWK_KEY_COUNT();
                                    DT_REQ_SEND_AUTO_SWK_KEY[] keys = new DT_REQ_SEND_AUTO_SWK_KEY[0]; //証憑キー([i],[j]により構造体へのポインタ位置を指定)
                                    DT_REQ_SEND_AUTO_SWK_NO_COUNT eviCount = new DT_REQ_SEND_AUTO_SWK_NO_COUNT();
                                    DT_REQ_SEND_AUTO_SWK_NO[] evis = new DT_REQ_SEND_AUTO_SWK_NO[0]; //証憑NO([i],[j]により構造体へのポインタ位置を指定)
                                    DT_NOTICE_SEND_AUTO_SWK_ITEM shiwakeItem = new DT_NOTICE_SEND_AUTO_SWK_ITEM(); //仕訳情報

                                    // This is where journal i starts. With head H, count C1, key
                                    // K, count C3, number N and item T, journal 0 with 2 keys puts
                                    // its key count at H, keys at H+C1 and H+C1+K, its number
                                    // count at H+C1+2K, numbers after that, and its item at
                                    // H+C1+2K+C3+2N. Journal 1 then begins at H+C1+2K+C3+2N+T,
                                    // which this formula gives for i=1 and shiKeyTail=2.
                                    int addr = size5th + size1st * (i) + size2nd * (shiKeyTail) + size3rd * (i) + size4th * (shiKeyTail) + size6th * (i);
                                    Marshal.PtrToStructure(IntPtr.Add(pnt, addr), keyCount);

                                    // Key j of journal i sits just after its own count, so this
                                    // offset uses i+1 key counts and shiKeyTail+j earlier keys.
                                    for (int j = 0; j < keyCount.ShohyoKeyCount; j++)
                                    {
                                        addr = size5th /*head size*/ + size1st * (i + 1) + size2nd * ((shiKeyTail) + j) + size3rd * (i) + size4th * (shiKeyTail) + size6th * (i);
                                        IntPtr pnt2 = IntPtr.Add(pnt, addr);
                                        DT_REQ_SEND_AUTO_SWK_KEY key = new DT_REQ_SEND_AUTO_SWK_KEY();
                                        Marshal.PtrToStructure(pnt2, key);
                                        Array.Resize(ref keys, keys.Length + 1);
                                        keys[j] = key;
                                    }

                                    // The number count comes after all n_i keys of this journal.
                                    addr = size5th + size1st * (i + 1) + size2nd * ((shiKeyTail) + keyCount.ShohyoKeyCount) + size3rd * (i) + size4th * (shiKeyTail) + size6th * (i);
                                    Marshal.PtrToStructure(IntPtr.Add(pnt, addr), eviCount);

                                    // The number loop is bounded by the key count, not by
                                    // eviCount, so the layout expects each journal to carry as
                                    // many numbers as keys.
                                    for (int j = 0; j < keyCount.ShohyoKeyCount; j++)
                                    {
                                        addr = size5th + size1st * (i + 1) + size2nd * ((shiKeyTail) + keyCount.ShohyoKeyCount) + size3rd * (i + 1) + size4th * ((shiKeyTail) + j) + size6th * (i);
                                        IntPtr pnt2 = IntPtr.Add(pnt, addr);
                                        DT_REQ_SEND_AUTO_SWK_NO eviNo = new DT_REQ_SEND_AUTO_SWK_NO();
                                        Marshal.PtrToStructure(pnt2, eviNo);
                                        Array.Resize(ref evis, evis.Length + 1);
                                        evis[j] = eviNo;
                                    }

                                    // The tail is advanced before the item offset is computed,
                                    // because the item sits after this journal's keys and numbers,
                                    // which now count as earlier ones.
                                    shiKeyTail += keyCount.ShohyoKeyCount;

                                    addr = size5th /*head*/ + size1st * (i + 1) + size2nd * (shiKeyTail) + size3rd * (i + 1) + size4th * (shiKeyTail) + size6th * (i);
                                    Marshal.PtrToStructure(IntPtr.Add(pnt, addr), shiwakeItem);

                                    // Only a LinkStatus of 1 is applied. For each key of that
                                    // journal, the viewer gets a DECIDE_LINK_TEMP with Result 1
                                    // and the journal's serial number and slip number. The same
                                    // action comes from a single NOTICE_LINK_TEMP.
                                    if (shiwakeItem.LinkStatus == 1) //正常取込　だけマスタに反映
                                    {
                                        for (short j = 0; j < keyCount.ShohyoKeyCount; j++)
                                        {
                                            DT_NOTICE_LINK_TEMP retobj = new DT_NOTICE_LINK_TEMP
                                            {
                                                Result = 1,
                                                SwkSerNo = shiwakeItem.SwkSerNo,
                                                denno = shiwakeItem.denno,
                                                ShohyoKey = keys[j].ShohyoKey,
                                                RiyuCode = 0,
                                                Riyu = string.Empty
                                            };

                                            _viewer.DoAction(E_ACTION.DECIDE_LINK_TEMP, retobj);
                                        }
                                    }
                                }
                                break;
                            }
                        /// <summary>フィードバック仕訳通知</summary>
                        /// <remarks>VM2 自動取込用</remarks>
                        case (int)EV_ID.NOTICE_FEEDBACK:
                            {
                                log.Out($"[ACT ]{msgName}");
                                // The feedback list is built and sent only when FuncCall is 0. Any
                                // other value just logs the message. The items follow the head in
                                // the same packed layout as the other notices.
                                DT_NOTICE_FEEDBACK_HEAD head = new DT_NOTICE_FEEDBACK_HEAD();
                                Marshal.PtrToStructure(msg.data, head);
                                if (head.FuncCall == 0)
                                {
                                    List<FBShiwakeWithKaikeiInfo> prm = new List<FBShiwakeWithKaikeiInfo>();

                                    int size_head = Marshal.SizeOf(typeof(DT_NOTICE_FEEDBACK_HEAD));
                                    int size_item = Marshal.SizeOf(typeof(DT_NOTICE_FEEDBACK_ITEM));
                                    for (int i = 0; i < head.FbSwkCount; i++)
                                    {
                                        DT_NOTICE_FEEDBACK_ITEM item = new DT_NOTICE_FEEDBACK_ITEM();
                                        Marshal.PtrToStructure(IntPtr.Add(msg.data, size_head + (size_item * i)), item);


                                        // Each item becomes one FBShiwakeWithKaikeiInfo. It holds
                                        // the journal fields and, after them, the company's
                                        // accounting settings copied from the same record. A field
                                        // added to the item layout has to be mapped here as well.
                                        prm.Add(new FBShiwakeWithKaikeiInfo()
                                        {
                                            dent_no = item.dent_no,                   //内部伝票番号
                                            gyo_no = item.gyo_no,                     //伝票行番号
                                            dent_date = item.dent_date,               //伝票日付 =YYYYMMDD
                                            dr_kmk_code = item.dr_kmk_code,           //借方科目コード（内部コード）
                                            dr_kmk_name = item.dr_kmk_name,           //借方科目
                                            dr_hoj_kmk_code = item.dr_hoj_kmk_code,   //借方補助科目コード（内部コード）
                                            dr_hoj_kmk_name = item.dr_hoj_kmk_name,   //借方補助科目
                                            dr_bmn_code = item.dr_bmn_code,           //借方_部門コード
                                            dr_bmn_name = item.dr_bmn_name,           //借方_部門
                                            dr_kazei_kubun_code = item.dr_kazei_kubun_code, //借方課税区分コード
                                            dr_jigyo_bunrui_code = item.dr_jigyo_bunrui_code, //借方事業分類_コード
                                            dr_zei_shori_code = item.dr_zei_shori_code, //借方税処理
                                            dr_keikasochi_code = item.dr_keikasochi_code, //借方軽減税経過措置
                                            dr_zeiritsu = item.dr_zeiritsu,           //借方税率
                                            dr_kingaku = item.dr_kingaku,             //税抜金額
                                            dr_shohizei = item.dr_shohizei,           //消費税額
                                            cr_kmk_code = item.cr_kmk_code,           //貸方科目コード（内部コード）
                                            cr_kmk_name = item.cr_kmk_name,           //貸方科目
                                            cr_hoj_kmk_code = item.cr_hoj_kmk_code,   //貸方補助科目コード（内部コード）
                                            cr_hoj_kmk_name = item.cr_hoj_kmk_name,   //貸方補助科目
                                            cr_bmn_code = item.cr_bmn_code,           //貸方_部門コード
                                            cr_bmn_name = item.cr_bmn_name,           //貸方_部門
                                            cr_kazei_kubun_code = item.cr_kazei_kubun_code, //貸方課税区分コード
                                            cr_jigyo_bunrui_code = item.cr_jigyo_bunrui_code, //貸方事業分類_コード
                                            cr_zei_shori_code = item.cr_zei_shori_code, //貸方税処理
                                            cr_keikasochi_code = item.cr_keikasochi_code, //貸方軽減税経過措置(内部コード)
                                            cr_zeiritsu = item.cr_zeiritsu,           //貸方_消費税(内部コード)
                                            cr_kingaku = item.cr_kingaku,             //貸方_金額(内部コード)
                                            cr_shohizei = item.cr_shohizei,           //貸方_税額(内部コード)
                                            tekiyo = item.tekiyo,                     //摘要(内部コード)
                                            hojo_tekiyo = item.hojo_tekiyo,           //補助摘要(内部コード)
                                            memo = item.memo,                         //摘要(内部コード)
                                            fusen1 = item.fusen1,                     //付箋(内部コード)
                                            fusen2 = item.fusen2,                     //付箋(内部コード)
                                            dent_shubetsu = item.dent_shubetsu,       //伝票種別(0:通常入力 1:連動入力)
                                            predict_id = item.predict_id,             //仕訳作成者/早見表用
                                            transaction_no = item.transaction_no,     //取引先用
                                            // 以下、会計データ
                                            KishuDate = item.KishuDate,
                                            KimatsuDate = item.KimatsuDate,
                                            Kessanki = item.Kessanki,
                                            CostKomokuYN = item.CostKomokuYN,
                                            ChukanKessan = item.ChukanKessan,
                                            Gyoshu = item.Gyoshu,
                                            HojinKojinKubun = item.HojinKojinKubun,
                                            KaishahouTaiou = item.KaishahouTaiou,
                                            KojinSinkokuType = item.KojinSinkokuType,
                                            NpoDataType = item.NpoDataType,
                                            CarDataType = item.CarDataType,
                                            SaishinPostcode = item.SaishinPostcode,
                                            KaishaSetsuritsuDate = item.KaishaSetsuritsuDate,
                                            ShinkokuKubun = item.ShinkokuKubun,
                                            JigyoBunrui = item.JigyoBunrui,
                                            Zeishori = item.Zeishori,
                                            HasuShori = item.HasuShori,
                                            KazeiShiireKojo = item.KazeiShiireKojo,
                                            KeiriHoshiki = item.KeiriHoshiki
                                        });
                                    }

                                    int updCount = 0;

                                    // Authentication, the upload and DeAuth form one unit. The
                                    // finally block releases the session even if
                                    // DoFeedbackShiwakeList throws.
                                    try
                                    {
                                        if (Auth(dload) == false)
                                        {
                                            // Auth has already reported the failure and started
                                            // shutdown. The finally block still runs DeAuth, and
                                            // no FeedbackEnd status is sent.
                                            return;
                                        }

                                        _ret = dload.DoFeedbackShiwakeList(prm, out updCount);
                                    }
                                    finally
                                    {
                                        dload.DeAuth();
                                    }

                                    // The result code from DoFeedbackShiwakeList decides between
                                    // FeedbackEndOk, with the update count, and FeedbackEndErr,
                                    // with the downloader's code and message.
                                    if (_ret == KCAMErrCode.AUTHERR_NONE)
                                    {
                                        CCom.SendMsgStatus(EV_STATUS.FeedbackEndOk, $"フィードバック仕訳正常終了 更新件数={updCount:d}");
                                    }
                                    else
                                    {
                                        log.Out($"\t[失敗]{dload.KcErrCode}:{dload.KcErrMessage}");
                                        CCom.SendMsgStatus(EV_STATUS.FeedbackEndErr, $"フィードバック仕訳異常終了 {dload.KcErrCode}:{dload.KcErrMessage}");
                                    }
                                }
                                break;
                            }

                        // This is the periodic background download. The viewer supplies the uuids
                        // of images it does not yet have. With none, only DownloadImgCount is
                        // reset to 0, and nothing is logged or authenticated.
                        case (int)EV_ID.TIMER_DOWNLOAD:
                            // ダウンロード対象を取得
                            var uuids = _viewer.GetNonImageList();
                            if (uuids.Count() <= 0)
                            {
                                // ダウンロード対象なし
                                CData.Instance.DownloadImgCount = 0;
                            }
                            else
                            {
                                log.Out($"[ACT ]{msgName}");
                                try
                                {

                                    // バックグラウンド用AUTH
                                    if (string.IsNullOrEmpty(cData.BgToken))
                                    {
                                        if (Auth(dload) == false)
                                        {
                                            return;
                                        }
                                        cData.BgToken = dload.Token;
                                        cData.BgUserUniCd = dload.UserUniCd;
                                        log.Out($"\t[認証]バックグラウンド取得用トークンを取得");
                                    }
                                    else if (dload.AuthReuse(cData.BgToken, cData.BgUserUniCd) != KCAMErrCode.AUTHERR_NONE)
                                    {
                                        log.Out($"\t[失敗]認証使い回し {dload.KcErrCode}:{dload.KcErrMessage}");
                                        // When reuse fails, the handler returns. The finally block
                                        // still clears the requested uuids and calls Term, and the
                                        // stored token stays in CData.
                                        return;
                                    }

                                    EvidenceImageEx[] eviexs = null;

                                    // ①ダウンロードをかける（イメージファイルのみ）
                                    _ret = dload.DoDownloadPatternEx2(E_DOWN_PATTERN.PTN7, cData.NendoGuid, uuids.ToArray(), _viewer, 0, out eviexs, false);
                                    //（古いトークンを使用している場合は証憑ダンロードタスクの管理を終了）
                                    if ((int)_ret == 20032 || (int)_ret == 20040)
                                    {
                                        // 明示的に証憑ダウンロードタスクのトークン認証結果を破棄（普通はしない）
                                        log.Out($"\t[認証トークン破棄]{_ret}:{dload.KcErrMessage}");
                                        // Clearing the stored token and user code makes the next
                                        // tick go through the full Auth branch above.
                                        cData.BgToken = "";
                                        cData.BgUserUniCd = 0;
                                    }

                                    //ステータスに新規取得したファイルがあるかを通知（２秒後に再度ダウンロードをかけるため）
                                    if (eviexs.Count() > 0)
                                    {
                                        // Any newly returned evidence makes the viewer reload its
                                        // image files.
                                        _viewer.RestImgFile();
                                    }
                                    // The status count is the number of evidence records this tick
                                    // returned, whether or not the files are found on disk.
                                    CData.Instance.DownloadImgCount = eviexs.Count();
                                    // ダウンロード済みを更新
                                    string filePath = dload.GetDownloadPath(dload.GetDownloadBasePath());
                                    int addCount = 0;
                                    foreach (EvidenceImageEx eviex in eviexs)
                                    {
                                        // A uuid is recorded as downloaded only when its file,
                                        // with the name changed by CCom.ChgExt, exists under the
                                        // download path. Add reports whether the uuid was new, so
                                        // addCount counts only first-time entries. Other code that
                                        // uses the collection must lock the same object.
                                        if (File.Exists(CCom.ChgExt(Path.Combine(filePath, eviex.FileName))))
                                        {
                                            lock (CData.Instance.DownloadedUuids)
                                            {
                                                if (CData.Instance.DownloadedUuids.Add(eviex.Uuid)) addCount++;
                                            }
                                        }
                                    }
                                    log.Out($"\t[取得済み登録]{addCount}件（累計{CData.Instance.DownloadedUuids.Count}件）");

                                }
                                finally
                                {
                                    // 対象の消込
                                    lock (CData.Instance.RequestingUuids)
                                    {
                                        // The finally block runs whether the download succeeded,
                                        // failed or returned early. Every uuid handed out this
                                        // tick is removed from RequestingUuids in its 32-hex-digit
                                        // "N" form, so none of them stays marked as requested.
                                        foreach (Guid uuid in uuids)
                                        {
                                            CData.Instance.RequestingUuids.Remove(uuid.ToString("N"));
                                        }
                                    }
                                    // Term ends the downloader for this tick. No DeAuth is called
                                    // here, because the background token is meant to be reused on
                                    // later ticks.
                                    dload.Term();
                                }
                            }
                            break;
                        /// <summary>イメージ削除</summary>
                        /// <remarks>会社・年度ごとに保持している証憑フォルダ（画像とDsSyohyoのキャッシュ）を削除する</remarks>
                        case (int)EV_ID.DELETE:
                            {
                                log.Out($"[ACT ]{msgName}");
                                // Each subfolder of the download base, one per company, is
                                // deleted. delCount counts folders tried, not folders removed, and
                                // deleted becomes false if any single delete fails. A missing base
                                // folder gives a count of 0 and still reports success.
                                string basePath = dload.GetDownloadBasePath();
                                int delCount = 0;
                                bool deleted = true;
                                if (Directory.Exists(basePath))
                                {
                                    foreach (string dir in Directory.GetDirectories(basePath))
                                    {
                                        deleted &= CCom.DeleteDirectory(dir);
                                        delCount++;
                                    }
                                }
                                // The in-memory evidence data and the run status are reset even
                                // when a folder delete failed.
                                cData.DsSyohyo.Clear();
                                cData.RunStatus = E_RUN_STATUS.NONE;
                                if (deleted)
                                {
                                    CCom.SendMsgStatus(EV_STATUS.CleanUpEndOk, $"イメージ削除正常終了 削除件数={delCount:d}");
                                }
                                else
                                {
                                    CCom.SendMsgStatus(EV_STATUS.CleanUpEndErr, "イメージ削除異常終了");
                                }
                                break;
                            }
                        /// <summary>データ同期（格納）</summary>
                        /// <remarks>証憑フォルダを保持している会社ごとにステート管理（格納）を依頼する</remarks>
                        case (int)EV_ID.STORE:
                            {
                                log.Out($"[ACT ]{msgName}");
                                try
                                {
                                    // A single Auth covers all companies. The check at the top of
                                    // the loop stops at the first failure, including a failed
                                    // Auth, which leaves the body unrun. With no cached folders
                                    // and a successful Auth, the case reports success.
                                    _ret = dload.Auth();
                                    // Distinct is needed because GetCachedNendo returns one pair
                                    // per year folder, so a company with several years would
                                    // otherwise be asked for its store state more than once.
                                    foreach (long uniCCd in GetCachedNendo(dload).Select(n => n.Key).Distinct())
                                    {
                                        if (_ret != KCAMErrCode.AUTHERR_NONE) break;
                                        // Uni_c_code is set in CData before each request. After
                                        // the loop it holds the last company visited.
                                        cData.Uni_c_code = uniCCd;
                                        string result;
                                        _ret = dload.DoRequireStoreState(1, out result);
                                        log.Out($"\t[RequireStoreState]{uniCCd}:{_ret}:{result}");
                                    }
                                }
                                finally
                                {
                                    dload.DeAuth();
                                }
                                cData.RunStatus = E_RUN_STATUS.NONE;
                                if (_ret == KCAMErrCode.AUTHERR_NONE)
                                {
                                    CCom.SendMsgStatus(EV_STATUS.SyncEndOk, "データ同期（格納）正常終了");
                                }
                                else
                                {
                                    log.Out($"\t[失敗]{dload.KcErrCode}:{dload.KcErrMessage}");
                                    CCom.SendMsgStatus(EV_STATUS.SyncEndErr, $"データ同期（格納）異常終了 {dload.KcErrCode}:{dload.KcErrMessage}");
                                }
                                break;
                            }
                        /// <summary>データ同期（取得）</summary>
                        /// <remarks>証憑フォルダを保持している会社・年度ごとに、未取得の証憑を取得してキャッシュに加える</remarks>
                        case (int)EV_ID.GET:
                            {
                                log.Out($"[ACT ]{msgName}");
                                int getCount = 0;
                                try
                                {
                                    // For each cached company and year, the handler sets CData,
                                    // loads that year's evidence data, and downloads PTN1 with no
                                    // viewer. It then saves the data back. A failure stops the
                                    // loop only at the next pass, so the failing pair's data is
                                    // still counted and saved.
                                    _ret = dload.Auth();
                                    foreach (KeyValuePair<long, Guid> nendo in GetCachedNendo(dload))
                                    {
                                        if (_ret != KCAMErrCode.AUTHERR_NONE) break;
                                        cData.Uni_c_code = nendo.Key;
                                        cData.NendoGuid = nendo.Value;
                                        dload.GetSyohyoData(cData.DsSyohyo);
                                        // The key list is every image uuid currently in the loaded
                                        // DaImage table for this company and year.
                                        Guid[] keys = cData.DsSyohyo.DaImage.Select(r => new Guid(r.Uuid)).ToArray();
                                        EvidenceImageEx[] eviexs;
                                        _ret = dload.DoDownloadPatternEx2(E_DOWN_PATTERN.PTN1, nendo.Value, keys, null, Evnevo.VM1EX.Properties.Settings.Default.FirstGetFileCount, out eviexs, true);
                                        // 未取得の証憑なし(20073)は正常
                                        if ((int)_ret == 20073) _ret = KCAMErrCode.AUTHERR_NONE;
                                        // getCount adds up the evidence returned across all pairs,
                                        // and the success status reports it.
                                        getCount += eviexs.Count();
                                        dload.SaveSyohyoData(cData.DsSyohyo);
                                        log.Out($"\t[取得]{nendo.Key}/{nendo.Value:N}:{_ret} {eviexs.Count()}件");
                                    }
                                }
                                finally
                                {
                                    dload.DeAuth();
                                }
                                // The run status is reset to NONE before the result is reported,
                                // whether the sync succeeded or failed.
                                cData.RunStatus = E_RUN_STATUS.NONE;
                                if (_ret == KCAMErrCode.AUTHERR_NONE)
                                {
                                    CCom.SendMsgStatus(EV_STATUS.SyncEndOk, $"データ同期（取得）正常終了 取得件数={getCount:d}");
                                }
                                else
                                {
                                    log.Out($"\t[失敗]{dload.KcErrCode}:{dload.KcErrMessage}");
                                    CCom.SendMsgStatus(EV_STATUS.SyncEndErr, $"データ同期（取得）異常終了 {dload.KcErrCode}:{dload.KcErrMessage}");
                                }
                                break;
                            }
                        default:
                            // An id with no case shows an error dialog over the viewer naming the
                            // numeric id. Nothing is sent back to the peer.
                            CCom.ShowError(_viewer, $"Action ID:{msg.id} 実装なし");
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from any case is logged with the name of this method and then
                    // dropped. No status reaches the peer, and the lock is released.
                    log.OutErrorMsg(MethodInfo.GetCurrentMethod().Name, ex);
                }
            }
        }


        /// <summary>キー操作</summary>
        /// <remarks>オペレーション3からのキー</remarks>
        public void DoKeyAction(Keys keys)
        {
            // Clearing the three modifier flags leaves the bare key code. For example, Control
            // plus Right becomes Right, and the case labels below compare against that.
            Keys key = keys & (~Keys.Alt & ~Keys.Control & ~Keys.Shift);

            string str = $"[DoKeyAction]{CCom.GetKeysString(keys)}";

            // Control alone. K and F3 through F12 are matched and do nothing. Right and Left move
            // by 1 page, Up and Down jump to the first or last page, and the other keys map to
            // zoom, rotate, guide line, thumbnail and 10-page moves.
            if ((keys & Keys.Control) > 0 && (keys & Keys.Alt) == 0 && (keys & Keys.Shift) == 0)
            {
                switch (key)
                {
                    case Keys.F1:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.HELP);
                        break;
                    case Keys.F2:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.ATTACH_SHOW);
                        break;
                    case Keys.K:
                    case Keys.F3:
                    case Keys.F4:
                    case Keys.F5:
                    case Keys.F6:
                    case Keys.F7:
                    case Keys.F8:
                    case Keys.F9:
                    case Keys.F10:
                    case Keys.F11:
                    case Keys.F12:
                        break;
                    // 次頁を表示する
                    case Keys.Right:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.MOVE_NEXT, 1);
                        break;
                    // 前頁を表示する
                    case Keys.Left:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.MOVE_BACK, 1);
                        break;
                    // 最初の頁を表示する
                    case Keys.Up:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.MOVE_FIRST, 0);
                        break;
                    // 最終頁を表示する
                    case Keys.Down:
                        _viewer.DoAction(E_ACTION.MOVE_LAST, 0);
                        break;
                    // 画像の拡大を行います。
                    case Keys.B:
                        CLog.Instance.Out(str);
                        // Zoom in and zoom out both pass the same C_UP_RITU step. The action, not
                        // the value, decides the direction.
                        _viewer.DoAction(E_ACTION.IMAGE_SIZE_UP, CComDef.C_UP_RITU);
                        break;
                    // 画像の縮小を行います。
                    case Keys.N:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.IMAGE_SIZE_DOWN, CComDef.C_UP_RITU);
                        break;
                    // 画像を右方向へ90度回転します
                    case Keys.M:
                        CLog.Instance.Out(str);
                        // Each press rotates the image by 90 degrees to the right.
                        _viewer.DoAction(E_ACTION.IMAGE_ROLL_RIGHT, 90);
                        break;
                    // 画面に線を表示する
                    case Keys.L:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.SLINE_DISP);
                        break;
                    // 上方向へ線を移動する
                    case Keys.U:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.SLINE_UP);
                        break;
                    // 下方向へ線を移動する
                    case Keys.J:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.SLINE_DOWN);
                        break;
                    // サムネイルを拡大する
                    case Keys.Oemplus:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.THUMB_EXPAND);
                        break;
                    // サムネイルを縮小する
                    case Keys.OemMinus:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.THUMB_COLLAPSE);
                        break;
                    // 10頁戻る
                    case Keys.OemOpenBrackets:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.PAGE_PREV);
                        break;
                    // 10頁進む
                    case Keys.OemCloseBrackets:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.PAGE_NEXT);
                        break;
                }
            }
            else if ((keys & Keys.Control) > 0 && (keys & Keys.Alt) == 0 && (keys & Keys.Shift) > 0)
            {
                switch (key)
                {
                    // サムネイルの拡大を行います。
                    case Keys.B:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.TUM_IMAGE_SIZE_UP, CComDef.C_UP_RITU_THUMB);
                        break;
                    // サムネイルの縮小を行います。
                    case Keys.N:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.TUM_IMAGE_SIZE_DOWN, CComDef.C_UP_RITU_THUMB);
                        break;
                    // 次のスクロール移動枚数を表示する
                    case Keys.Right:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.MOVE_NEXT, 10);
                        break;
                    // 前のスクロール移動枚数を表示する
                    case Keys.Left:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.MOVE_BACK, 10);
                        break;
                }
            }
            else if ((keys & Keys.Control) == 0 && (keys & Keys.Alt) > 0 && (keys & Keys.Shift) == 0)
            {
                switch (key)
                {
                    // 表示画像　右移動
                    case Keys.Right:
                    // 表示画像　左移動
                    case Keys.Left:
                    // 表示画像　上移動
                    case Keys.Up:
                    // 表示画像　下移動
                    case Keys.Down:
                        CLog.Instance.Out(str);
                        _viewer.DoAction(E_ACTION.IMAGE_POTITION, key);
                        break;
                }
            }
        }
        /// <summary>アプリケーション終了</summary>
        /// <summary>
        /// 証憑フォルダを保持している会社と年度（証憑フォルダ\会社\年度）
        /// </summary>
        List<KeyValuePair<long, Guid>> GetCachedNendo(CImageDownloader dload)
        {
            var list = new List<KeyValuePair<long, Guid>>();
            string basePath = dload.GetDownloadBasePath();
            if (!Directory.Exists(basePath)) return list;
            foreach (string companyDir in Directory.GetDirectories(basePath))
            {
                long uniCCd;
                if (!long.TryParse(Path.GetFileName(companyDir), out uniCCd)) continue;
                foreach (string nendoDir in Directory.GetDirectories(companyDir))
                {
                    Guid nendo;
                    if (Guid.TryParse(Path.GetFileName(nendoDir), out nendo)) list.Add(new KeyValuePair<long, Guid>(uniCCd, nendo));
                }
            }
            return list;
        }

        /// <summary>
        /// Shutdown order: stop the viewer's download timer, send END with no data to HandleMa1,
        /// end the task if there is one, then call Application.Exit. Application.Exit asks the
        /// message loops to close and then returns, so callers such as Auth go on to return false.
        /// </summary>
        void ApplicationExit()
        {
            CData cData = CData.Instance;
            if (_viewer != null)
            {
                _viewer.StopDownloadTimer();
            }
            CCom.SendMsg(cData.HandleMa1, (int)EV_ID.END, IntPtr.Zero);

            if (cData != null && cData.Task != null)
            {
                cData.Task.End();
            }
            Application.Exit();
        }

        /// <summary>
        /// The same error text, with the downloader's code and message, goes to three places: the
        /// log, an ErrOther status to the peer, and a dialog over the viewer.
        /// </summary>
        void AuthError(CImageDownloader dload)
        {
            string str = $"認証エラー {dload.KcErrCode}:{dload.KcErrMessage}";
            CLog.Instance.Out($"\t[失敗]{str}");
            CCom.SendMsgStatus(EV_STATUS.ErrOther, str);
            CCom.ShowError(_viewer, str);
        }

        /// <summary>
        /// Returns true only when dload.Auth reports AUTHERR_NONE. On any other code it reports the
        /// error, starts application shutdown, and returns false, so callers must return at once
        /// without making more web calls.
        /// </summary>
        bool Auth(CImageDownloader dload)
        {
            KCAMErrCode ret = dload.Auth();

            if (ret != KCAMErrCode.AUTHERR_NONE)
            {
                // 認証エラー
                AuthError(dload);

                ApplicationExit();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds one fixed sample journal to the list, chosen by no % 3, with dent_no set to no+1.
        /// For example, no=4 gives remainder 1 and adds the case 1 sample with dent_no 5. A
        /// negative no gives a negative remainder in C#, so no case matches and nothing is added.
        /// </summary>
        void SetDebugData(int no, List<ShiwakePresume> shiwakes)
        {
            CData cData = CData.Instance;
            switch (no % 3)
            {
                // The case 0 and case 1 samples are built from the same field values, so they
                // differ only through no.
                case 0:
                    shiwakes.Add(new ShiwakePresume()
                    {
                        dent_no = no + 1,
                        gyo_no = 3,
                        dent_date = 20220426,
                        dr_kmk_code = 21,
                        dr_kmk_name = "テスト名１",
                        dr_hoj_kmk_code = 12,
                        dr_hoj_kmk_name = "テスト名２",
                        dr_bmn_code = 1,
                        dr_bmn_name = "テスト名３",
                        dr_kazei_kubun_code = 5,
                        dr_jigyo_bunrui_code = 2,
                        dr_zei_shori_code = 111,
                        dr_keikasochi_code = "",
                        dr_zeiritsu = "8%軽",
                        dr_kingaku = 3450,
                        dr_shohizei = 3420,
                        cr_kmk_code = 7,
                        cr_kmk_name = "テスト名４",
                        cr_hoj_kmk_code = 1,
                        cr_hoj_kmk_name = "テスト名５",
                        cr_bmn_code = 99,
                        cr_bmn_name = "テスト名６",
                        cr_kazei_kubun_code = 12,
                        cr_jigyo_bunrui_code = 3,
                        cr_zei_shori_code = 2,
                        cr_keikasochi_code = "",
                        cr_zeiritsu = "0%",
                        cr_kingaku = 3500,
                        cr_shohizei = 42,
                        tekiyo = "てきよ",
                        hojo_tekiyo = "ほじょ　てきよ",
                        memo = "めも",
                        fusen1 = 0,
                        fusen2 = 1,
                        dent_shubetsu = 0,
                        predict_id = "00000000000000000000000000000000",
                        transaction_no = "00000000000000000000000000000000"
                    });
                    break;
                case 1:
                    shiwakes.Add(new ShiwakePresume()
                    {
                        dent_no = no + 1,
                        gyo_no = 3,
                        dent_date = 20220426,
                        dr_kmk_code = 21,
                        dr_kmk_name = "テスト名１",
                        dr_hoj_kmk_code = 12,
                        dr_hoj_kmk_name = "テスト名２",
                        dr_bmn_code = 1,
                        dr_bmn_name = "テスト名３",
                        dr_kazei_kubun_code = 5,
                        dr_jigyo_bunrui_code = 2,
                        dr_zei_shori_code = 111,
                        dr_keikasochi_code = "",
                        dr_zeiritsu = "8%軽",
                        dr_kingaku = 3450,
                        dr_shohizei = 3420,
                        cr_kmk_code = 7,
                        cr_kmk_name = "テスト名４",
                        cr_hoj_kmk_code = 1,
                        cr_hoj_kmk_name = "テスト名５",
                        cr_bmn_code = 99,
                        cr_bmn_name = "テスト名６",
                        cr_kazei_kubun_code = 12,
                        cr_jigyo_bunrui_code = 3,
                        cr_zei_shori_code = 2,
                        cr_keikasochi_code = "",
                        cr_zeiritsu = "0%",
                        cr_kingaku = 3500,
                        cr_shohizei = 42,
                        tekiyo = "てきよ",
                        hojo_tekiyo = "ほじょ　てきよ",
                        memo = "めも",
                        fusen1 = 0,
                        fusen2 = 1,
                        dent_shubetsu = 0,
                        predict_id = "00000000000000000000000000000000",
                        transaction_no = "00000000000000000000000000000000"
                    });
                    break;
                // The case 2 sample uses a different line number, slip date and amounts, and
                // longer names.
                case 2:
                    shiwakes.Add(new ShiwakePresume()
                    {
                        dent_no = no + 1,
                        gyo_no = 6,
                        dent_date = 20220425,
                        dr_kmk_code = 21,
                        dr_kmk_name = "テスト名１１１１１",
                        dr_hoj_kmk_code = 12,
                        dr_hoj_kmk_name = "テスト名２２２２２",
                        dr_bmn_code = 1,
                        dr_bmn_name = "テスト名３３３３３",
                        dr_kazei_kubun_code = 5,
                        dr_jigyo_bunrui_code = 2,
                        dr_zei_shori_code = 111,
                        dr_keikasochi_code = "",
                        dr_zeiritsu = "8%軽",
                        dr_kingaku = 3420,
                        dr_shohizei = 3400,
                        cr_kmk_code = 7,
                        cr_kmk_name = "テスト名４４４４４",
                        cr_hoj_kmk_code = 1,
                        cr_hoj_kmk_name = "テスト名５５５５５",
                        cr_bmn_code = 99,
                        cr_bmn_name = "テスト名６６６６６",
                        cr_kazei_kubun_code = 12,
                        cr_jigyo_bunrui_code = 3,
                        cr_zei_shori_code = 2,
                        cr_keikasochi_code = "",
                        cr_zeiritsu = "0%",
                        cr_kingaku = 3500,
                        cr_shohizei = 42,
                        tekiyo = "てきよ３",
                        hojo_tekiyo = "ほじょ　てきよ３",
                        memo = "めも",
                        fusen1 = 0,
                        fusen2 = 1,
                        dent_shubetsu = 0,
                        predict_id = "00000000000000000000000000000000",
                        transaction_no = "00000000000000000000000000000000"
                    });
                    break;
            }
        }

        /// <summary>
        /// This lock object is static, so every CViewerAction shares it and Action calls from any
        /// instance or thread never overlap.
        /// </summary>
        static object _lockObj = new object();
    }
}
