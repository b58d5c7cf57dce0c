/*
 * Takes work as a delegate returning a Task; when it runs is left to the implementation.
 */
using System;
using System.Threading.Tasks;

namespace OCRClient.Application.Common
{
    public interface IBackgroundTaskQueue
    {
        void Enqueue(Func<Task> workItem);
    }
}
