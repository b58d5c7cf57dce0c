/*
 * Starts this process in one of five modes taken from the command line: a viewer or reference
 * window, or a background delete, store or get run. Four named mutexes coordinate it with other
 * instances. The viewer mutex blocks a second viewer. Viewer starts only probe the delete, store
 * and get mutexes until all are free. A delete run holds the viewer, store and get mutexes while
 * it works. After these checks it reads the ini file, starts the shared task and reports to the
 * MA1 window, then either runs the viewer form or queues one job and pumps messages until the run
 * status changes or a time limit passes.
 */
using Evnevo.VCAM;
using Evnevo.VCAM.ComDef;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Evnevo.VM1EX
{
  internal static class Program
  {
    /// <summary>
    /// Milliseconds a delete, store or get run waits for its own mutex before reporting that
    /// another instance is already running it.
    /// </summary>
    const int C_MUTEX_WAIT_MS = 3000;

    /// <summary>アプリケーションのメイン エントリ ポイントです。</summary>
    [STAThread]
    static void Main()
    {
      // MA1のプロセスと多重起動防止処理の競合防止のため
      // 先頭にミューテックスを作っておく
      Mutex cMxViewer = new Mutex(false, CComDef.C_MUTEX_VIEWER);
      Mutex cMxDelete = new Mutex(false, CComDef.C_MUTEX_DELETE);
      Mutex cMxStore = new Mutex(false, CComDef.C_MUTEX_STORE);
      Mutex cMxGet = new Mutex(false, CComDef.C_MUTEX_GET);

      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      // CData is a process-wide singleton, so GetComdLine and every later step read and write this
      // same instance.
      CData cData = CData.Instance;
      // メッセージウインドウ
      FMsg fMsg = new FMsg(cData);

      // 参照用ハンドル
      cData.HandleViewer = fMsg.Handle;
      // インターフェースバージョン
      cData.ViewerVersion = Properties.Settings.Default.IfVersion;


      // ログにメッセージ出力用ウインドウ設定
      CLog.Instance.FMsg = fMsg;

      // デバッグ
      if (Properties.Settings.Default.Debug)
      {
        // Blocks until the box is dismissed, which leaves time to attach a debugger before any
        // startup work is done.
        MessageBox.Show("デバッグする場合「EV1.exe」プロセスにアタッチして下さい。\nアタッチしたら「OK」をクリックして下さい。");
      }
      if (Properties.Settings.Default.ShowMsgWindow)
      {
        fMsg.Show();
      }

      // コマンドライン分析
      string s_err;
      short s_inf;
      // GetComdLine compares the /IFV value with ViewerVersion, so ViewerVersion has to be loaded
      // from settings before this call.
      if (!GetComdLine(System.Environment.GetCommandLineArgs(), out s_err, out s_inf))
      {
        // errInf 1 means GetComdLine has already sent the version-mismatch status, so the process
        // exits without reporting a second error.
        if (s_inf == 1) return;
        // エラー終了
        CCom.SendMsgStatus(EV_STATUS.StartErr, s_err);
        // The full command line is shown with the error so the rejected argument can be seen.
        CCom.ShowError(null, $"{s_err}\n{System.Environment.CommandLine}");
        return;
      }
      CLog.Instance.Out("=========================================\n" + System.Environment.CommandLine);

      // 多重起動チェック
      if (!WaitMutex(cMxViewer, CComDef.C_MUTEX_VIEWER))
      {
        // A timeout of 0 makes the check above a non-blocking probe. Only viewer and reference
        // starts refuse to run while the viewer mutex is held elsewhere. Delete, store and get
        // runs carry on, and a delete run waits for that mutex further down.
        if (cData.StartMode == E_START_MODE.VIEWER || cData.StartMode == E_START_MODE.REFER)
        {
          CCom.SendMsgStatus(EV_STATUS.StartErr, "二重起動");
          return;
        }
      }
      else cData.RunStatus = E_RUN_STATUS.NONE;

      // ビューワ起動時は他の処理の終了を待つ
      if (cData.StartMode == E_START_MODE.VIEWER || cData.StartMode == E_START_MODE.REFER)
      {
        // Polls every 100 ms, for up to 30 s, until the delete, store and get mutexes can all be
        // taken in one pass.
        Stopwatch waitTime = Stopwatch.StartNew();
        while (true)
        {
          bool b_Free = false;
          try
          {
            // The && stops at the first busy mutex, so later mutexes are not tried in that pass.
            b_Free = WaitMutex(cMxDelete, CComDef.C_MUTEX_DELETE) &&
                     WaitMutex(cMxStore, CComDef.C_MUTEX_STORE) &&
                     WaitMutex(cMxGet, CComDef.C_MUTEX_GET);
          }
          finally
          {
            // Every probe is released straight away, whether it succeeded or threw.
            // ReleaseMutexAll only releases counts this thread holds, so mutexes the && never
            // reached cost nothing, and a viewer never keeps these three while it runs.
            ReleaseMutexAll(cMxDelete, CComDef.C_MUTEX_DELETE);
            ReleaseMutexAll(cMxStore, CComDef.C_MUTEX_STORE);
            ReleaseMutexAll(cMxGet, CComDef.C_MUTEX_GET);
          }
          if (b_Free) break;

          Thread.Sleep(100);
          // Elapsed time is measured from the first probe and checked after each sleep.
          if (waitTime.Elapsed.TotalSeconds > 30) // 30秒
          {
            CCom.SendMsgStatus(EV_STATUS.StartErr, "ステルス処理が完了タイムアウト");
            CCom.ShowError(null, CComDef.C_MSG_ERR_TIMEOUT_VIEWER);
            // This also releases the viewer mutex taken by the startup check.
            ReleaseMutexAll(cMxViewer, cMxDelete, cMxStore, cMxGet);
            return;
          }
        }
      }

      // イメージ削除時はビューワと同期処理の終了を待つ
      if (cData.StartMode == E_START_MODE.DELETE)
      {
        // Unlike the viewer wait, mutexes taken here are kept until the final ReleaseMutexAll, so
        // no viewer, store or get run can start during a delete. Each retry takes the free mutexes
        // again, and an owner's repeated waits add counts. Example: the viewer mutex is free but
        // store is busy on the first three passes. The viewer mutex then ends up taken five times:
        // once at the startup check and once on each of four passes.
        Stopwatch waitTime = Stopwatch.StartNew();
        while (!WaitMutex(cMxViewer, CComDef.C_MUTEX_VIEWER) ||
               !WaitMutex(cMxStore, CComDef.C_MUTEX_STORE) ||
               !WaitMutex(cMxGet, CComDef.C_MUTEX_GET))
        {
          Thread.Sleep(100);
          if (waitTime.Elapsed.TotalSeconds > 30) // 30秒
          {
            CCom.SendMsgStatus(EV_STATUS.StartErr, "「イメージ削除」開始待ちタイムアウト");
            CCom.ShowError(null, CComDef.C_MSG_ERR_TIMEOUT_OTHERRUN);
            ReleaseMutexAll(cMxViewer, cMxDelete, cMxStore, cMxGet);
            return;
          }
        }
      }

      // EV1設定ファイル読み込み
      CEV1Ini cIni = CEV1Ini.Instance;
      // Ma1APVersion comes from the /APV argument.
      cIni.Read(cData.Ma1APVersion);

      // インターフェースバージョン
      cData.ViewerVersion = Properties.Settings.Default.IfVersion;
      // 起動モード別
      cData.Gearing = (cIni.ModeRendohyoji == "1" ? true : false);
      // As with the linked-display flag above, automatic paste is on only when the ini value is
      // exactly "1".
      cData.AutoPaste = (cIni.ModeJidotenpu == "1" ? true : false);
      cData.ThumbSizeRitu = CCom.ToInt(cIni.SizeThumbnail);
      cData.SyohyoSizeRitu = CCom.ToInt(cIni.SizeView);
      // Stays null for delete, store and get runs, which never show the viewer form.
      FSyohyoView fSyohyo = null;
      if (cData.StartMode == E_START_MODE.VIEWER || cData.StartMode == E_START_MODE.REFER)
      {
        fSyohyo = new FSyohyoView(cData);
        cData.Viewer = fSyohyo;
      }

      // タスク開始
      cData.Task = new CTask();
      // The task is started before the try, and the finally block ends it; background runs give it
      // work through AddTask.
      cData.Task.Start();

      try
      {
        // MA1に起動OK
        CCom.SendMsgStatus(EV_STATUS.StartOk, "起動OK");
        // MA1に所在確認が全終了した事を通知(バックグラウンド取得はこの中でも可)
        if (cData.StartMode != E_START_MODE.DELETE)
        {
          // Every request to MA1 must return 1. Any other result ends startup, and the finally
          // block still runs cleanup.
          if (CCom.SendMsg(cData.HandleMa1, CComDef.ID_REQ_PROXY_INFO, null, null) != 1)
          {
            return;
          }
          // MA1に見開きアイテム取得を依頼する
          if (CCom.SendMsg(cData.HandleMa1, CComDef.ID_REQ_KC_CERT, null, null) != 1)
          {
            return;
          }
        }

        switch (cData.StartMode)
        {
          case E_START_MODE.VIEWER:
          case E_START_MODE.REFER:
            cData.RunStatus = E_RUN_STATUS.RUN_VIEW;

            // Waits half a second, then stops with a log entry if the MA1 window is disabled.
            System.Threading.Thread.Sleep(500);
            if (!CWinAPI.IsWindowEnabled(cData.HandleMa1))
            {
              CLog.Instance.Out($"=== IsWindowEnabled false ({cData.HandleMa1.ToString()}) ===");
              return;
            }

            if (CCom.SendMsg(cData.HandleMa1, CComDef.ID_REQ_LINK_INFO, null, null) != 1)
            {
              return;
            }
            // Runs the viewer form's message loop and blocks until the form closes.
            Application.Run(fSyohyo);
            break;

          // Each background run follows the same pattern. It takes its own mutex with a 3 s wait,
          // sets its RUN_ status and queues one MSG for the task. It then pumps window messages
          // until RunStatus leaves that value or the limit passes: 60 s here, 120 s for store and
          // get.
          case E_START_MODE.DELETE:
            bool b_Taked1 = false;
            try
            {
              // ミューテックスを取得して処理中であることを知らせる
              b_Taked1 = WaitMutex(cMxDelete, CComDef.C_MUTEX_DELETE, C_MUTEX_WAIT_MS);
              // The mutex was held elsewhere for the whole 3 s, so this run reports an error and
              // exits.
              if (!b_Taked1)
              {
                CCom.SendMsgStatus(EV_STATUS.CleanUpEndErr, "「イメージ削除」多重起動のため処理できません");
                return;
              }
              cData.RunStatus = E_RUN_STATUS.RUN_DELETE;
              MSG pnt = new MSG { id = 901 };
              // The MSG id selects the task's job. The loop below only watches RunStatus, so the
              // run ends normally only when something moves RunStatus off RUN_DELETE.
              cData.Task.AddTask(pnt);
              Stopwatch processingTime = Stopwatch.StartNew();
              while (cData.RunStatus == E_RUN_STATUS.RUN_DELETE)
              {
                // DoEvents は、Windows フォーム アプリケーションで現在のスレッドのメッセージ キューにある
                // Windows メッセージを処理し、システムにコントロールを戻します
                Application.DoEvents();

                // RunStatus is read again after DoEvents because handlers run there may change it;
                // leaving here skips the wait.
                if (cData.RunStatus != E_RUN_STATUS.RUN_DELETE) break;

                // メッセージキューにメッセージが届くか待機時間が経過したら戻る
                CWinAPI.MsgWaitForMultipleObjects(0, IntPtr.Zero, false, (uint)CComDef.C_MSG_PUMP_WAIT_MS, 0x04FF);
                // The wait returns when a message arrives or after C_MSG_PUMP_WAIT_MS, so the time
                // limit is checked at least that often without spinning.
                var elapsedTime1 = processingTime.Elapsed;
                if (elapsedTime1.TotalSeconds > 60) // 60秒
                {
                  CCom.SendMsgStatus(EV_STATUS.CleanUpEndErr, "「イメージ削除」終了タイムアウト");
                  // Returns with RunStatus unchanged; the finally blocks still release the mutex
                  // and end the task.
                  return;
                }
              }
            }
            finally
            {
              // Releases only when the wait above succeeded, undoing the single count it took.
              if (b_Taked1) cMxDelete.ReleaseMutex();
            }
            break;

          case E_START_MODE.STORE:
            bool b_Taked2 = false;
            try
            {
              // ミューテックスを取得して処理中であることを知らせる
              b_Taked2 = WaitMutex(cMxStore, CComDef.C_MUTEX_STORE, C_MUTEX_WAIT_MS);
              if (!b_Taked2)
              {
                CCom.SendMsgStatus(EV_STATUS.SyncEndErr, "「データ同期（格納）」多重起動のため処理できません");
                return;
              }
              cData.RunStatus = E_RUN_STATUS.RUN_STORE;
              // Same pattern as the delete case, with job id 902 and a 120 s limit.
              MSG intvl = new MSG { id = 902 };
              cData.Task.AddTask(intvl);
              Stopwatch processingTime = Stopwatch.StartNew();
              while (cData.RunStatus == E_RUN_STATUS.RUN_STORE)
              {
                // DoEvents は、Windows フォーム アプリケーションで現在のスレッドのメッセージ キューにある
                // Windows メッセージを処理し、システムにコントロールを戻します
                Application.DoEvents();

                if (cData.RunStatus != E_RUN_STATUS.RUN_STORE) break;

                // メッセージキューにメッセージが届くか待機時間が経過したら戻る
                CWinAPI.MsgWaitForMultipleObjects(0, IntPtr.Zero, false, (uint)CComDef.C_MSG_PUMP_WAIT_MS, 0x04FF);
                var elapsedTime1 = processingTime.Elapsed;
                if (elapsedTime1.TotalSeconds > 120) // 120秒
                {
                  CCom.SendMsgStatus(EV_STATUS.SyncEndErr, "「データ同期（格納）」終了タイムアウト");
                  return;
                }
              }
            }
            finally
            {
              if (b_Taked2) cMxStore.ReleaseMutex();
            }
            break;

          case E_START_MODE.GET:
            bool b_Taked3 = false;
            try
            {
              // ミューテックスを取得して処理中であることを知らせる
              b_Taked3 = WaitMutex(cMxGet, CComDef.C_MUTEX_GET, C_MUTEX_WAIT_MS);
              if (!b_Taked3)
              {
                CCom.SendMsgStatus(EV_STATUS.SyncEndErr, "「データ同期（取得）」多重起動のため処理できません");
                return;
              }
              cData.RunStatus = E_RUN_STATUS.RUN_GET;
              // Same pattern, with job id 903 and a 120 s limit.
              MSG intvl = new MSG { id = 903 };
              cData.Task.AddTask(intvl);
              Stopwatch processingTime = Stopwatch.StartNew();
              while (cData.RunStatus == E_RUN_STATUS.RUN_GET)
              {
                // DoEvents は、Windows フォーム アプリケーションで現在のスレッドのメッセージ キューにある
                // Windows メッセージを処理し、システムにコントロールを戻します
                Application.DoEvents();

                if (cData.RunStatus != E_RUN_STATUS.RUN_GET) break;

                // メッセージキューにメッセージが届くか待機時間が経過したら戻る
                CWinAPI.MsgWaitForMultipleObjects(0, IntPtr.Zero, false, (uint)CComDef.C_MSG_PUMP_WAIT_MS, 0x04FF);
                var elapsedTime1 = processingTime.Elapsed;
                if (elapsedTime1.TotalSeconds > 120) // 120秒
                {
                  CCom.SendMsgStatus(EV_STATUS.SyncEndErr, "「データ同期（取得）」終了タイムアウト");
                  return;
                }
              }
            }
            finally
            {
              if (b_Taked3) cMxGet.ReleaseMutex();
            }
            break;
        }
      }
      finally
      {
        // バックグラウンド取得用認証解除
        try
        {
          // Runs only when this run stored a background token. The token is used to
          // re-authenticate, and the session is ended only if that succeeds. Exceptions are logged
          // and swallowed, so the settings save, task end and mutex release below still happen.
          if (cData != null && !string.IsNullOrEmpty(cData.BgToken)) // バックグラウンド取得用トークン
          {
            CImageDownloader cDcIf = new CImageDownloader(); // ダウンロード用DCインターフェース
            KCAMErrCode code = cDcIf.AuthReuse(cData.BgToken, cData.BgUserUniCd);
            if (code == KCAMErrCode.OK)
            {
              code = cDcIf.DeAuth();
            }

            CLog.Instance.Out($"[認証破棄]バックグラウンド取得用トークン {code}");
            cData.BgToken = "";
            cData.BgUserUniCd = 0;
          }
        }
        catch (Exception ex)
        {
          CLog.Instance.OutErrorMsg(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
        }

        // Viewer settings are saved only for the two modes that showed the viewer.
        if (cData.StartMode == E_START_MODE.VIEWER || cData.StartMode == E_START_MODE.REFER)
        {
          //  ビューワ位置保存
          CEV1Ini.Instance.Save();
        }
        // タスク終了
        if (cData != null && cData.Task != null)
        {
          // The task is ended before the mutexes are released, so instances waiting on those
          // mutexes stay blocked until the task has stopped.
          cData.Task.End();
          cData.Task = null;
        }

        // Releases every count this thread holds on all four mutexes, whatever mode ran.
        ReleaseMutexAll(cMxViewer, cMxDelete, cMxStore, cMxGet);
      }
    }

    /// <summary>
    /// ミューテックスを取得する
    /// </summary>
    /// <param name="mutex"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    private static bool WaitMutex(Mutex mutex, string name)
    {
      // A timeout of 0 tests the mutex and returns at once.
      return WaitMutex(mutex, name, 0);
    }
    /// <summary>
    /// ミューテックスを取得する
    /// </summary>
    /// <param name="mutex"></param>
    /// <param name="name"></param>
    /// <param name="timeoutMs"></param>
    /// <returns></returns>
    private static bool WaitMutex(Mutex mutex, string name, int timeoutMs)
    {
      try
      {
        // A mutex is reentrant for its owning thread, so each success adds one count that needs
        // its own release.
        bool taked = mutex.WaitOne(timeoutMs);
        // Only timed waits are logged, because the zero-timeout probes in the polling loops fail
        // routinely.
        if (!taked && timeoutMs > 0)
        {
          CLog.Instance.Out($"ミューテックスを取得できませんでした:{name}({timeoutMs}ms待機)");
        }
        return taked;
      }
      catch (AbandonedMutexException)
      {
        // バグ等で解放されないミューテックスを取得したパターン
        // ※ミューテックスは本当は取得できてないのに、取れたと返却されるm
        // ※なので、ReleaseMutexすると無効なミューテックス解放で例外になる
        CLog.Instance.Out($"放棄されたミューテックスを取得しました:{name}");
        // Reported as taken so the caller proceeds; ReleaseMutexAll later releases whatever this
        // thread holds and stops at the first failure.
        return true;
      }
    }
    /// <summary>
    /// ミューテックスをすべて解放する
    /// </summary>
    /// <param name="mutex"></param>
    private static void ReleaseMutexAll(Mutex mutex, string name)
    {
      // ReleaseMutex throws ApplicationException once this thread holds no count, so looping until
      // that exception undoes any number of nested waits. Example: a mutex taken three times is
      // released three times, the fourth call throws, and a count of 3 is logged.
      int cnt = 0;
      while (true)
      {
        try
        {
          mutex.ReleaseMutex();
          cnt++;
        }
        // 取得していないミューテックスの解放は例外になるので解放漏れがないかチェックする
        catch (ApplicationException)
        {
          break;
        }
        catch (Exception ex)
        {
          CLog.Instance.OutErrorMsg(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
          break;
        }
      }
      // A count above 1 shows the mutex was acquired more than once, as in the delete wait loop.
      if (cnt > 1)
      {
        CLog.Instance.Out($"ミューテックスを{cnt}回解放しました:{name}");
      }
    }

    private static void ReleaseMutexAll(Mutex viewer, Mutex delete, Mutex store, Mutex get)
    {
      ReleaseMutexAll(viewer, CComDef.C_MUTEX_VIEWER);
      ReleaseMutexAll(delete, CComDef.C_MUTEX_DELETE);
      ReleaseMutexAll(store, CComDef.C_MUTEX_STORE);
      ReleaseMutexAll(get, CComDef.C_MUTEX_GET);
    }

    /// <summary>
    /// コマンドラインの解析
    /// </summary>
    /// <returns>True=OK    False=エラー</returns>
    private static bool GetComdLine(string[] cmd, out string errMsg, out short errInf)
    {
      errMsg = "";
      CData cData = CData.Instance;

      errInf = 0;

      // デフォルトは常時起動
      cData.StartMode = E_START_MODE.VIEWER;

      // Index 0 of GetCommandLineArgs is the program path, so options start at index 1.
      for (int i = 1; i < cmd.Length; i++)
      {
        string s = cmd[i];

        // /H, /APV and /IFV are matched case-sensitively as prefixes, with the value right after
        // the prefix. Mode switches are matched whole, ignoring case.
        if (s.IndexOf("/H") == 0)
        {
          try
          {
            int.TryParse(s.Substring(2), out int n);
            cData.HandleMa1 = new IntPtr(n);
          }
          catch
          {
            errMsg = string.Format("不正なパラメータ:{0}", s);
            return false;
          }
        }
        else if (s.IndexOf("/APV") == 0)
        {
          try
          {
            cData.Ma1APVersion = s.Substring(4);
          }
          catch
          {
            errMsg = string.Format("不正なパラメータ:{0}", s);
            return false;
          }
        }
        else if (s.IndexOf("/IFV") == 0)
        {
          try
          {
            int.TryParse(s.Substring(4), out int n);
            cData.Ma1IFVersion = (short)n;
          }
          catch
          {
            errMsg = string.Format("不正なパラメータ:{0}", s);
            return false;
          }
        }
        else if (s.ToUpper().CompareTo("/DFILE") == 0)
        {
          // A later mode switch overrides an earlier one, and an argument matching none of these
          // fails parsing.
          cData.StartMode = E_START_MODE.DELETE;
        }
        else if (s.ToUpper().CompareTo("/SSTORE") == 0)
        {
          cData.StartMode = E_START_MODE.STORE;
        }
        else if (s.ToUpper().CompareTo("/SGET") == 0)
        {
          cData.StartMode = E_START_MODE.GET;
        }
        else if (s.ToUpper().CompareTo("/REFER") == 0)
        {
          cData.StartMode = E_START_MODE.REFER;
        }
        else
        {
          errMsg = string.Format("不正なパラメータ:{0}", s);
          return false;
        }
      }

      // チェック
      if ((cData.StartMode == E_START_MODE.VIEWER && cmd.Length != 4) ||
          (cData.StartMode == E_START_MODE.DELETE && cmd.Length != 5) ||
          (cData.StartMode == E_START_MODE.STORE && cmd.Length != 5) ||
          (cData.StartMode == E_START_MODE.GET && cmd.Length != 5) ||
          (cData.StartMode == E_START_MODE.REFER && cmd.Length != 5))
      {
        // The counts include the program path, so a viewer start takes exactly three arguments and
        // every other mode takes four. The extra argument is its mode switch. Which options fill
        // the slots is not checked.
        errMsg = "引数の数が誤っています。";
        return false;
      }
      // Ma1IFVersion now holds the /IFV value. On a mismatch the status is sent here, and errInf 1
      // tells Main not to report the error again.
      if (cData.Ma1IFVersion != cData.ViewerVersion)
      {
        // 終了通知
        string msg = $"インタフェースバージョン不一致 MA1:{cData.Ma1IFVersion} != Viewer:{cData.ViewerVersion}";
        CCom.SendMsgStatus(EV_STATUS.ErrVersion, msg);
        errInf = 1; // エラー表示済
        return false;
      }

      return true;
    }
  }
}
