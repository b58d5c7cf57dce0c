/*
 * Declares the dual COM interface a client uses to drive this component: Init with a product
 * version and log level, SendResults with accounting data, PresumeRequest for presumptions, and
 * Dispose. Init, SendResults and PresumeRequest return an MLCLErrCode and hand any message back
 * through the out ErrMsg string.
 */
using System;
using System.Runtime.InteropServices;

namespace Evnevo.MLCL.ComDef
{
    [ComVisible(true)]
    [Guid("19E903AC-3FDF-49C6-8D0C-C7117072CEA6")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMLCLAccess : IDisposable
    {
        /// <summary>
        /// Settable from COM. MLCLSwkInfo.RequestingServiceId is documented as equal to this value.
        /// </summary>
        int RequestingServiceId { get; set; }

        MLCLErrCode Init(
                    string ProductSymbolVer,
                    MLCLLogLv LogLv,
                    out string ErrMsg);

        /// <summary>
        /// Model.Dispose()内部から呼出される。通常はMLCLコンポーネントのクライアントからは呼び出さないこと。
        /// </summary>
        void Term();

        /// <summary>
        /// SizeParamIndex counts parameters from zero, so PassbookInfos takes its element count
        /// from PassbookInfoSize (index 2) and SwkInfos from SwkInfoSize (index 4). For example, a
        /// size of 3 marshals three structs. [In] means nothing is copied back to the caller.
        /// </summary>
        MLCLErrCode SendResults(
                    [In] ref MLCLDataInfo DataInfo,
                    [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] MLCLPassbookInfo[] PassbookInfos,
                    int PassbookInfoSize,
                    [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] MLCLSwkInfo[] SwkInfos,
                    int SwkInfoSize,
                    out string ErrMsg);

        /// <summary>
        /// Requests takes its length from RequestSize (index 3, after Handle and MaxCount). The out
        /// Results array has no size attribute.
        /// </summary>
        MLCLErrCode PresumeRequest(
                    nint Handle,
                    int MaxCount,

                    [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)]
                    MLCLPresumeRequest[] Requests,
                    int RequestSize,

                    out MLCLPresumeResult[] Results,
                    out string ErrMsg);
    }
}
