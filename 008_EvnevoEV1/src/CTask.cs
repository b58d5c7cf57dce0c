/*
 * Runs a background worker that drains a queue of MSG items. AddTask enqueues from any thread, and
 * the thread started by Start wakes every 10 ms and dequeues at most one message. It hands that
 * message to a new CViewerAction, then frees the message's unmanaged data. A count of queued
 * messages with ID 122 or 123 is kept under the same lock as the queue. End only sets a flag, so
 * the loop stops at its next check.
 */
namespace Evnevo.VM1EX
{
    public class CTask
    {
        /// <summary>
        /// スレッドハンドル
        /// </summary>
        private System.Threading.Thread _thread;

        /// <summary>
        /// スレッド終了フラグ
        /// </summary>
        private bool _endFlg;

        /// <summary>
        /// 発砲通知（ID122/123）のメッセージキュー内滞留数。
        /// _lockObj で保護。
        /// </summary>
        private int _pendingDecideCount;

        /// <summary>
        /// 発砲通知（ID122/123）の滞留数。
        /// </summary>
        public int PendingDecideCount
        {
            // Read under the lock so the value stays consistent with concurrent AddTask calls and
            // the worker's decrement.
            get { lock (_lockObj) { return _pendingDecideCount; } }
        }

        /// <summary>
        /// ID が発砲通知かどうかを内部で判定する。
        /// </summary>
        private static bool IsDecideNotice(int msgId)
        {
            return msgId == 122 ||
                   msgId == 123;
        }

        /// <summary>
        /// メッセージキュー
        /// </summary>
        private System.Collections.Generic.Queue<MSG> _que = new System.Collections.Generic.Queue<MSG>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CTask()
        {
            _thread = null;

            // キューをクリア
            _que.Clear();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CTask()
        {
            // スレッドハンドルをクリア
            _thread = null;

            // キューにたまっているメッセージ内のメモリを解放
            foreach (MSG m in _que)
            {
                // Messages still queued at finalization never reached the worker's finally block,
                // so their unmanaged blocks are released here instead.
                if (m.data != System.IntPtr.Zero)
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(m.data);
                }
            }

            // キューをクリア
            _que = null;
        }

        /// <summary>
        /// スレッドを起動する
        /// </summary>
        public void Start()
        {
            // スレッドハンドルを作成
            _thread = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadFunction));

            // スレッドを起動
            _thread.Start();
        }

        /// <summary>
        /// スレッドを終了する
        /// </summary>
        public void End()
        {
            // スレッドを終了するようにフラグを立てる
            _endFlg = true;
        }

        /// <summary>
        /// タスクを追加する
        /// </summary>
        /// <param name="msg">追加するタスク情報</param>
        public void AddTask(MSG msg)
        {
            // Counting and enqueueing under one lock keeps the count equal to the 122/123 messages
            // not yet dequeued; for example, adding 122, 5 and 123 gives 2.
            lock (_lockObj)
            {
                // 発砲通知の滞留数を積む
                if (IsDecideNotice(msg.id)) _pendingDecideCount++;
                _que.Enqueue(msg);
            }
        }

        /// <summary>
        /// Static, so every CTask instance shares this one lock.
        /// </summary>
        private static object _lockObj = new object();

        /// <summary>
        /// メッセージ処理を行うスレッド関数
        /// </summary>
        private void ThreadFunction()
        {
            // At most one message is handled per 10 ms pass, so a backlog of 50 messages takes at
            // least half a second to drain.
            while (_endFlg == false)
            {
                // ループを10ミリ秒に１度まで落とす
                System.Threading.Thread.Sleep(10);

                // メッセージ情報(戻り値用)
                MSG e = new MSG();
                try
                {
                    // An empty queue leaves through continue, but the finally block still runs and
                    // passes the freshly constructed MSG's data to FreeMemory.
                    lock (_lockObj)
                    {
                        // キューが空なら、何もせず次のループへ
                        if (_que.Count == 0) continue;

                        // キューからデキュー
                        e = _que.Dequeue();
                    }

                    // 発砲通知の滞留数を減らす
                    if (IsDecideNotice(e.id))
                    {
                        lock (_lockObj)
                        {
                            // The check keeps the count from going below zero.
                            if (_pendingDecideCount > 0) _pendingDecideCount--;
                        }
                    }

                    // EV1_Accオブジェクトを作成
                    CViewerAction ev = new CViewerAction();

                    // 処理を呼び出す
                    ev.Action(e);
                }
                finally
                {
                    // アンマネージドデータを解放
                    CCom.FreeMemory(e.data);
                }
            }
        }
    }
}
