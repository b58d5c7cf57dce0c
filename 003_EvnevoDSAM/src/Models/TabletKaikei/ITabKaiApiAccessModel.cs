/*
 * Describes an event-based asynchronous client for the tablet accounting Web API. Each of the
 * fourteen XxxAsync methods returns void and reports its outcome only through the matching
 * XxxCompleted event, which carries TabKaiApiAccessCompletedEventArgs. Because the methods return
 * nothing, a caller must subscribe to the Completed event before starting the call, or it will not
 * see the result. The interface extends IDisposable, so whoever creates an implementation must
 * dispose it.
 */
using System;

namespace Evnevo.DSAM.Models.TabletKaikei
{
    /// <summary>
    /// タブレット会計 Web API アクセスモデル
    /// </summary>
    public interface ITabKaiApiAccessModel : IDisposable
    {
        /// <summary>
        /// All completion events share one argument type, so one handler can serve several
        /// operations, but it must know which event raised it to read the payload correctly.
        /// </summary>
        event EventHandler<TabKaiApiAccessCompletedEventArgs> GetAccountListCompleted;
        event EventHandler<TabKaiApiAccessCompletedEventArgs> GetJournalListCompleted;
        event EventHandler<TabKaiApiAccessCompletedEventArgs> GetKaikeiKikanListCompleted;
        event EventHandler<TabKaiApiAccessCompletedEventArgs> GetKamokuListCompleted;
        event EventHandler<TabKaiApiAccessCompletedEventArgs> GetKisyuZandakaListCompleted;
        event EventHandler<TabKaiApiAccessCompletedEventArgs> GetProcessStateCompleted;
        event EventHandler<TabKaiApiAccessCompletedEventArgs> GetResourceImageCompleted;
        event EventHandler<TabKaiApiAccessCompletedEventArgs> GetResourceDataCompleted;
        event EventHandler<TabKaiApiAccessCompletedEventArgs> ProcessUpdateCompleted;
        event EventHandler<TabKaiApiAccessCompletedEventArgs> SendJournalListCompleted;
        event EventHandler<TabKaiApiAccessCompletedEventArgs> SendKaikeiKikanListCompleted;
        event EventHandler<TabKaiApiAccessCompletedEventArgs> SendKamokuLinkListCompleted;
        event EventHandler<TabKaiApiAccessCompletedEventArgs> SendKamokuListCompleted;
        event EventHandler<TabKaiApiAccessCompletedEventArgs> SendKisyuZandakaListCompleted;

        /// <summary>
        /// Each method takes its own parameter type and pairs one-to-one with the event whose name
        /// has Completed in place of Async.
        /// </summary>
        void GetAccountListAsync(GetAccountListParam param);
        void GetJournalListAsync(GetJournalListParam param);
        void GetKaikeiKikanListAsync(GetKaikeiKikanListParam param);
        void GetKamokuListAsync(GetKamokuListParam param);
        void GetKisyuZandakaListAsync(GetKisyuZandakaListParam param);
        void GetProcessStateAsync(GetProcessStateParam param);
        void GetResourceImageAsync(GetResourceImageParam param);
        void GetResourceDataAsync(GetResourceDataParam param);
        void ProcessUpdateAsync(ProcessUpdateParam param);
        void SendJournalListAsync(SendJournalListParam param);
        void SendKaikeiKikanListAsync(SendKaikeiKikanListParam param);
        void SendKamokuLinkListAsync(SendKamokuLinkListParam param);
        void SendKamokuListAsync(SendKamokuListParam param);
        void SendKisyuZandakaListAsync(SendKisyuZandakaListParam param);
    }
}
