/*
 * Packs structures into unmanaged memory and sends them to another window as copy-data records,
 * and copies incoming copy-data payloads out of received messages. It also keeps the DaImage and
 * DaLink tables of the dataset on CData.Instance in step, and handles folders, files, thumbnails,
 * short strings and message boxes. Every table helper works on that one dataset, and the editing
 * ones call AcceptChanges, so no row is left as a pending change. MakeLinkData and DeleteLinkData
 * both recompute the owning image row's status from its remaining links through GetImageStatus.
 * SendMsg frees its blocks before returning, while the payload block from GetMessage belongs to
 * the caller and can be released with FreeMemory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Evnevo.VM1EX.SyohyoData;
using Evnevo.VCAM.Model;
using System.Drawing.Imaging;

namespace Evnevo.VM1EX
{
    /// <summary>
    /// All members are static; shared state is reached through CData.Instance and logging through
    /// CLog.Instance.
    /// </summary>
    public static class CCom
    {
        #region DLLImport
        [DllImport("User32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
        #endregion DLL宣言

        #region publicメソッド

        /// <summary>
        ///  PostMessage/SendMessage用のメッセージ送信処理
        /// </summary>
        /// <param name="hwnd">送信先ウィンドウハンドル</param>
        /// <param name="msgId">メッセージID</param>
        /// <param name="data">構造体データ</param>
        /// <param name="data2">メッセージ毎の２個目の引数(idが143:SEND_AUTO_SWKの時はDT_REQ_SEND_AUTO_SWK_KEY_COUNT型データ)</param>
        /// <param name="data3">３個目の引数(idが143:SEND_AUTO_SWKの時はDT_REQ_SEND_AUTO_SWK_KEY型データ)</param>
        /// <param name="data4">４個目の引数(idが143:SEND_AUTO_SWKの時はDT_REQ_SEND_AUTO_SWK_NO_COUNTデータ)</param>
        /// <param name="data5">５個目の引数(idが143:SEND_AUTO_SWKの時はDT_REQ_SEND_AUTO_SWK_NO型データ)</param>
        /// <param name="data6">６個目の引数(idが143:SEND_AUTO_SWKの時はDT_REQ_SEND_AUTO_SWK_ITEM型データ)</param>
        /// <returns>処理結果</returns>
        public static int SendMsg(IntPtr hwnd, int msgId, object data, object data2 = null, object data3 = null, object data4 = null, object data5 = null, object data6 = null)
        {
            // Both pointers start at IntPtr.Zero so the finally block can pass them to FreeMemory
            // unconditionally; FreeMemory skips Zero, which covers the no-payload IDs, the
            // unknown-ID path and a failure before allocation.
            IntPtr prt_sendData = IntPtr.Zero;                                  // sendDataへのポインタ
            IntPtr prt_copyData = IntPtr.Zero;                                  // copyDataへのポインタ
            int sendDataSize = 0;                                               // sendDataのサイズ
            // Stays 0 unless SendMessage returns, so an unknown ID or any exception before the
            // send yields 0.
            int iRes = 0;                                                       // 戻り値

            try
            {
                // Each case logs the outgoing request, then either marshals its structure into a
                // freshly allocated block or, for IDs without a payload, leaves the pointer at
                // Zero and the size at 0, so the record carries only the ID.
                switch (msgId)
                {
                    // ステータス通知
                    case CComDef.ID_NOTICE_STATUS:
                        {
                            // Logging runs before the cast, so a data object of the wrong type is
                            // still logged; the cast then throws, the catch below logs it and no
                            // message is sent.
                            CLog.Instance.OutSendMsg(hwnd, msgId, data);
                            // The cast unboxes a copy, which is written into a block of exactly
                            // its marshalled size, with fDeleteOld false because the new block
                            // holds no earlier structure to release.
                            DT_NOTICE_STATUS iSd = (DT_NOTICE_STATUS)data;

                            // データサイズを取得
                            sendDataSize = Marshal.SizeOf(typeof(DT_NOTICE_STATUS));
                            // データを格納するメモリを確保
                            prt_sendData = Marshal.AllocHGlobal(sendDataSize);
                            // 構造体へ設定
                            Marshal.StructureToPtr(iSd, prt_sendData, false);
                            break;
                        }

                    // 結審判定通知
                    case CComDef.ID_NOTICE_END_JUDGE:
                        {
                            CLog.Instance.OutSendMsg(hwnd, msgId, data);
                            // Same single-structure pattern as the status notice, using
                            // DT_NOTICE_END_JUDGE.
                            DT_NOTICE_END_JUDGE iSd = (DT_NOTICE_END_JUDGE)data;

                            // データサイズを取得
                            sendDataSize = Marshal.SizeOf(typeof(DT_NOTICE_END_JUDGE));
                            // データを格納するメモリを確保
                            prt_sendData = Marshal.AllocHGlobal(sendDataSize);
                            // 構造体へ設定
                            Marshal.StructureToPtr(iSd, prt_sendData, false);
                            break;
                        }

                    // 証憑ビューワー終了通知を総合会計へ通知
                    case CComDef.ID_NOTICE_VIEW_END:
                        {
                            // No payload: data only reaches the log, and the record is sent with
                            // cbData 0 and a null lpData.
                            CLog.Instance.OutSendMsg(hwnd, msgId, data);
                            break;
                        }

                    // プロキシ情報要求
                    case CComDef.ID_REQ_PROXY_INFO:
                        {
                            // Like the end-of-view notice, only the ID travels; the same holds for
                            // the two request IDs that follow.
                            CLog.Instance.OutSendMsg(hwnd, msgId, data);
                            break;
                        }

                    // KC証明書要求（類似：ID_REQ_PROXY_INFO）
                    case CComDef.ID_REQ_KC_CERT:
                        {
                            CLog.Instance.OutSendMsg(hwnd, msgId, data);
                            break;
                        }

                    // 紐付情報要求
                    case CComDef.ID_REQ_LINK_INFO:
                        {
                            CLog.Instance.OutSendMsg(hwnd, msgId, data);
                            break;
                        }

                    // 紐づく証憑一覧を要求
                    case CComDef.ID_REQ_SWK_NARROW:
                        {
                            CLog.Instance.OutSendMsg(hwnd, msgId, data);
                            // Same single-structure pattern as ID_NOTICE_STATUS, using
                            // DT_REQ_SWK_NARROW.
                            DT_REQ_SWK_NARROW narrowData = (DT_REQ_SWK_NARROW)data;

                            // データサイズを取得
                            sendDataSize = Marshal.SizeOf(typeof(DT_REQ_SWK_NARROW));
                            // データを格納するメモリを確保
                            prt_sendData = Marshal.AllocHGlobal(sendDataSize);
                            // 構造体へ設定
                            Marshal.StructureToPtr(narrowData, prt_sendData, false);
                            break;
                        }

                    // 紐付情報要求（紐付解除やWSクローズ時に送ることで紐付けexeに元の一覧を再送してもらう）
                    case CComDef.ID_REQ_SEND_AUTO_SWK:
                        {
                            // Builds one contiguous variable-length block: the header, then for
                            // each of SwkCount entries a key-count record, that entry's key
                            // records, a number-count record, the same number of number records
                            // and one item record, laid back to back.
                            CLog.Instance.OutSendMsg(hwnd, msgId, data);

                            DT_REQ_SEND_AUTO_SWK_HEAD head = (DT_REQ_SEND_AUTO_SWK_HEAD)data;
                            // SwkCount from the header drives both the size and the packing loop,
                            // so data2 to data6 each need at least that many entries.
                            Int32 n32SwkCount = head.SwkCount;
                            int count = Marshal.SizeOf(typeof(DT_REQ_SEND_AUTO_SWK_HEAD));
                            int item = Marshal.SizeOf(typeof(DT_REQ_SEND_AUTO_SWK_ITEM));

                            // SWK_KEYの件数を取得
                            List<DT_REQ_SEND_AUTO_SWK_KEY_COUNT> KeyCountList = (List<DT_REQ_SEND_AUTO_SWK_KEY_COUNT>)data2;
                            int totalKeyCount = 0;
                            for (int i = 0; i < n32SwkCount; i++)
                            {
                                // data2 is indexed here before the null checks further down, so
                                // with SwkCount above zero a null or short list throws, the catch
                                // logs it and nothing is sent.
                                totalKeyCount += KeyCountList[i].ShohyoKeyCount;
                            }
                            // Record sizes for the layout: with n entries and K keys in total the
                            // block needs count + (keyCount + noCount + item) * n + (key + no) * K
                            // bytes. Example: two entries with 1 and 3 keys give n = 2 and K = 4,
                            // so count + 2 * (keyCount + noCount + item) + 4 * (key + no).
                            int keyCount = Marshal.SizeOf(typeof(DT_REQ_SEND_AUTO_SWK_KEY_COUNT));
                            int key = Marshal.SizeOf(typeof(DT_REQ_SEND_AUTO_SWK_KEY));
                            int noCount = Marshal.SizeOf(typeof(DT_REQ_SEND_AUTO_SWK_NO_COUNT));
                            int no = Marshal.SizeOf(typeof(DT_REQ_SEND_AUTO_SWK_NO));

                            // サイズ
                            sendDataSize = count + (keyCount + noCount + item) * n32SwkCount + (key + no) * totalKeyCount;

                            // アドレスの初期化
                            prt_sendData = Marshal.AllocHGlobal(sendDataSize);

                            // ヘッダー情報をstructに設定
                            Marshal.StructureToPtr(head, prt_sendData, false);

                            // 構造体へ設定
                            if (data2 != null && data3 != null && data4 != null && data5 != null && data6 != null)
                                if (n32SwkCount > 0) // 紐付情報がある場合
                                {
                                    // Reached only when all five lists are given and there is at
                                    // least one entry; with SwkCount 0 the block is exactly the
                                    // header, already written above.
                                    List<DT_REQ_SEND_AUTO_SWK_KEY_COUNT> vecSaSwkKeysCount = (List<DT_REQ_SEND_AUTO_SWK_KEY_COUNT>)data2;
                                    List<DT_REQ_SEND_AUTO_SWK_KEY[]> vecaSwkKeys = (List<DT_REQ_SEND_AUTO_SWK_KEY[]>)data3;
                                    List<DT_REQ_SEND_AUTO_SWK_NO_COUNT> vecSaSwkOdNumbersCount = (List<DT_REQ_SEND_AUTO_SWK_NO_COUNT>)data4;
                                    List<DT_REQ_SEND_AUTO_SWK_NO[]> vecaSwkOdNumbers = (List<DT_REQ_SEND_AUTO_SWK_NO[]>)data5;
                                    List<DT_REQ_SEND_AUTO_SWK_ITEM> vecSaItem = (List<DT_REQ_SEND_AUTO_SWK_ITEM>)data6;

                                    // Running total of keys written by earlier entries; because
                                    // each entry writes as many number records as keys, the same
                                    // value also counts earlier number records.
                                    int keyFirstPos = 0;
                                    for (int i = 0; i < n32SwkCount; i++)
                                    {
                                        // Start of entry i: the header, then i complete entries,
                                        // that is i records of each count type, i items, and
                                        // keyFirstPos keys and numbers. In the 1-and-3 example
                                        // entry 1 starts at count + keyCount + key + noCount + no
                                        // + item.
                                        IntPtr Ptr = IntPtr.Add(prt_sendData, count + keyCount * i + key * keyFirstPos + noCount * i + no * keyFirstPos + item * i);
                                        // キーの件数を構造体に設定
                                        Marshal.StructureToPtr(vecSaSwkKeysCount[i], Ptr, false);
                                        // Key j of entry i follows that entry's own key-count
                                        // record, hence keyCount * (i + 1), plus the keyFirstPos +
                                        // j keys before it.
                                        for (int j = 0; j < vecSaSwkKeysCount[i].ShohyoKeyCount; j++)
                                        {
                                            // キーの構造体を設定
                                            Ptr = IntPtr.Add(prt_sendData, count + keyCount * (i + 1) + key * (keyFirstPos + j) + noCount * i + no * keyFirstPos + item * i);
                                            Marshal.StructureToPtr(vecaSwkKeys[i][j], Ptr, false);
                                        }
                                        // 番号の件数を構造体に設定
                                        Ptr = IntPtr.Add(prt_sendData, count + keyCount * (i + 1) + key * (keyFirstPos + vecSaSwkKeysCount[i].ShohyoKeyCount) + noCount * i + no * keyFirstPos + item * i);
                                        // The number-count record follows all keys of this entry,
                                        // which is why the key term adds this entry's
                                        // ShohyoKeyCount to keyFirstPos.
                                        Marshal.StructureToPtr(vecSaSwkOdNumbersCount[i], Ptr, false);
                                        // The number loop is bounded by ShohyoKeyCount, not by the
                                        // number-count record, so vecaSwkOdNumbers[i] needs at
                                        // least as many elements as vecaSwkKeys[i]; this matches
                                        // the (key + no) * totalKeyCount size term.
                                        for (int k = 0; k < vecSaSwkKeysCount[i].ShohyoKeyCount; k++)
                                        {
                                            // 番号の構造体を設定
                                            Ptr = IntPtr.Add(prt_sendData, count + keyCount * (i + 1) + key * (keyFirstPos + vecSaSwkKeysCount[i].ShohyoKeyCount) + noCount * (i + 1) + no * (keyFirstPos + k) + item * i);
                                            // Each number record sits after noCount * (i + 1)
                                            // count records and the keyFirstPos + k numbers before
                                            // it.
                                            Marshal.StructureToPtr(vecaSwkOdNumbers[i][k], Ptr, false);
                                        }
                                        // Advanced before the item offset is computed, so the item
                                        // lands after this entry's keys and numbers and the next
                                        // entry starts right after the item.
                                        keyFirstPos += vecSaSwkKeysCount[i].ShohyoKeyCount;
                                        // 全体情報構造体を設定
                                        Ptr = IntPtr.Add(prt_sendData, count + keyCount * (i + 1) + key * keyFirstPos + noCount * (i + 1) + no * keyFirstPos + item * i);
                                        // In the 1-and-3 example, entry 1's item ends at count + 2
                                        // * (keyCount + noCount + item) + 4 * (key + no), exactly
                                        // sendDataSize.
                                        Marshal.StructureToPtr(vecSaItem[i], Ptr, false);
                                    }
                                }
                            break;
                        }
                    default:
                        {
                            // An unknown ID is shown in a message box with the handle, the ID and
                            // its name from GetMsgIDName, and nothing is sent; both pointers are
                            // still Zero, so the finally block frees nothing.
                            ShowError(null, string.Format(CComDef.C_MSG_ERR_SENDMSG, hwnd, msgId, GetMsgIDName(msgId)));
                            return 0;
                        }
                }
                // The record carries the message ID in dwData, the payload size in cbData and the
                // payload pointer in lpData; the record itself is marshalled into unmanaged memory
                // because it is passed by pointer as lParam.
                COPYDATASTRUCT copyData = new COPYDATASTRUCT();                                     // sendDataをコピーするCOPYDATASTRUCT構造体
                copyData.dwData = (IntPtr)msgId;                                                      // dwDataにIDｾｯﾄ
                copyData.cbData = (uint)sendDataSize;                                               // cbDataにｻｲｽﾞｾｯﾄ
                copyData.lpData = prt_sendData;								                // lpDataにsendDataへのﾎﾟｲﾝﾀ設定
                int size = Marshal.SizeOf(copyData);								                // copyDataのサイズを取得
                prt_copyData = Marshal.AllocHGlobal(size);							                // データを格納するメモリを確保
                Marshal.StructureToPtr(copyData, prt_copyData, false);				                // 構造体へ設定
                // wParam carries CData.Instance.HandleViewer. Both unmanaged blocks are released
                // in finally as soon as this call returns, so the receiver has to read them before
                // returning.
                iRes = CWinAPI.SendMessage(hwnd, CComDef.WM_COPYDATA_, CData.Instance.HandleViewer, prt_copyData);
            }
            catch (Exception ex)
            {
                // Cast, marshalling and send errors are logged here, and iRes keeps the value it
                // had, 0 if SendMessage never returned.
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                //---確保したメモリを開放--------------------
                FreeMemory(prt_sendData);
                FreeMemory(prt_copyData);
            }
            return iRes;
        }

        /// <summary>
        ///  メッセージ受信処理
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public static MSG GetMessage(System.Windows.Forms.Message m)
        {
            // A default MSG is returned if reading the record fails.
            MSG msg = new MSG();
            try
            {
                // LParam is read as a COPYDATASTRUCT, laid out as SendMsg builds it: ID in dwData,
                // size in cbData, payload pointer in lpData.
                COPYDATASTRUCT cds = (COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(COPYDATASTRUCT));
                // The payload is copied into a new block because the sender's memory is only valid
                // while its send is in progress; msg.data therefore belongs to the caller, which
                // can release it with FreeMemory. With cbData 0 CopyMemory returns at once.
                IntPtr data = Marshal.AllocHGlobal((int)cds.cbData);
                CopyMemory((IntPtr)cds.lpData, data, (int)cds.cbData);
                msg.id = (int)cds.dwData;
                msg.size = (int)cds.cbData;
                msg.data = data;
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
            }

            return msg;
        }

        /// <summary>
        /// Builds a shortcut label from the modifier flags and the remaining key, for example
        /// Ctrl+A gives "Ctrl+A", Shift+Left gives "Shift+←", and Ctrl+Shift+A gives "Ctrl+Shift",
        /// a line break, then "+A".
        /// </summary>
        public static string GetKeysString(Keys keys)
        {
            string keysString = "";
            // Keys is a flags enum, so each mask tests one modifier; modifiers are listed in the
            // order Ctrl, Shift, Alt.
            if ((keys & Keys.Control) > 0)
            {
                keysString = "Ctrl";
            }
            if ((keys & Keys.Shift) > 0)
            {
                if (keysString != "")
                {
                    keysString += "+";
                }
                keysString += "Shift";
            }
            if ((keys & Keys.Alt) > 0)
            {
                if (keysString != "")
                {
                    keysString += "+";
                }
                keysString += "Alt";
            }
            // 修飾キーの文字列が長い場合は修飾キーとキーの間で改行する
            if (keysString.Length > 5)
            {
                // A limit of 5 keeps any single modifier ("Ctrl", "Shift", "Alt") on one line,
                // while two or three joined by + always exceed it.
                keysString += "\n";
            }
            // CtlかShiftかAltと組み合わせる場合はキーの前にプラス記号を追加
            if (keysString != "")
            {
                // Appended after the optional line break, so on two lines the + starts the second
                // line.
                keysString += "+";
            }

            // 組み合わせのキー文字列を取得
            Keys withoutModifiers = keys & ~Keys.Control & ~Keys.Shift & ~Keys.Alt;
            // Only the key code is left once the modifier bits are removed. Left and Right become
            // arrow glyphs; any other code uses its enum name, e.g. Keys.F5 gives "F5", and a
            // value without a name adds nothing because Enum.GetName returns null.
            switch (withoutModifiers)
            {
                case Keys.Left:
                    keysString += "←";		// 左向き矢印
                    break;
                case Keys.Right:
                    keysString += "→";		// 右向き矢印
                    break;
                default:
                    keysString += Enum.GetName(typeof(Keys), withoutModifiers);		// キーを表す文字列を取得
                    break;
            }
            return keysString;
        }

        /// <summary>
        /// メッセージIDから、メッセージ名を取得します。
        /// </summary>
        /// <param name="id">メッセージID</param>
        /// <returns>メッセージ名</returns>
        public static string GetMsgIDName(int id)
        {
            // Gives log and error text a readable name: the constant's name for a listed ID and
            // the decimal number for any other, e.g. an unlisted 999 gives "999".
            string buf = "";

            switch (id)
            {
                case CComDef.ID_SEND_KEYS:         buf = "ID_SEND_KEYS";               break;
                case CComDef.ID_REQ_STATUS:        buf = "ID_REQ_STATUS";              break;
                case CComDef.ID_NOTICE_STATUS:     buf = "ID_NOTICE_STATUS";           break;
                case CComDef.ID_REQ_LINK_INFO:     buf = "ID_REQ_LINK_INFO";           break;
                case CComDef.ID_NOTICE_LINK_INFO:  buf = "ID_NOTICE_LINK_INFO";        break;
                case CComDef.ID_REQ_END_JUDGE:     buf = "ID_REQ_END_JUDGE";           break;
                case CComDef.ID_NOTICE_END_JUDGE:  buf = "ID_NOTICE_END_JUDGE";        break;
                case CComDef.ID_REQ_END:           buf = "ID_REQ_END";                 break;
                case CComDef.ID_NOTICE_VIEW_END:   buf = "ID_NOTICE_VIEW_END";         break;
                case CComDef.ID_NOTICE_LINK_TEMP:  buf = "ID_NOTICE_LINK_TEMP";        break;
                case CComDef.ID_NOTICE_LINK_CAN_TEMP: buf = "ID_NOTICE_LINK_CAN_TEMP"; break;
                case CComDef.ID_REQ_KC_CERT:       buf = "ID_REQ_KC_CERT";             break;
                case CComDef.ID_NOTICE_KC_CERT:    buf = "ID_NOTICE_KC_CERT";          break;
                case CComDef.ID_REQ_PROXY_INFO:    buf = "ID_REQ_PROXY_INFO";          break;
                case CComDef.ID_NOTICE_PROXY_INFO: buf = "ID_NOTICE_PROXY_INFO";       break;
                case CComDef.ID_NOTICE_SWK:        buf = "ID_NOTICE_SWK";              break;
                case CComDef.ID_REQ_SWK_NARROW:    buf = "ID_REQ_SWK_NARROW";          break;
                case CComDef.ID_NOTICE_SWK_NARROW: buf = "ID_NOTICE_SWK_NARROW";       break;
                case CComDef.ID_REQ_SEND_AUTO_SWK: buf = "ID_REQ_SEND_AUTO_SWK";       break;
                case CComDef.ID_NOTICE_SEND_AUTO_SWK: buf = "ID_NOTICE_SEND_AUTO_SWK"; break;
                case CComDef.ID_NOTICE_FEEDBACK:   buf = "ID_NOTICE_FEEDBACK";         break;
                case CComDef.IDW_DOWNLOAD_IMG:     buf = "IDW_DOWNLOAD_IMG";           break;
                default:                           buf = id.ToString();                break;
            }
            return buf;
        }

        /// <summary>
        /// ステータス通知
        /// </summary>
        /// <param name="sts">ステータス</param>
        /// <param name="msg">サブコメント</param>
        /// <returns></returns>
        public static int SendMsgStatus(EV_STATUS sts, string msg)
        {
            // Fills the status notice with the viewer version, this window's handle cast to int,
            // the status and a trimmed comment, then sends it to HandleMa1 and returns SendMsg's
            // result.
            DT_NOTICE_STATUS ns = new DT_NOTICE_STATUS();
            ns.nVer = CData.Instance.ViewerVersion;
            ns.hWnd = (int)CData.Instance.HandleViewer;
            ns.nStatus = sts;
            // A comment of up to 100 Shift-JIS bytes passes unchanged; a longer one keeps only its
            // first 100 bytes.
            ns.StatusComment = MidB(msg, 1, 100);
            return SendMsg(CData.Instance.HandleMa1, CComDef.ID_NOTICE_STATUS, ns);
        }

        /// <summary>
        /// メモリの内容をコピー
        /// </summary>
        /// <param name="src">コピー元</param>
        /// <param name="dst">コピー先</param>
        /// <param name="size">サイズ</param>
        public static void CopyMemory(IntPtr src, IntPtr dst, int size)
        {
            // Copies through a managed buffer with two Marshal.Copy calls; the source comes first,
            // then the destination. A Zero pointer on either side or a size of 0 makes it a no-op.
            if (src == IntPtr.Zero) return;
            if (dst == IntPtr.Zero) return;
            if (size == 0) return;
            byte[] buf = new byte[size];
            Marshal.Copy(src, buf, 0, size);
            Marshal.Copy(buf, 0, dst, size);
        }

        /// <summary>
        /// VB6のMidBファンクションの置き換え
        /// </summary>
        /// <param name="stTarget">対象文字列</param>
        /// <param name="iStart">開始位置（byte値）</param>
        /// <param name="iByteSize">取得サイズ（byte値）</param>
        /// <returns></returns>
        public static string MidB(string stTarget, int iStart, int iByteSize)
        {
            // Code page 932 is Shift-JIS, so positions and lengths count bytes, with most Japanese
            // characters taking two.
            Encoding encSjis = Encoding.GetEncoding(932);

            byte[] stByte = encSjis.GetBytes(stTarget);                                         // byte[]に変換

            // Text shorter than the requested byte count is returned whole whatever iStart is, so
            // "abc" with size 100 stays "abc".
            if (stByte.Length < iByteSize)
            {
                return stTarget;
            }

            // iStart is 1-based as in VB. A cut inside a two-byte character leaves a lone lead
            // byte that does not decode to the original character, and a range running past the
            // last byte makes GetString throw.
            return encSjis.GetString(stByte, iStart - 1, iByteSize);                            // 必要部分を返す
        }

        /// <summary>
        /// DT_IMAGEデータ作成
        /// </summary>
        /// <param name="inf">DT_IMAGE</param>
        /// <param name="imageFileName">証憑画像ファイル名</param>
        /// <param name="thumbFileName">サムネイル画像ファイル名</param>
        public static void MakeDaImage(EvidenceImageEx inf, string imageFileName, string thumbFileName)
        {
            // Inserts or updates the DaImage row keyed by company code and uuid. Fields under the
            // first marker are set only when the row is created; kind, number, edit flag, file
            // names and status below are rewritten on every call.
            try
            {
                DsSyohyo ds = CData.Instance.DsSyohyo;
                // The status applied at the end is EV_LINKTEMP when inf.Edited is 1 and NOCAP for
                // any other value, for new and existing rows alike.
                DsSyohyo.DaImageDataTable dt = ds.DaImage;

                // imageExpand状態
                short status = inf.Edited == 1 ? (short)E_SYOHYO_STATUS.EV_LINKTEMP : (short)E_SYOHYO_STATUS.NOCAP;

                // そのuuidのdataがなかったら新規作成
                DsSyohyo.DaImageRow dr = dt.NewDaImageRow();
                // New rows take UniKCd from inf.UniCCd, so the lookup uses that field as well;
                // when several rows match, the first is reused.
                DsSyohyo.DaImageRow[] drs = (DsSyohyo.DaImageRow[])dt.Select(string.Format("UniKCd={0} and Uuid='{1}'", inf.UniCCd, inf.Uuid));
                if (drs.Length == 0)
                {
                    dr = dt.NewDaImageRow();

                    // 一度だけセットする項目
                    dr.UniKCd = inf.UniCCd;
                    dr.Uuid = inf.Uuid;

                    // Only a starting value; the status computed above overwrites it before
                    // AcceptChanges.
                    dr.status = (short)E_SYOHYO_STATUS.NOCAP;
                    dr.imageRoll = 0;

                    //  ↓とりあえず更新項目
                    dr.GroupNo = inf.GroupNo;
                    dr.RelationNo = inf.RelationNo;
                    dr.JunNo = inf.JunNo;
                    dr.UserMemo = inf.Memo;
                    if (inf.PdfJunNo != 0)
                    {
                        // Join info has the form number/count, e.g. PdfJunNo 2 and PdfShoruiCount
                        // 5 give "2/5"; a PdfJunNo of 0 leaves both join fields empty.
                        dr.JoinInfo = $"{inf.PdfJunNo}/{inf.PdfShoruiCount}";
                        dr.LeadJoin = inf.PdfSentoEviNo;
                    }
                    else
                    {
                        dr.JoinInfo = "";
                        dr.LeadJoin = "";
                    }
                    dr.DocKbn = inf.UniKCd;
                    dr.expand = false;

                    dt.Rows.Add(dr);
                }
                else
                {
                    // An existing row keeps its group, order, memo, join, roll and document
                    // fields; only the assignments below change it.
                    dr = drs[0];
                }

                // ↑そのままセットしておけば非同期共有でステータスが更新されたときに画像フォルダから無駄なくファイルを探しにいける

                dr.Kind = inf.Kind;
                // Rewritten on every call, so registering an image again with new file names or a
                // changed Edited flag updates the row in place.
                dr.EviNo = inf.EviNo;
                dr.Edited = inf.Edited;
                dr.FileName = imageFileName;
                dr.FileNameThumb = thumbFileName;
                dr.status = status;

                // Commits every table in the dataset, so the new or changed row ends up Unchanged
                // instead of Added or Modified.
                ds.AcceptChanges();
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// DT_IMAGEデータ削除マークセット
        /// </summary>
        /// <param name="uniKCd">法人コード</param>
        /// <param name="uuid">uuid</param>
        public static void MakeDaImageDelete(long uniKCd, string uuid)
        {
            // Marks a DaImage row as deleted instead of removing it. With no row yet, a stub
            // holding only the key, DELETE status, roll 0 and an empty memo is added, so a later
            // MakeDaImage for the same key finds that row and overwrites its status.
            try
            {
                DsSyohyo ds = CData.Instance.DsSyohyo;
                DsSyohyo.DaImageDataTable dt = ds.DaImage;
                DsSyohyo.DaImageRow dr = dt.NewDaImageRow();
                DsSyohyo.DaImageRow[] drs = (DsSyohyo.DaImageRow[])dt.Select(string.Format("UniKCd={0} and Uuid='{1}'", uniKCd, uuid));
                if (drs.Length == 0)
                {
                    dr = dt.NewDaImageRow();

                    // 一度だけセットする項目
                    dr.UniKCd = uniKCd;
                    dr.Uuid = uuid;

                    dr.status = (short)E_SYOHYO_STATUS.DELETE;
                    dr.imageRoll = 0;
                    dr.UserMemo = "";

                    dt.Rows.Add(dr);
                    ds.AcceptChanges();
                }
                else
                {
                    // An existing row keeps all its other fields; only its status changes.
                    drs[0].status = (short)E_SYOHYO_STATUS.DELETE;
                    ds.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// ビュー表示対象DaImage取得
        /// </summary>
        /// <returns></returns>
        public static DsSyohyo.DaImageRow[] GetViewData()
        {
            // Viewable images are Kind 1 rows with one of the three listed status values, in group
            // order and then position; rows with any other status value are left out.
            string filter = "";
            string sorter = "GroupNo, JunNo";

            // Kind == 1 and (status = -1 or status = 1 or status = 2)
            filter = string.Format("Kind=1 and status IN ({0}, {1}, {2})", (short)E_SYOHYO_STATUS.NOCAP, (short)E_SYOHYO_STATUS.EV_LINKNO, (short)E_SYOHYO_STATUS.IN_SYSTEM);
            return (DsSyohyo.DaImageRow[])CData.Instance.DsSyohyo.DaImage.Select(filter, sorter);
        }

        /// <summary>
        /// 画像回転情報設定
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="imageRoll"></param>
        public static void SetImageRoll(string uuid, short imageRoll)
        {
            // Matches on uuid alone, across all companies and kinds, and updates only the first
            // match; with no match nothing happens. AcceptChanges on that row keeps the new roll
            // from showing as a pending change.
            string filter = string.Format("uuid = '{0}'", uuid);
            DsSyohyo.DaImageRow[] drs = (DsSyohyo.DaImageRow[])CData.Instance.DsSyohyo.DaImage.Select(filter);
            if ((drs != null) && drs.Length > 0)
            {
                drs[0].imageRoll = imageRoll;
                drs[0].AcceptChanges();
            }
        }

        /// <summary>
        /// DaLink情報を取得
        /// </summary>
        /// <param name="shohyoKey">証憑キー</param>
        /// <param name="SwkSerNo">証憑シリアルNo</param>
        /// <returns></returns>
        public static DsSyohyo.DaLinkRow GetDaLink(string shohyoKey, int SwkSerNo)
        {
            // Finds the link for the current company, the given uuid string and transaction
            // number; returns the first match, or null when there is none or the query throws.
            try
            {
                DataRow[] drs = CData.Instance.DsSyohyo.DaLink.Select(string.Format("UniKCd={0} and uuid='{1}' and SwkSerNo={2}", CData.Instance.Uni_c_code, shohyoKey, SwkSerNo));
                if (drs != null && drs.Length > 0)
                {
                    return (DsSyohyo.DaLinkRow)drs[0];
                }
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// DaLinkData作成
        /// </summary>
        /// <param name="SwkSerNo">証憑取引番号</param>
        /// <param name="denno">伝票番号</param>
        /// <param name="shohyoKey">証憑キー</param>
        /// <param name="status">証憑状態</param>
        /// <returns></returns>
        public static void MakeLinkData(int SwkSerNo, int denno, byte[] shohyoKey, E_SYOHYO_STATUS status)
        {
            // Creates or updates the DaLink row for the image and transaction, then recomputes the
            // image's status from all of its links.
            CData cData = CData.Instance;
            try
            {
                DsSyohyo ds = cData.DsSyohyo;
                DsSyohyo.DaLinkDataTable dt = ds.DaLink;
                // Guid(byte[]) needs exactly 16 bytes; any other length throws and the catch logs
                // it with nothing changed. Format N gives 32 hex digits without hyphens, the same
                // form IsExistShohyo uses for its lookups.
                string uuid = new Guid(shohyoKey).ToString("N");

                // 紐付情報が定義シートの証憑にあるか確認
                string filter = string.Format($"Kind=1 and uuid='{uuid}'");
                // A link is stored only when a Kind 1 image with this uuid exists, for any
                // company; otherwise only the status refresh and the cleanup below run.
                DataRow[] drs = CData.Instance.DsSyohyo.DaImage.Select(filter);
                if (drs != null && drs.Length > 0)
                {
                    DsSyohyo.DaLinkRow daLink = GetDaLink(uuid, SwkSerNo);

                    // An existing link keeps its uuid and company and gets only the new slip
                    // number and status.
                    if (daLink == null)
                    {
                        daLink = dt.NewDaLinkRow();
                        daLink.Uuid = uuid;
                        daLink.SwkSerNo = SwkSerNo;
                        daLink.denno = denno;
                        daLink.UniKCd = cData.Uni_c_code;
                        daLink.status = (short)status;
                    
                        dt.Rows.Add(daLink);
                    }
                    else
                    {
                        daLink.denno = denno;
                        daLink.status = (short)status;
                    }
                }
                // The image status follows its links: GetImageStatus returns the lowest status
                // among them, or NOCAP when none remain.
                DsSyohyo.DaImageRow imageInfo = GetViewDataByUuid(uuid);
                if (imageInfo != null)
                {
                    imageInfo.status = GetImageStatus(uuid);
                }
                // After a temporary link to a nonzero transaction is stored, the link with
                // transaction number 0 for the same key is removed; DeleteLinkData deletes at most
                // one row and recomputes the image status again.
                if (SwkSerNo != 0 && status == E_SYOHYO_STATUS.EV_LINKTEMP) // 紐付情報を付与してdaImageのイメージステータスをE_SYOHYO_STATUS.EV_LINKTEMPに設定した場合
                {
                    // 他の紐付を解除
                    DeleteLinkData(0, shohyoKey);
                }
                // Commits the new or changed link and the refreshed image status.
                ds.AcceptChanges();
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// DaLinkData削除
        /// </summary>
        /// <param name="SwkSerNo"></param>
        /// <param name="shohyoKey"></param>
        public static void DeleteLinkData(int SwkSerNo, byte[] shohyoKey)
        {
            // Removes at most one link, the first that matches the current company, the
            // transaction number and the uuid, then refreshes the image status.
            CData cData = CData.Instance;
            try
            {
                string uuid = new Guid(shohyoKey).ToString("N");
                foreach (DsSyohyo.DaLinkRow row in cData.DsSyohyo.DaLink)
                {
                    if (row.UniKCd == cData.Uni_c_code && row.SwkSerNo == SwkSerNo && row.Uuid == uuid)
                    {
                        // Delete marks the row Deleted and the loop stops at once, so enumeration
                        // never goes on over a changed table; the row leaves the table at
                        // AcceptChanges below.
                        row.Delete();
                        break;
                    }
                }
                DsSyohyo.DaImageRow infoRow = GetViewDataByUuid(uuid);
                if (infoRow != null)
                {
                    // Select in GetImageStatus sees current rows only, so the link just marked
                    // Deleted no longer counts. Example: links with statuses 1 and 3, with the
                    // status-1 link removed, leave the image at 3.
                    infoRow.status = GetImageStatus(uuid);
                }
                cData.DsSyohyo.AcceptChanges();

            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 証憑状態を取得
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        public static short GetImageStatus(string uuid)
        {
            // Links for the uuid from every company are sorted by status ascending and the first
            // is taken, so the lowest wins; e.g. statuses 3, 1 and 2 give 1.
            CData cData = CData.Instance;
            string filter = string.Format($"Uuid='{uuid}'");
            DataRow[] drs = cData.DsSyohyo.DaLink.Select(filter, "status");
            if (drs == null || drs.Length == 0)
            {
                return (short)E_SYOHYO_STATUS.NOCAP;
            }
            return ((DsSyohyo.DaLinkRow)drs[0]).status;
        }

        /// <summary>
        /// DaImageのデータのうち、証憑キーに一致するデータを取得
        /// </summary>
        /// <returns></returns>
        public static DsSyohyo.DaImageRow GetViewDataByUuid(string uuid)
        {
            // Besides the uuid, this lookup requires Kind 1 and the current company code; it
            // returns the first match, or null when none or on error.
            try
            {
                CData cData = CData.Instance;
                string filter = $"Kind=1 and UniKCd={cData.Uni_c_code} and Uuid='{uuid}'";
                DataRow[] drs = cData.DsSyohyo.DaImage.Select(filter);
                if (drs != null && drs.Length > 0)
                {
                    return (DsSyohyo.DaImageRow)drs[0];
                }
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// 添付ファイル取得
        /// </summary>
        /// <returns></returns>
        public static DsSyohyo.DaImageRow[] GetAttachFile()
        {
            // Attachments are Kind 2 rows in group order and then position; no status condition
            // applies, so rows of every status are included. Null is returned only when the query
            // throws.
            try
            {
                string filter = string.Format("Kind=2");
                string sorter = "GroupNo,JunNo";
                return (DsSyohyo.DaImageRow[])CData.Instance.DsSyohyo.DaImage.Select(filter, sorter);
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
            }

            return null;
        }

        /// <summary>
        ///  証憑が存在するか確認
        /// </summary>
        /// <param name="uuids"></param>
        /// <returns></returns>
        public static bool IsExistShohyo(Guid[] uuids)
        {
            // Returns false at the first uuid with no DaImage row of any kind, status or company.
            // An empty array returns true, and so does a query failure once it is logged.
            try
            {
                foreach (Guid uuid in uuids)
                {
                    string filter = $"uuid='{uuid.ToString("N")}'";
                    DataRow[] drs = CData.Instance.DsSyohyo.DaImage.Select(filter);
                    if (drs == null || drs.Length == 0) return false;
                }
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
            }

            return true;
        }

        /// <summary>
        /// すべてのコントロールの取得
        /// </summary>
        /// <param name="top">topになるコントロール</param>
        /// <returns></returns>
        public static Control[] GetAllControls(Control top)
        {
            // Depth-first: each control is followed by all of its descendants before its next
            // sibling. Example: a form holding a panel with a button, then a label, yields panel,
            // button, label; the top control itself is not included.
            ArrayList controls = new ArrayList();
            foreach (Control ctl in top.Controls)
            {
                controls.Add(ctl);
                controls.AddRange(GetAllControls(ctl));
            }
            return (Control[])controls.ToArray(typeof(Control));
        }

        /// <summary>
        /// フォルダの作成
        /// </summary>
        /// <param name="path">作成先のパス</param>
        /// <param name="attrHidden">隠し属性指示</param>
        public static void CreateDirectory(string path, bool attrHidden = true)
        {
            // Directory.CreateDirectory also creates missing parents and succeeds when the folder
            // exists; only the last folder gets the Hidden flag, added unless attrHidden is false.
            // Failures are logged, not thrown.
            try
            {
                var dirInfo = Directory.CreateDirectory(path);
                if (attrHidden)
                {
                    dirInfo.Attributes = dirInfo.Attributes | FileAttributes.Hidden;
                }
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// ファイルをコピー
        /// </summary>
        /// <param name="soucePath">コピー元フォルダ</param>
        /// <param name="destPath">コピー先フォルダ</param>
        public static void CopyFiles(string soucePath, string destPath)
        {
            // Both folders must already exist, or nothing happens. Only files directly in the
            // source are copied, not subfolders, and existing targets are overwritten.
            if (!Directory.Exists(soucePath)) return;
            if (!Directory.Exists(destPath)) return;

            DirectoryInfo sourceDir = new DirectoryInfo(soucePath);
            FileInfo[] files = sourceDir.GetFiles();
            foreach (FileInfo file in files)
            {
                try
                {
                    // ChgExt gives .jpg files, in any letter case, the C_EXT_JPG_ extension and
                    // leaves other names alone. A failure on one file is logged and the loop moves
                    // on.
                    var destFileName = ChgExt(System.IO.Path.Combine(destPath, file.Name));
                    file.CopyTo(destFileName, true);
                }
                catch (Exception ex)
                {
                    CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        /// <summary>
        /// Moves one file with MoveFileEx, replacing an existing target. A missing source only
        /// writes a log line; any other failure falls back to File.Copy with overwrite, then
        /// File.Delete.
        /// </summary>
        public static void MoveFile(string souceFile, string destFile)
        {
            try
            {
                // same volume: move (fast), cross volume: copy+delete (auto fallback)
                const uint MOVEFILE_REPLACE_EXISTING   = 0x01;
                const uint MOVEFILE_COPY_ALLOWED       = 0x02;
                if (CWinAPI.MoveFileEx(souceFile, destFile, MOVEFILE_REPLACE_EXISTING | MOVEFILE_COPY_ALLOWED))
                {
                    return;
                }

                // Error code
                int error = Marshal.GetLastWin32Error();
                // 2: ERROR_FILE_NOT_FOUND, 3: ERROR_PATH_NOT_FOUND
                if (error == 2 || error == 3)
                {
                    CLog.Instance.Out($"[MoveFile]移動元なし：{souceFile}");
                    return;
                }

                CLog.Instance.Out($"[MoveFile]MoveFileEx失敗(LastError={error})、コピーで代替：{souceFile}");
                // If the copy throws, the delete is skipped, so the source stays in place and the
                // catch logs the error.
                File.Copy(souceFile, destFile, true);
                File.Delete(souceFile);
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// ファイル移動
        /// </summary>
        /// <param name="soucePath">移動元フォルダ</param>
        /// <param name="destPath">移動先フォルダ</param>
        public static void MoveFiles(string soucePath, string destPath)
        {
            // Same existence checks as CopyFiles; only top-level files move, and desktop.ini,
            // Thumbs.db and hidden or system files stay behind.
            if (!Directory.Exists(soucePath)) return;
            if (!Directory.Exists(destPath)) return;

            DirectoryInfo sourceDir = new DirectoryInfo(soucePath);
            FileInfo[] files = sourceDir.GetFiles();

            foreach (FileInfo file in files)
            {
                if (IsSystemFile(file))
                {
                    continue;
                }

                // Each file goes through MoveFile, which logs its own failures, so the remaining
                // files still move.
                MoveFile(file.FullName, ChgExt(System.IO.Path.Combine(destPath, file.Name)));
            }
        }

        /// <summary>
        /// Name checks ignore case, so THUMBS.DB also counts; any file carrying the Hidden or
        /// System attribute counts as well.
        /// </summary>
        private static bool IsSystemFile(FileInfo fileInfo)
        {
            if (string.Compare(fileInfo.Name, "desktop.ini", true) == 0)
            {
                return true;
            }

            if (string.Compare(fileInfo.Name, "Thumbs.db", true) == 0)
            {
                return true;
            }

            return (fileInfo.Attributes & (FileAttributes.Hidden | FileAttributes.System)) != 0;
        }


        /// <summary>
        /// フォルダを削除
        /// </summary>
        /// <param name="path">削除対象のフォルダ</param>
        /// <returns>処理結果</returns>
        public static bool DeleteDirectory(string path)
        {
            // A path that does not exist counts as success. Read-only flags are cleared across the
            // folder tree before the recursive delete; any failure is logged and returns false.
            try
            {
                if (Directory.Exists(path))
                {
                    // 読み取り専用のフォルダがあると削除できないので、読み取り専用属性を解除する
                    UpdateDirectoryAttributes(new DirectoryInfo(path));
                    Directory.Delete(path, true);
                }
                return true;
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// 読み取り専用属性の解除
        /// </summary>
        /// <param name="dinfo"></param>
        private static void UpdateDirectoryAttributes(DirectoryInfo dinfo)
        {
            // 読み取り専用属性を解除
            dinfo.Attributes = dinfo.Attributes & ~FileAttributes.ReadOnly;

            // ディレクトリ直下のディレクトリ以下に対して再帰呼び出し
            foreach (DirectoryInfo info in dinfo.GetDirectories())
            {
                // Recursion reaches every depth of subfolders; only folder attributes are changed,
                // file attributes are left as they are.
                UpdateDirectoryAttributes(info);
            }
        }

        /// <summary>
        /// 画像無しファイル名取得
        /// </summary>
        /// <returns></returns>
        public static string GetNoImageFileName()
        {
            // The path is the user's Documents folder, then C_DOWNLOAD_PATH formatted with
            // Ma1APVersion, then C_NOIMAGE_FILE, and the file is created on demand. There is no
            // catch here, so a save failure, such as a missing folder, reaches the caller.
            string noimageFileName = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),string.Format(CComDef.C_DOWNLOAD_PATH, CData.Instance.Ma1APVersion)), CComDef.C_NOIMAGE_FILE);
            MakeNoImageFile(noimageFileName);
            return noimageFileName;
        }

        /// <summary>
        /// 画像無しファイル作成
        /// </summary>
        /// <param name="fileName"></param>
        private static void MakeNoImageFile(string fileName)
        {
            // An existing file is kept as is; only a missing one is written from the NoImage
            // resource as JPEG.
            if (!File.Exists(fileName))
            {
                Properties.Resources.NoImage.Save(fileName, ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// サムネイル画像作成
        /// </summary>
        /// <param name="imageFile"></param>
        /// <param name="thumbFile"></param>
        /// <returns></returns>
        public static bool MakeThumb(string imageFile, string thumbFile)
        {
            // Only a file whose upper-cased extension equals C_EXT_JPG_ gets a thumbnail; any
            // other extension returns false at once.
            string ext = Path.GetExtension(imageFile).ToUpper();
            if (ext.CompareTo(CComDef.C_EXT_JPG_) != 0) return false;          // jpg-> Thumb

            System.Drawing.Image Pic = null;
            Bitmap Image = null;
            MemoryStream ms = null;

            try
            {
                if (!File.Exists(imageFile)) return false;
                // True means a new thumbnail was written; false covers a missing source, a
                // reusable thumbnail, a non-JPEG source and any error.
                if (IsThumbUpToDate(thumbFile)) return false; // 再利用

                // Reading the bytes into a MemoryStream leaves the source file unlocked; the
                // stream must stay open while Pic is in use, so it is disposed in finally together
                // with the images.
                ms = new MemoryStream(File.ReadAllBytes(imageFile));
                Pic = System.Drawing.Image.FromStream(ms);
                Size size = CComDef.C_THUMB_MAKE_SIZE;
                // The picture is stretched to exactly C_THUMB_MAKE_SIZE, whatever its aspect
                // ratio.
                Image = new Bitmap(size.Width, size.Height);
                using (Graphics g = Graphics.FromImage(Image))
                {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;             // 半分ピクセル単位で描画
                    g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    g.DrawImage(Pic, new Rectangle(0, 0, size.Width, size.Height));
                }
                // Saved as JPEG at C_THUMB_QUALITY before the finally block disposes the bitmap.
                SaveThumbJpeg(Image, thumbFile, CComDef.C_THUMB_QUALITY);
                return true;
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
            finally
            {
                if (Pic != null)
                {
                    Pic.Dispose();
                }
                if (Image != null)
                {
                    Image.Dispose();
                }
                if (ms != null)
                {
                    ms.Dispose();
                }
            }
        }

        // 既存サムネを再利用できるか（存在・正しく読めるか・必要サイズ以上か）を判定
        public static bool IsThumbUpToDate(string thumbFile)
        {
            // A thumbnail counts as reusable only if it opens as an image and is at least
            // C_THUMB_MAKE_SIZE in both dimensions; it is not compared with its source file.
            if (string.IsNullOrEmpty(thumbFile)) return false;
            if (!File.Exists(thumbFile)) return false;
            try
            {
                // FileShare.ReadWrite allows opening a file another handle holds for writing, and
                // validateImageData false skips full validation, which is enough to read width and
                // height. Any read error means not reusable and is logged.
                using (var fs = new FileStream(thumbFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var img = Image.FromStream(fs, false, false))
                {
                    return img.Width >= CComDef.C_THUMB_MAKE_SIZE.Width
                        && img.Height >= CComDef.C_THUMB_MAKE_SIZE.Height;
                }
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        // JPEG 品質指定
        private static void SaveThumbJpeg(Image image, string filePath, long quality)
        {
            // Finds the installed JPEG encoder by its format GUID; without one the image is saved
            // with default settings and the quality value is not used.
            var jpgEncoder = ImageCodecInfo.GetImageEncoders()
                .FirstOrDefault(c => c.FormatID == System.Drawing.Imaging.ImageFormat.Jpeg.Guid);
            if (jpgEncoder == null)
            {
                image.Save(filePath, System.Drawing.Imaging.ImageFormat.Jpeg);
                return;
            }
            using (EncoderParameters p = new EncoderParameters(1))
            {
                // Quality goes in as a long, the type the Quality parameter takes, in the range 0
                // to 100.
                p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                image.Save(filePath, jpgEncoder, p);
            }
        }

        /// <summary>
        /// 文字列→数値へ変換
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int ToInt(string str)
        {
            // Null, non-numeric text and values outside the int range all give 0; e.g. "42" gives
            // 42 and "4.2" gives 0.
            int rtn = 0;
            if (int.TryParse(str, out rtn))
            {
                return rtn;
            }
            return 0;
        }

        /// <summary>
        /// 拡張子（JPG）とファイル名を変換
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string ChgExt(string fileName)
        {
            // Only the extension is checked, ignoring case: a path ending in b.jpg becomes its
            // folder plus "b" plus C_EXT_JPG_. For other names buf holds the whole path, and
            // Path.Combine returns a rooted second argument as it is, so such a path comes back
            // unchanged.
            var buf = Path.GetFileNameWithoutExtension(fileName);
            if (Path.GetExtension(fileName).ToUpper() == ".JPG")
            {
                buf += CComDef.C_EXT_JPG_;
            }
            else
            {
                buf = fileName;
            }
            return Path.Combine(Path.GetDirectoryName(fileName), buf);
        }

        /// <summary>
        /// パスワード表示
        /// </summary>
        /// <param name="pass">パスワード</param>
        /// <returns></returns>
        public static string DispPasswd(string pass)
        {
            // Shows the first character followed by three asterisks whatever the length, e.g.
            // "abcd" gives "a***"; null or empty gives an empty string.
            string buf = "";
            if (!string.IsNullOrEmpty(pass))
            {
                buf = pass.Substring(0, 1) + "***";
            }
            return buf;
        }

        /// <summary>
        /// エラー表示
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="msg"></param>
        public static void ShowError(IWin32Window owner, string msg)
        {
            // Brings the viewer window to the front and restores it from minimised before the box
            // appears. The box always uses the fixed viewer title and the information icon.
            if (CData.Instance.Viewer != null)
            {
                CData.Instance.Viewer.Activate();
                if (CData.Instance.Viewer.WindowState == FormWindowState.Minimized)
                {
                    CData.Instance.Viewer.WindowState = FormWindowState.Normal;
                }
            }

            string title = "証憑ビューワー";

            CMsgBox.Show(owner, msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 結果コードメッセージ表示
        /// </summary>
        /// <param name="code">結果コード</param>
        public static void ShowRiyuMessage(int code)
        {
            // Codes 1 to 8 select their own link messages, 0 shows nothing, and any other code,
            // negative ones included, shows the general link message; each box is owned by the
            // viewer.
            switch (code)
            {
                case 1: ShowError(CData.Instance.Viewer, CComDef.C_MSG_ERR_LINK_1); break;
                case 2: ShowError(CData.Instance.Viewer, CComDef.C_MSG_ERR_LINK_2); break;
                case 3: ShowError(CData.Instance.Viewer, CComDef.C_MSG_ERR_LINK_3); break;
                case 4: ShowError(CData.Instance.Viewer, CComDef.C_MSG_ERR_LINK_4); break;
                case 5: ShowError(CData.Instance.Viewer, CComDef.C_MSG_ERR_LINK_5); break;
                case 6: ShowError(CData.Instance.Viewer, CComDef.C_MSG_ERR_LINK_6); break;
                case 7: ShowError(CData.Instance.Viewer, CComDef.C_MSG_ERR_LINK_7); break;
                case 8: ShowError(CData.Instance.Viewer, CComDef.C_MSG_ERR_LINK_8); break;
                case 0: break;
                default: ShowError(CData.Instance.Viewer, CComDef.C_MSG_ERR_LINK_OTHER); break;
            }
        }

        /// <summary>
        /// 証憑ビューワーのアプリケーションのカーレントパスを取得
        /// </summary>
        /// <returns></returns>
        public static string GetBasePath()
        {
            // BaseDirectory is the folder the application was loaded from, not the process's
            // current working directory.
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// ファイルが存在しているか判断し、存在する場合は番号をつけてファイル名を変えたデータを戻す
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetFileNameInSequence(string fileName)
        {
            // Tries suffixes starting at 2 until a name is free. Each candidate is built from the
            // previous candidate, not the original, so when a.pdf and a (2).pdf both exist the
            // result is a (2) (3).pdf. On error the original name is returned.
            try
            {
                string getFileName = fileName;
                int seqNo = 2;
                while (File.Exists(getFileName))
                {
                    string ext = Path.GetExtension(getFileName);
                    string file = Path.GetFileNameWithoutExtension(getFileName);
                    file = string.Format("{0} ({1})", file, seqNo++) + ext;
                    getFileName = Path.Combine(Path.GetDirectoryName(fileName), file);
                }
                return getFileName;
            }
            catch (Exception ex)
            {
                CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
                return fileName;
            }
        }

        /// <summary>
        /// メモリの開放
        /// </summary>
        /// <param name="ptr"></param>
        public static void FreeMemory(IntPtr ptr)
        {
            // Zero is skipped, so callers can pass pointers that were never allocated; errors from
            // FreeHGlobal are logged, not thrown.
            if (ptr != IntPtr.Zero)
            {
                try
                {
                    Marshal.FreeHGlobal(ptr);
                }
                catch (Exception ex)
                {
                    CLog.Instance.OutErrorMsg(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        /// <summary>
        /// 属性の設定
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static void SetAttributesHidden(string path)
        {
            // 指定されたディレクトリが存在している場合
            if (System.IO.Directory.Exists(path))
            {
                // ディレクトリ情報を取得
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(path);
                // 隠しファイルにする
                di.Attributes |= System.IO.FileAttributes.Hidden;
            }
            // 指定されたファイルが存在している場合
            else if (System.IO.File.Exists(path))
            {
                // ファイル情報を取得
                System.IO.FileInfo fi = new System.IO.FileInfo(path);
                // 隠しファイルにする
                fi.Attributes |= System.IO.FileAttributes.Hidden;
            }
        }
        #endregion publicメソッド
    }
}
