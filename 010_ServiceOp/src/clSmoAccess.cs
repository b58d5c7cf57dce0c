/*
 * Starts or restarts a SQL Server instance or a Windows service named by three arguments: a type,
 * an operation and a "computer\instance" name. Main checks and normalises the arguments through
 * CheckInput. For the sql type it first tries the SMO-based path through the SmoAccess helper. If
 * that returns false or throws, it falls back to StartWinService, which drives the Windows service
 * through ClSvcController. The service type goes straight to StartWinService, and the exit code is
 * 0 on success and 1 on any failure.
 */
using SmoAccess;
using Microsoft.SqlServer.Management.Smo.Wmi;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Threading;

namespace ServiceOp
{
    public interface ISmoAccess
    {
        bool StartService();
        bool ReStartService();

    }

    internal class ClSmoAccess : ISmoAccess
    {
        //正常終了
        const int RET_SUCCESSFULLY = 0;
        //異常終了
        const int RET_UNSUCCESSFULLY = 1;
        ManagedComputer l_comp;
        Service svc;
        /// <summary>
        /// The helper's ServiceName must be set before IsServiceRunning is called; Main sets it
        /// right after construction.
        /// </summary>
        SmoAccess.ClSmoAccess smoAccess;

        public ClSmoAccess()
        {
            l_comp = new ManagedComputer();
            svc = null;
            smoAccess = new SmoAccess.ClSmoAccess();
            Server s = new Server();
        }

        /// <summary>
        /// Main()
        /// args[0]:product type
        /// args[1]:operation sel
        /// args[2]:target serverName
        /// </summary>
        static int Main(string[] args)
        {

            try
            {

                // CheckInput must run before args[2] is split: it may rewrite args[2] in place,
                // appending \MSSQLSERVER when there is no backslash, and it requires exactly two
                // parts, so tmp[1] below exists.
                bool ret = CheckInput(args);
                if (!ret)
                {
                    return RET_UNSUCCESSFULLY;
                }

                if (args[0] == eType.sql.ToString())
                {
                    ClSmoAccess sqlAccess = new ClSmoAccess();
                    // For "HOST\SQLEXPRESS" the split gives {"HOST","SQLEXPRESS"}, and only the
                    // instance part is passed to the helper.
                    string[] tmp = args[2].Split(delim); //delim:"\"
                    sqlAccess.smoAccess.ServiceName = tmp[1];

                    if (args[1] == eOperation.start.ToString())
                    {
                        try
                        {
                            ret = sqlAccess.StartService();
                        }
                        catch (Exception ex)
                        {
                            // A thrown exception counts as failure, and the one-second pause comes
                            // before the fallback below tries the service controller.
                            ret = false;
                            Thread.Sleep(1000);
                        }

                    }
                    else if (args[1] == eOperation.restart.ToString())
                    {

                        try
                        {
                            ret = sqlAccess.ReStartService();
                        }
                        catch (Exception ex)
                        {
                            ret = false;
                            Thread.Sleep(1000);
                        }
                    }


                    // Any failure of the SMO path, returned or thrown, leads to a second attempt
                    // through the Windows service controller with the same arguments.
                    if (!ret)
                    {
                        ret = sqlAccess.StartWinService(args);
                    }

                    if (!ret)
                    {
                        return RET_UNSUCCESSFULLY;
                    }
                }
                else if (args[0] == eType.service.ToString())
                {
                    ClSmoAccess svcAccess = new ClSmoAccess();
                    ret = svcAccess.StartWinService(args);
                    if (!ret)
                    {
                        return RET_UNSUCCESSFULLY;
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions not caught above, including those from StartWinService and
                // ClSvcController, end here as exit code 1.
                return RET_UNSUCCESSFULLY;
            }
            return RET_SUCCESSFULLY;
        }

        //start service
        public bool StartService()
        {

            // Sends no start command: it returns true only when IsServiceRunning reports 0, which
            // this class treats as running, so any other value sends Main to the fallback.
            int ret = 0;

            ret = smoAccess.IsServiceRunning();
            if (ret != 0)
            {
                return false;
            }
            return true;

        }
        //reStart service
        public bool ReStartService()
        {

            int ret = 0;

            ret = smoAccess.IsServiceRunning();
            if (ret == 0)
            {
                // Only when the first check reports 0 is the service stopped through WMI under the
                // same name; otherwise no stop is sent, and the method only waits and checks
                // again.
                svc = l_comp.Services[smoAccess.ServiceName];
                svc.Stop();
            }

            //wait 5 seconds after the stop.
            Thread.Sleep(5000);

            // The result rests only on this second check after the fixed 5-second wait: true when
            // it reports 0, otherwise false, which makes Main call StartWinService.
            ret = smoAccess.IsServiceRunning();
            if (ret != 0)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Maps the instance part of args[2] to a Windows service name and runs the requested
        /// operation through ClSvcController. MSSQLSERVER is kept, a name already starting with
        /// MSSQL$ is kept, and any other name gets that prefix, so "HOST\SQLEXPRESS" becomes
        /// MSSQL$SQLEXPRESS. Returns false when args[1] matches neither operation.
        /// </summary>
        public bool StartWinService(string[] args)
        {
            bool ret = false;

            ClSvcController svcAccess = new ClSvcController();
            string[] tmp = args[2].Split(delim); //delim:"\"
            // The comparisons ignore case through ToUpper, but the assigned name keeps its
            // original casing.
            if (tmp[1].ToUpper() == "MSSQLSERVER")
            {
                svcAccess.ServiceName = tmp[1];
            }
            else
            {
                if (tmp[1].ToUpper().StartsWith("MSSQL$"))
                {
                    svcAccess.ServiceName = tmp[1];
                }
                else
                {
                    svcAccess.ServiceName = "MSSQL$" + tmp[1];
                }

            }


            if (args[1] == eOperation.start.ToString())
            {
                ret = svcAccess.StartService();

            }
            else if (args[1] == eOperation.restart.ToString())
            {
                ret = svcAccess.ReStartService();
            }
            return ret;
        }

        enum eType
        {
            sql,
            service,
        }
        enum eOperation
        {
            start,
            restart,
        }

        /// <summary>
        /// Separator for "computer\instance" names, used by Main, StartWinService and CheckInput
        /// alike.
        /// </summary>
        static char[] delim = { '\\' };

        #region "method for check input data"
        /// <summary>
        /// Returns true only when there are at least three arguments, args[0] exactly matches an
        /// eType name, args[1] exactly matches an eOperation name (case-sensitive), and args[2]
        /// splits into exactly two parts. Too few arguments also shows a message box; the other
        /// failures return false without one.
        /// </summary>
        static private bool CheckInput(string[] args)
        {

            bool ret = false;

            if ((args == null) || (args.Length <= 2))
            {
                System.Windows.Forms.MessageBox.Show(//the message
                    "この機能は単独では起動できません。",
                    //the caption
                    "ServiceOP",
                    //the buttons
                    System.Windows.Forms.MessageBoxButtons.OK,
                    //the icon
                    System.Windows.Forms.MessageBoxIcon.Asterisk);
                return ret;
            }

            foreach (eType val in Enum.GetValues(typeof(eType)))
            {

                if (args[0] == val.ToString())
                {
                    ret = true;
                    break;
                }

            }

            if (!ret)
            {
                return ret;
            }

            ret = false;    //init flag
            foreach (eOperation val in Enum.GetValues(typeof(eOperation)))
            {
                if (args[1] == val.ToString())
                {
                    ret = true;
                    break;
                }
            }
            if (!ret)
            {
                return ret;
            }


            ret = false;    //init flag

            // A bare name such as "HOST" becomes "HOST\MSSQLSERVER"; Main sees this change because
            // the array element is replaced in place.
            if (args[2].LastIndexOf('\\')==-1)
            {
                args[2]=args[2]+@"\MSSQLSERVER";
            }


            string[] tmp = args[2].Split(delim); //delim:"\"
            // A name with more than one backslash, such as "A\B\C" (three parts), is rejected.
            if (tmp.Length != 2)
            {
                return ret;
            }
            ret = true;
            return ret;

        }


        #endregion

    }
}
