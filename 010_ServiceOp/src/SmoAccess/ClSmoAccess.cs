// SmoAccess.ClSmoAccess: the project's own small library that ServiceOp calls (not in the repository,
// written from its callers in clSmoAccess.cs). It finds the instance's service through SMO's
// ManagedComputer, starts it when it is not running, waits for it and reports the result.
using System;
using System.Threading;
using Microsoft.SqlServer.Management.Smo.Wmi;

namespace SmoAccess
{
    public class ClSmoAccess
    {
        //起動中
        const int RET_RUNNING = 0;
        //起動できない
        const int RET_NOT_RUNNING = 1;
        //起動待ちの秒数
        const int TIMOUT_SECONDS = 20;

        ManagedComputer l_comp;

        private string serviceName;

        public string ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; }
        }

        public ClSmoAccess()
        {
            l_comp = new ManagedComputer();
        }

        /// <summary>
        /// サービスが停止していれば起動し、起動を待つ。
        /// 0:起動中 1:起動できない
        /// </summary>
        public int IsServiceRunning()
        {
            Service svc = l_comp.Services[serviceName];
            if (svc == null)
            {
                return RET_NOT_RUNNING;
            }

            if (svc.ServiceState == ServiceState.Stopped)
            {
                svc.Start();
            }

            for (int i = 0; i < TIMOUT_SECONDS; i++)
            {
                svc.Refresh();
                if (svc.ServiceState == ServiceState.Running)
                {
                    return RET_RUNNING;
                }
                Thread.Sleep(1000);
            }
            return RET_NOT_RUNNING;
        }
    }
}
