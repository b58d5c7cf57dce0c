/*
 * Declares the operations the client exposes to COM as a dual interface, callable both late-bound
 * through IDispatch and through the vtable. Most operations return an int, and each of those also
 * hands back an out errorMessage string; the setters and InItAllList return nothing. Batches of
 * records come in as native arrays whose element count the caller passes in a separate int, which
 * the marshaller uses to know how many elements to copy. The list getters instead return arrays
 * through out parameters.
 */
using System;
using System.Runtime.InteropServices;

using Evnevo.KTLWebAPI.Client.Constants;
using Evnevo.KTLWebAPI.Client.Web;

using Evnevo.KTLWebAPI.Client.KTLStructs;

namespace Evnevo.KTLWebAPI.Client
{
    /// <summary>
    /// KTLAccessの機能
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IKTLAccess
    {
        /// <summary>
        /// Out together with the Out attribute means the callee writes errorMessage. The COM caller
        /// receives it as a BSTR that it must then free.
        /// </summary>
        int UpdateKTLDataInfo(
            [Out]out string errorMessage);

        int OpenWebKTL([Out] out string errorMessage);

        void SetWebKTLUrl(string sWebKTLUrl);

        void SetKikCd(int kikCd);

        void SetUserId(string userId);

        void SetPassword(string password);

        void SetYear(int year);

        void SetUserCode(string ucd);

        void SetWebApiKTLUrl(string sWebApiKTLUrl);

        void InItAllList();

        int MAUpdateFudosanInfo(FudosanInfo Info, [Out] out string errorMessage);

        int MAUpdateIppanInfo(IppanInfo Info, [Out] out string errorMessage);

        int MAUpdateNogyoInfo(NogyoInfo Info, [Out] out string errorMessage);

        /// <summary>
        /// SizeParamIndex is the zero-based position of the parameter holding the element count,
        /// here Size, so the marshaller copies that many KamokuDetailInfo elements. form and type
        /// come after the out parameter and are plain values.
        /// </summary>
        int MAUpdateKamokuDetailListInfo(
            [In]
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] KamokuDetailInfo[] Info,
            int Size,
            [Out]
            out string errorMessage,
            int form,
            int type);

        int MAUpdateShunyuDetailInfo(ShunyuDetailInfo Info, [Out] out string errorMessage);

        int MAUpdateTanaoroshiDetailInfo(TanaoroshiDetailInfo Info, [Out] out string errorMessage);

        int MAUpdateFudosanShunyuDetailInfo(FudosanShunyuDetailInfo Info, [Out] out string errorMessage);

        int MAUpdateHoyuInfo(HoyuInfo Info, [Out] out string errorMessage);

        int MAUpdateIkuseiDetailInfo(IkuseiDetailInfo Info, [Out] out string errorMessage);

        /// <summary>
        /// arraySize at position 1 gives the array's length, while Info2 is a single YatoiInfo
        /// passed beside the array rather than counted with it.
        /// </summary>
        int MAUpdateYatoiDetailInfo(
            [In]
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] YatoiDetailInfo[] Info,
            int arraySize,
            YatoiInfo Info2,
            [Out]out string errorMessage);

        int MAUpdateChidaiChinshakuDetailInfo(
            [In]
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]ChidaiChinshakuDetailInfo[] Info, 
            int arraySize, 
            [Out]out string errorMessage);

        int MAUpdateZatsuDetailInfo(
            [In]
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]ZatsuDetailInfo[] Info, 
            int arraySize, 
            [Out]out string errorMessage);

        /// <summary>
        /// Each array has its own count: SizeParamIndex 1 points to arraySize1 and 3 to arraySize2.
        /// Each count must therefore match its own array, and the two arrays may differ in length.
        /// </summary>
        int MAUpdateUriageShiireInfo([In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]UriageShiireInfo[] Info, int arraySize1,
                                     [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)]UriageShiireInfo[] Info2, int arraySize2,
                                     [Out]out string errorMessage);

        int MAUpdateShuzenDetailInfo([In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]ShuzenDetailInfo[] Info,
                                        int arraySize,
                                        [Out]out string errorMessage);

        int MAUpdateKashidaoreInfo(KashidaoreInfo Info, [Out] out string errorMessage, int type);

        /// <summary>
        /// type is an Int64 here and on the next four methods, but an int on
        /// MAUpdateKamokuDetailListInfo, MAUpdateKashidaoreInfo and MAUpdateGenkaDetailInfo. A COM
        /// caller must pass a 64-bit integer for these.
        /// </summary>
        int MAUpdateKyuryoInfo(
            [In]
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] KyuryoDetailInfo[] Info,
            int arraySize,
            KyuryoInfo Info2,
            [Out] out string errorMessage,
            Int64 type);

        int MAUpdateHoshuDetailInfo(
                [In]
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] HoshuDetailInfo[] Info,
                int arraySize,
                [Out] out string errorMessage,
                Int64 type);

        int MAUpdateSenjuDetailInfo(
                [In]
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] SenjuDetailInfo[] Info,
                int arraySize,
                [Out] out string errorMessage,
                Int64 type);

        int MAUpdateChidaiYachinDetailInfo(
                [In]
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] ChidaiYachinDetailInfo[] Info,
                int arraySize,
                [Out] out string errorMessage,
                Int64 type);

        int MAUpdateRishiDetailInfo(
                [In]
                [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] RishiDetailInfo[] Info,
                int arraySize,
                [Out] out string errorMessage,
                Int64 type);

        int MAUpdateShinkokuInfo(ShinkokuInfo Info, [Out] out string errorMessage);

        int MAUpdateMemberInfo(MemberInfo Info, [Out] out string errorMessage);

        int MAUpdateGenkaDetailInfo(GenkaDetailInfo Info, [Out] out string errorMessage, int type);

        int MAUpdateGenkaKubunInfo(GenkaKubunInfo Info, [Out] out string errorMessage);

        int MAUpdateTsukibetsuUriageShiireInfo(TsukibetsuUriageShiireInfo Info, [Out] out string errorMessage);

        int MAUpdateFamilyInfo([In]
                            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]FamilyInfo[] Info,
                            int arraySize,
                            [Out]out string errorMessage);

        /// <summary>
        /// The out array has no MarshalAs, so interop passes DataList to COM as a SAFEARRAY that
        /// the callee allocates and fills, unlike the LPArray inputs above.
        /// </summary>
        int GetWktdatalist(
            int nTargetYear,
            int nAgriCode,
            int nBranchCode,
            [Out] out WKTDataList[] DataList,
            [Out] out string errorMessage);

        void SetGetWktdatalistUrl(string sGetWktdatalistUrl);

        void SetProxyInfo(string FilePath);

        /// <summary>
        /// Like GetWktdatalist, this returns its rows as a callee-filled SAFEARRAY. Here the user
        /// ID travels as a string next to the two ints.
        /// </summary>
        int GetWktprintdatalist(
            int nTargetYear,
            int nSCode,
            string sUserId,
            [Out] out WKTPrintDataList[] DataList,
            [Out] out string errorMessage);

        int GetWktPdf3(
             int nTargetYear,
             int nSCode,
             string sJCode,
             string sUserId,
             string sChecklist,
             string sPdfPath,
             [Out] out string errorMessage);

        int OpenMinkaku([Out] out string errorMessage);

        int OpenMinkakuFromKMA1([Out] out string errorMessage);

        void SetRiyorule(int riyorule);

        void SetKojinrule(int kojinrule);

        void SetWebMinkakuApiCheckUrl(string sWebMinkakuApiCheckUrl);

        void SetWebMinkakuApiRenUrl(string sWebMinkakuApiRenUrl);

        void SetWebMinkakuApiMemberUrl(string sWebMinkakuApiMemberUrl);

        void SetWebMinkakuApiSubGroupUrl(string sWebMinkakuApiSubGroupUrl);

        int GetCheckAPI(
            int nTargetYear,
            [Out] out string errorMessage);

        int UpdateMinkakuDataInfo([Out]out string errorMessage);

        int InsertSubGroup(
            int nTargetYear,
            [Out] out string errorMessage);

        int GetWktMembersDatalist(
            int nTargetYear,
            [Out] out WKTMembersDataList[] DataList,
            [Out] out string errorMessage);
    }
}
