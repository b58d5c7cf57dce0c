/*
 * Starts or restarts a Windows service through System.ServiceProcess.ServiceController, after
 * first settling whatever state the service is in. ServiceName must be set before either
 * operation. Each call opens a new controller, waits at most 20 seconds for each transition, and
 * returns true only when the service ends up Running. ContinuePending and PausePending return
 * false, and a wait that runs past its timeout throws from WaitForStatus to the caller.
 */
using System;
using System.ServiceProcess;

namespace ServiceOp
{

    public interface ISvcController
    {
        bool StartService();
        bool ReStartService();

    }


    internal class ClSvcController : ISvcController
    {
        /// <summary>
        /// Applies to each WaitForStatus call separately, so one operation can wait several times
        /// this long in total.
        /// </summary>
        private const int TIMOUT_SECONDS = 20;

        /// <summary>
        /// Null until set: a null name throws NullReferenceException at the Length check in both
        /// methods, and an empty name throws the explicit exception.
        /// </summary>
        private string serviceName;

        public string ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; }
        }

        public ClSvcController() { }

        public bool StartService()
        {
            bool retval = false;
            if (serviceName.Length == 0)
            {
                throw new Exception("Windowsサービス名未設定");
            }
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                {
                    TimeSpan ts = new TimeSpan(0, 0, TIMOUT_SECONDS);


                    // Brings the service to Stopped or Running: a pending stop is waited out to
                    // Stopped, a pending start to Running, and Paused is continued and waited to
                    // Running.
                    switch (sc.Status)
                    {
                        case System.ServiceProcess.ServiceControllerStatus.Running:
                            return true;

                        case ServiceControllerStatus.ContinuePending:
                            return false; //サポート外

                        case ServiceControllerStatus.PausePending:
                            return false;

                        case ServiceControllerStatus.StopPending:
                            sc.WaitForStatus(ServiceControllerStatus.Stopped, ts);
                            break;

                        case ServiceControllerStatus.StartPending:
                            sc.WaitForStatus(ServiceControllerStatus.Running, ts);
                            break;

                        case ServiceControllerStatus.Stopped:
                            break;

                        case ServiceControllerStatus.Paused:
                            sc.Continue();
                            sc.WaitForStatus(ServiceControllerStatus.Running, ts);
                            break;

                    }

                    // Start is called only when the service is not Running; after the StartPending
                    // or Paused handling it is normally Running already, so the final wait returns
                    // at once.
                    if (sc.Status != ServiceControllerStatus.Running)
                    {
                        sc.Start();
                    }
                    sc.WaitForStatus(ServiceControllerStatus.Running, ts);
                    retval = (sc.Status == ServiceControllerStatus.Running);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return retval;
        }

        /// <summary>
        /// Brings the service to Stopped or Paused first, stopping it if it is running, then
        /// resumes or starts it and waits for Running.
        /// </summary>
        public bool ReStartService()
        {
            bool retval = false;
            if (serviceName.Length == 0)
            {
                throw new Exception("Windowsサービス名未設定");
            }
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                {
                    TimeSpan ts = new TimeSpan(0, 0, TIMOUT_SECONDS);

                    switch (sc.Status)
                    {
                        case ServiceControllerStatus.Running:
                            sc.Stop();
                            sc.WaitForStatus(ServiceControllerStatus.Stopped, ts);
                            break;

                        case ServiceControllerStatus.ContinuePending:
                            return false; //サポート外

                        case ServiceControllerStatus.PausePending:
                            return false;

                        case ServiceControllerStatus.StopPending:
                            sc.WaitForStatus(ServiceControllerStatus.Stopped, ts);
                            break;

                        // A service that is still starting is allowed to reach Running before the
                        // stop is sent.
                        case ServiceControllerStatus.StartPending:
                            sc.WaitForStatus(ServiceControllerStatus.Running, ts);
                            sc.Stop();
                            sc.WaitForStatus(ServiceControllerStatus.Stopped, ts);
                            break;

                        case ServiceControllerStatus.Stopped:
                        case ServiceControllerStatus.Paused:
                            break;

                    }

                    // Paused is resumed with Continue rather than Start; every other state
                    // reaching this point is expected to be Stopped, so it gets Start.
                    if (sc.Status == ServiceControllerStatus.Paused)
                    {
                        sc.Continue();
                    }
                    else
                    {
                        sc.Start();
                    }
                    sc.WaitForStatus(ServiceControllerStatus.Running, ts);
                    // The result is read again from Status after the wait instead of being
                    // assumed.
                    retval = (sc.Status == ServiceControllerStatus.Running);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return retval;
        }

    }
}
