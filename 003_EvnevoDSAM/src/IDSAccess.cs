/*
 * Declares the dual COM interface through which clients call this component. It groups void
 * setters, authentication and permission queries, file upload and download, clinic data reads and
 * updates, and the BPr and BPs blocks. Most operations return an int status and report text
 * through an out errorMessage. Arrays that a client sends are mostly LPArrays sized by a separate
 * count parameter. Arrays that come back through out parameters marshal as SAFEARRAYs, which carry
 * their own length.
 */
using System;
using System.Runtime.InteropServices;
using Evnevo.DSAM.ComDef.FileShareService;
using Evnevo.DSAM.ClinicStructs;
using System.Windows.Forms;
using System.ComponentModel;

namespace Evnevo.DSAM
{
    /// <summary>
    /// InterfaceIsDual exposes each method both through IDispatch and by its vtable slot, and the
    /// fixed GUID is the interface identity. Inserting, removing or reordering members, or changing
    /// a signature, shifts or alters slots that already-compiled clients rely on, so new members
    /// belong at the end.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [GuidAttribute("DC4F90D2-7C93-4B21-85CB-A5DC83EB1D5E")]
    public interface IDSAccess
    {
        /// <summary>
        /// The void Set* members return neither a status nor an errorMessage, so a caller gets no
        /// result from them directly.
        /// </summary>
        void SetKikCd(int kikCd);
        void SetUserId(string UserId);
        void SetPassword(string Password);
        void SetAccSerialNumber(string accSerialNumber);
        void SetParentWnd(IntPtr handle);
        /// <summary>
        /// Returns a bare int with no errorMessage, as do GetUniUCd, GetUniRCd and the Get*Flg and
        /// Get*Role members.
        /// </summary>
        int GetUserClassification();
        int Authenticate(out string errorMessage);
        int DownloadMasterData(out string errorMessage);
        /// <summary>
        /// findInfo is passed by reference but marshaled one way only, so the callee cannot hand
        /// changes back through it. The result array is created by the callee and returned as a
        /// SAFEARRAY.
        /// </summary>
        int GetKanyosakiInfoList([In] ref FindInfo findInfo, out KanyosakiInfo[] kanyosakiInfos, out string errorMessage);
        int GetKanyosakiInfo(long UniKCd, out KanyosakiInfo kanyosakiInfo, out string errorMessage);
        int GetKanyosakiInfo2(long UniKCd, out KanyosakiInfo2 kanyosakiInfo2, out string errorMessage);
        int GetGroupInfoList(out GroupInfo[] groupInfos, out string errorMessage);
        int GetExclusionInfoList(long uniKCd, out ExclusionInfo[] exclusionInfos, out string errorMessage);
        /// <summary>
        /// SizeParamIndex is zero-based and names the parameter that holds the element count.
        /// Counting uniKCd as 0, syncMode 1, kanyosakiInfo 2 and dsamFiles 3, index 4 is arraySize.
        /// arraySize must therefore equal the number of DsamFileInfo entries the caller passes.
        /// </summary>
        int UploadFiles(long uniKCd, byte syncMode, [In] ref KanyosakiInfo kanyosakiInfo, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] DsamFileInfo[] dsamFiles, int arraySize, out string errorMessage);
        int CancelSynchroMode(long uniKCd, out string errorMessage);
        /// <summary>
        /// Unlike UploadFiles, the files come back as an out SAFEARRAY, so no count parameter is
        /// needed.
        /// </summary>
        int DownloadFiles(long uniKCd, byte syncMode, out DsamFileInfo[] dsamFiles, out string errorMessage);
        int OpenDailyReport(long uniKCd, long journalCount, out string errorMessage);
        int OpenPwdReset(out string errorMessage);
        int OpenPortalURL(out string errorMessage);
        int OpenMLInfoURL(long uniKCd, out string errorMessage);
        int SetProxyInfo([In] ref ProxyInfo proxyInfo, out string errorMessage);
        /// <summary>
        /// Index 2 points at KmkInfoSize, the parameter right after the array. MA1BumonUpdate,
        /// MAUploadBNFInfo, FileSend and ClinicAutoSwkUpdateMr2 use the same array-then-count order
        /// with index 2.
        /// </summary>
        int MA1KamokuUpdate(long uniKCd, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] KmkInfo[] KmkInfo, int KmkInfoSize, out string errorMessage);
        int MA1BumonUpdate(long uniKCd, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] BmnInfo[] BmnInfo, int BmnInfoSize, out string errorMessage);

        void SetProductCd(string ProductCd);
        void SetSerial(string Serial);
        void SetProgressWindowText(string Text);
        void SetProgressWindowHide(bool bHide);
        int MAGetKengen(int KengenTyp, out int Permission, out string errorMessage);
        int MAGetDataKokaiSettei(out int Value, out string errorMessage);
        int GetUniUCd();
        int GetUniRCd();
        int GetGymFlg();
        int GetBkRole();
        int GetMaRole();
        int GetKengenList(out KengenInfo[] kengenInfos, out string errorMessage);
        void GetKaiName(out string KaiName);
        void NotAuthenticated();
        int GetVMFlg();
        int GetKojiFlg();
        int GetBatchPrintFlg();
        /// <summary>
        /// Takes UniKCd as an int, while most other members take it as a long, so callers pass the
        /// key as a 32-bit value here. Value comes back alongside errorMessage.
        /// </summary>
        int CheckGetAccDataUser(int SyncMode, int UniKCd, int UniUCd, int UniRCd, out int Value,out string errorMessage);
        void SetAccSymbol(string Symbol);
        int MAAuth(out string errorMessage);
        int MARoleAuth(out string errorMessage);
        void GetProductCd(out string ProductCd);
        void SetShokokaiMode(long ShokokaiMode);
        int MADownloadClinicData(long UniKCd, int SDate, int EDate, out string errorMessage);
        int MAUploadClinicData(long UniKCd, out string errorMessage);
        int MACancelClinicData(long UniKCd, out string errorMessage);
        int MASaveClinicData(long UniKCd, out string errorMessage);
        int MADeleteClinicData(long UniKCd, out string errorMessage);
        int MAGetMRInfoList(long UniKCd, int SDate, int EDate, out MRInfo[] MRInfos, out string errorMessage);
        int MAGetMRInfo(long UniKCd, int Date, out MRInfo MRInfo, out string errorMessage);
        int MAUpdateMRInfo(long UniKCd, [In] ref MRInfo MRInfo, out string errorMessage);
        /// <summary>
        /// A client fetches a BHDInfo for a UniKCd and Nengetsu and sends it back through
        /// MAUpdateBHDInfo by [In] ref. The MRInfo and DDInfo pairs and their Mr2 counterparts have
        /// the same get-then-update shape.
        /// </summary>
        int MAGetBHDInfo(long UniKCd, int Nengetsu, out BHDInfo BHDInfo, out string errorMessage);
        int MAUpdateBHDInfo(long UniKCd, [In] ref BHDInfo BHDInfo, out string errorMessage);
        int MAGetDDInfo(long UniKCd, int Nengetsu, out DDInfo DDInfo, out string errorMessage);
        int MAUpdateDDInfo(long UniKCd, [In] ref DDInfo DDInfo, out string errorMessage);
        int MAGetShinkobi(long UniKCd, out int Shinkobi, out string errorMessage);
        int MAUploadBNFInfo(long UniKCd, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] BNFInfo[] BNFInfos, int arraySize, out string errorMessage);
        /// <summary>
        /// The dates and PopulationKind are long here, while MADownloadClinicData takes int dates.
        /// FilePath is an input string naming where the download is to go.
        /// </summary>
        int MADownloadClinicGraph(long UniKCd, long SDate, long EDate, long PopulationKind, string FilePath, out string errorMessage);
        int MADownloadComp3TermSheet(long UniKCd, long SDate, long EDate, long PopulationKind, string FilePath, out string errorMessage);
        int MADownloadComp5TermSheet(long UniKCd, long EDate, string FilePath, out string errorMessage);
        int FileSend(long UniKCd, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] DsamPDFFileInfo[] FileInfos, int arraysize, string Zippath, out string errorMessage);
        int MADownloadClinicDataMr2(long UniKCd, int SDate, int EDate, out string errorMessage);
        int MAUploadClinicDataMr2(long UniKCd, out string errorMessage);
        int MAGetClinicMonthMasterMr2(long UniKCd, out ClinicStructs.MRMstMr2[] MRMasterList, out string errorMessage);
        int MAGetClinicKyuyoMasterMr2(long UniKCd, int Kubun, out ClinicStructs.SMstMr2[] SMasterList, out string errorMessage);
        int MASaveClinicDataMr2(long UniKCd, out string errorMessage);
        int MAGetMRInfoListMr2(long UniKCd, int SDate, int EDate, out MRInfoMr2[] MRInfos, out string errorMessage);
        int MAGetMRInfoMr2(long UniKCd, int Date, out MRInfoMr2 MRInfo, out string errorMessage);
        int MAUpdateMRInfoMr2(long UniKCd, [In] ref MRInfoMr2 MRInfo, out string errorMessage);
        int MAGetBHDInfoMr2(long UniKCd, int Nengetsu, out BHDInfoMr2 BHDInfo, out string errorMessage);
        int MAUpdateBHDInfoMr2(long UniKCd, [In] ref BHDInfoMr2 BHDInfo, out string errorMessage);
        int MAGetDDInfoMr2(long UniKCd, int Nengetsu, out DDInfoMr2 DDInfo, out string errorMessage);
        int MAUpdateDDInfoMr2(long UniKCd, [In] ref DDInfoMr2 DDInfo, out string errorMessage);
        int MAGetSKInfoMr2(long UniKCd, int Nentetsu, out SKInfoMr2 SKInfo, out string errorMessage);
        int MAUpdateSKInfoMr2(long UniKCd, [In] ref SKInfoMr2 SKInfo, out string errorMessage);
        int MAGetSSInfoMr2(long UniKCd, int Nentetsu, out SSInfoMr2 SSInfo, out string errorMessage);
        int MAUpdateSSInfoMr2(long UniKCd, [In] ref SSInfoMr2 SSInfo, out string errorMessage);
        int FssDownloadFileList(long UniKCd, out FssFileInfo[] fssFileInfos, out string errorMessage);
        int FssDownloadFile(long UniKCd, string FileId, out string filePath, out string errorMessage);
        /// <summary>
        /// Index 6 is arraySize, counting UniKCd 0, DataKbn 1, SDate 2, EDate 3, Diff 4 and
        /// ImportedDates 5. AutoSwkList, ShiwakeGetDate and ShiwakeGetTime are outputs, but the
        /// inputs Stored and DataGetTime come after them. Positional COM callers must keep this
        /// mixed order.
        /// </summary>
        int ClinicAutoSwkGetMr2(long UniKCd, int DataKbn, int SDate, int EDate, int Diff, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)] ImportedDateInfo[] ImportedDates, int arraySize, out AutoSwkInfoList[] AutoSwkList, out int ShiwakeGetDate, out int ShiwakeGetTime, int Stored, string DataGetTime, out string errorMessage);
        int ClinicAutoSwkUpdateMr2(long UniKCd, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] ImportedSwkInfo[] ImportedSwkInfo, int arraySize, out string errorMessage);
        int GetClinicSuitoMasterMr2(long UniKCd, int Kubun, out SuitoMasterMR2[] SuitoMasterList, out string errorMessage);
        
        #region 医療BP用
        /// <summary>
        /// The BPr members take their structs by value rather than by [In] ref. Several of them
        /// pass plain arrays with no count parameter, such as BPrDownloadState and
        /// BPrUpdateReportSettings, and those arrays marshal as SAFEARRAYs.
        /// </summary>
        int BPrDownloadOrders(BPR_FindInfo Findinfo, out BPR_Order[] Orders, out string errorMessage);
        int BPrDownloadPrintRecords(BPR_FindInfo Findinfo, out BPR_PrintRecord[] PrtRecords, out string errorMessage);
        /// <summary>
        /// Filepath comes back as a SAFEARRAY of BSTRs, so a single call can return several paths.
        /// </summary>
        int BPrDownloadWorkPDF(string pdfpath, int targetkikcd, int order_no, int order_sub_no, out string[] Filepath, out string errorMessage);
        int BPrUpdateOrderState(BPR_Order Order, out string errorMessage);
        /// <summary>
        /// BPrAddPrintRecord and BPrAddPrintRecordProc have identical signatures, so a caller picks
        /// between them by name alone.
        /// </summary>
        int BPrAddPrintRecord(BPR_Order Order,BPR_PrintRecord PrtRecord,bool bUpdate, out string errorMessage);
        int BPrAddPrintRecordProc(BPR_Order Order,BPR_PrintRecord PrtRecord,bool bUpdate, out string errorMessage);
        int BPrDownloadState(int[] UniKCdList, out string errorMessage);
        int BPrDownloadGeneralSettings(out BPR_GeneralSettings settings, out string errorMessage);
        int BPrUpdateGeneralSettings(BPR_GeneralSettings settings, out string errorMessage);
        int BPrDownloadReportSettings(int target, int thohyo, out BPR_ReportSettings[] settings, out string errorMessage);
        int BPrUpdateReportSettings(BPR_ReportSettings[] settings, out string errorMessage);
        /// <summary>
        /// Hidden from COM because Nullable&lt;int&gt; is a generic type and cannot be marshaled,
        /// so only managed callers can use this member. BPrGetPrinterGroup, with its nullable out
        /// value, and BPrUpdatePrinterGroup are hidden the same way.
        /// </summary>
        [ComVisible(false)]
        int BPrDownloadWorkPDFList(int targetkikcd, int order_no, int? order_sub_no, out BPR_PDFList[] PDFList, out string errorMessage);
        int BPrDownloadWorkPDFUnit(string fileuri, string workarea, out string filepath, out string errorMessage);
        int BPrDownloadAllPrnGrps(out string errorMessage);
        [ComVisible(false)]
        int BPrGetPrinterGroup(int group, out BPR_PrinterGroup? printerGroup, out string errorMessage);
        [ComVisible(false)]
        int BPrUpdatePrinterGroup(int group, BPR_PrinterGroup printerGroup, out string errorMessage);
        int BPrUpdateLastPrintDate(BPR_JMonthPrintInfo[] printDateList, out string errorMessage);
        int BPrDownloadAchievement(string from_ym, string to_ym, out BPR_MonthAchieveInfo[] achiveList, out string errorMessage);
        #endregion

        #region 医療BP用 Ver.2
        /// <summary>
        /// Unlike the BPr block, the BPs members send input arrays as LPArrays with an explicit
        /// count. Here index 1 is arraySize, right after UniKCdList.
        /// </summary>
        int BPsDownloadOrderStateInfo([In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] int[] UniKCdList, int arraySize, out string errorMessage);
        int BPsDownloadReportSettings(int Target, out BPS_ReportSettings[] RepSettings, out string errorMessage);
        int BPsDownloadSettings(out string errorMessage);
        int BPsDownloadJigyoshoSettings(long UniKCd, out BPS_JigyoshoSettings settings, out string errorMessage);
        /// <summary>
        /// Index 3 is arraySize, counting KikCd 0, KikName 1 and Orders 2. Stage comes back as an
        /// out int alongside errorMessage.
        /// </summary>
        int BPsUploadOrder(string KikCd, string KikName, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] BPS_Order[] Orders, int arraySize, string OrderPath, out int Stage, out string errorMessage);
        int BPsGetOrderStateYearBound(out int YearMin, out int YearMax, out string errorMessage);
        int BPsGetOrderState(int UniKCd, int GetType, int date, out BPS_OrderState[] OrderState, out string errorMessage);
        int BPsGetReportAvail(int BatchProc, out BPS_ReportAvail[] RepAvails, out string errorMessage);
        int BPsGetSettings(out BPS_Settings SbpSettings, out string errorMessage);
        int BPsSetSettings(BPS_Settings SbpSettings, out string errorMessage);
        int BPsGetJSettings(long UniKCd, out BPS_JigyoshoSettings settings, out string errorMessage);
        int BPsUpdateReportSettings([In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] BPS_ReportSettings[] settings, int arraySize, out string errorMessage);
        /// <summary>
        /// Returns one head and an array of body rows. BPsUpdatePrecheckFindings sends the same
        /// pair back, with body sized by arraySize at index 3.
        /// </summary>
        int BPsDownloadPrecheckFindings(int BatchProc,out BPS_FindingsHead head,out BPS_FindingsBody[] body,out string errorMessage);
        int BPsUpdatePrecheckFindings(int BatchProc,BPS_FindingsHead head,[In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] BPS_FindingsBody[] body,int arraySize,out string errorMessage);
        #endregion

        /// <summary>
        /// Takes managed-only types: an IWin32Window parent and a handler with the signature of
        /// BackgroundWorker.DoWork. That handler's DoWorkEventArgs carry Argument, Result and
        /// Cancel.
        /// </summary>
        int DoProgress(IWin32Window parentWnd, Boolean canCencel, String ProgressMsg, String WndText, DoWorkEventHandler handlerProc, out String errorMessage);

        int GetMA1TrialInfo(String MA1TrialID, out String errorMessage);

        /// <summary>
        /// Takes its registration values as separate arguments rather than a struct, and returns
        /// the same int status and errorMessage pair as GetMA1TrialInfo.
        /// </summary>
        int RegMA1TrialInfo(int tdf_cd, String shokokai_name, String jigyosyo_name, String version, out String errorMessage);
    }
}
