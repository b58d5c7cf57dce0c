/*
 * Defines the interop contract for ITabKaiAccess: sequential Unicode structs that cross the COM
 * boundary, and the dual interface that carries them. Each operation pairs a Begin method with an
 * End method. The Begin method takes the same five identity arguments plus any request data. The
 * End method returns an int and hands back data and an ErrMessage string through out parameters.
 * Send operations pass Acc* arrays and get operations return TabKai* arrays. The kaikei kikan list
 * is the exception on the get side, using AccKaikeiKikanInfo both ways, and process state returns
 * one ProcessStateInfo. Field order and MarshalAs types fix the layout unmanaged code sees.
 */
using System;
using System.Runtime.InteropServices;

namespace Evnevo.DSAM.ComDef.TabletKaikei
{
    /// <summary>
    /// Five four-byte ints. This is the only struct both sent by a Begin call
    /// (BeginSendKaikeiKikanList) and returned by an End call (EndGetKaikeiKikanList), so any
    /// layout change alters both directions at once.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    [ComVisible(true)]
    public struct AccKaikeiKikanInfo
    {
        [MarshalAs(UnmanagedType.I4)] public int IAccDataNo                        ;
        [MarshalAs(UnmanagedType.I4)] public int StartDate                         ;
        [MarshalAs(UnmanagedType.I4)] public int EndDate                           ;
        [MarshalAs(UnmanagedType.I4)] public int ShinkoNendo                       ;
        [MarshalAs(UnmanagedType.I4)] public int TabKaiRenkeiTaisho                ;
    }

    /// <summary>
    /// Element of the array passed to BeginSendKamokuList. Its get-side counterpart
    /// TabKaiKamokuInfo orders its leading fields differently (TabkaiKmkId second, then
    /// KmkUpdateStatus and Order before KmkCode). It also lacks OldKmkCode, ShukeiDosa and
    /// SeikakuCode and adds TabKaiUpdateDate, so converting between them has to map each field by
    /// name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    [ComVisible(true)]
    public struct AccKamokuInfo
    {
        [MarshalAs(UnmanagedType.I4)] public int IAccDataNo                        ;
        [MarshalAs(UnmanagedType.I4)] public int KmkUpdateStatus                   ;
        [MarshalAs(UnmanagedType.I4)] public int KmkCode                           ;
        [MarshalAs(UnmanagedType.I4)] public int OldKmkCode                        ;
        [MarshalAs(UnmanagedType.I4)] public int TabkaiKmkId                       ;
        [MarshalAs(UnmanagedType.I4)] public int Order                             ;
        /// <summary>
        /// U1 marshals as one unsigned byte, so KaisoLevel, KamokuType, TaishakuKubun and the two
        /// KazeiKubun fields hold only 0 to 255.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)] public byte KaisoLevel                       ;
        /// <summary>
        /// Name, ShortName, RensoName and GokeiTitle each marshal as a length-prefixed UTF-16 COM
        /// string.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)] public string Name                         ;
        [MarshalAs(UnmanagedType.BStr)] public string ShortName                    ;
        [MarshalAs(UnmanagedType.BStr)] public string RensoName                    ;
        [MarshalAs(UnmanagedType.BStr)] public string GokeiTitle                   ;
        /// <summary>
        /// UnmanagedType.Bool is the four-byte Win32 BOOL, where zero is false and any nonzero
        /// value is true; it is not the two-byte VARIANT_BOOL.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)] public bool MidashiFlag                    ;
        [MarshalAs(UnmanagedType.Bool)] public bool GokeiFlag                      ;
        [MarshalAs(UnmanagedType.U1)] public byte KamokuType                       ;
        [MarshalAs(UnmanagedType.U1)] public byte TaishakuKubun                    ;
        [MarshalAs(UnmanagedType.I4)] public int ShukeiDosa                        ;
        [MarshalAs(UnmanagedType.U1)] public byte DRKazeiKubun                     ;
        [MarshalAs(UnmanagedType.U1)] public byte CRKazeiKubun                     ;
        [MarshalAs(UnmanagedType.I4)] public int SeikakuCode                       ;
    }

    /// <summary>
    /// Element of the array passed to BeginSendKamokuLinkList: two four-byte code ints and a
    /// one-byte ShukeiDosa.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    [ComVisible(true)]
    public struct AccKamokuLinkInfo
    {
        [MarshalAs(UnmanagedType.I4)] public int IAccDataNo                        ;
        [MarshalAs(UnmanagedType.I4)] public int LinkMotoKmkCode                   ;
        [MarshalAs(UnmanagedType.I4)] public int LinkSakiKmkCode                   ;
        [MarshalAs(UnmanagedType.U1)] public byte ShukeiDosa                       ;
    }

    /// <summary>
    /// Element of the array passed to BeginSendKisyuZandakaList. TabKaiKisyuZandakaInfo, returned
    /// by EndGetKisyuZandakaList, keeps the same four Currency amounts in the same order. It has no
    /// IAccDataNo, and uses TabkaiKmkId and TabkaiKozId in place of the three code and id ints
    /// here.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    [ComVisible(true)]
    public struct AccKisyuZandakaInfo
    {
        [MarshalAs(UnmanagedType.I4)] public int IAccDataNo                        ;
        [MarshalAs(UnmanagedType.I4)] public int KnjKmkCode                        ;
        [MarshalAs(UnmanagedType.I4)] public int HojKmkCode                        ;
        /// <summary>
        /// Currency marshals a decimal as an OLE CY, a 64-bit integer scaled by 10,000. For
        /// example, 1234.5 crosses as 12345000, only four decimal places are kept, and values must
        /// lie within about plus or minus 922 trillion.
        /// </summary>
        [MarshalAs(UnmanagedType.Currency)] public decimal DRKinZ                  ;
        [MarshalAs(UnmanagedType.Currency)] public decimal DRKin                   ;
        [MarshalAs(UnmanagedType.Currency)] public decimal CRKinZ                  ;
        [MarshalAs(UnmanagedType.Currency)] public decimal CRKin                   ;
        [MarshalAs(UnmanagedType.I4)] public int KozId                             ;
    }

    /// <summary>
    /// Element of the array passed to BeginSendJournalList. TabKaiJournalInfo, returned by
    /// EndGetJournalList, puts IAccDataNo first rather than third and moves SwkUpdateStatus near
    /// the end. It drops DenSerNo, DenNo, the HojKmkCode pair and the JigyoBunrui pair, and adds
    /// TabKaiJournalDetailId, Torihikisaki, Hinmoku, DRResId, CRResId and TabKaiUpdateDate.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    [ComVisible(true)]
    public struct AccSiwakeInfo
    {
        [MarshalAs(UnmanagedType.I4)] public int TabKaiEventId                     ;
        [MarshalAs(UnmanagedType.I4)] public int TabKaiJournalId                   ;
        [MarshalAs(UnmanagedType.I4)] public int IAccDataNo                        ;
        [MarshalAs(UnmanagedType.I4)] public int SwkUpdateStatus                   ;
        [MarshalAs(UnmanagedType.I4)] public int DenSerNo                          ;
        [MarshalAs(UnmanagedType.I4)] public int GyoNo                             ;
        [MarshalAs(UnmanagedType.I4)] public int DenNo                             ;
        [MarshalAs(UnmanagedType.U1)] public byte MonthKind                        ;
        [MarshalAs(UnmanagedType.I4)] public int TorihikiDate                      ;
        /// <summary>
        /// I2 is a signed 16-bit field, so DoitsuTorihikibinaiJun holds -32768 to 32767.
        /// </summary>
        [MarshalAs(UnmanagedType.I2)] public Int16 DoitsuTorihikibinaiJun          ;
        /// <summary>
        /// The nine DR* fields starting here and the nine CR* fields starting at CRKnjKmkCode
        /// follow the same sequence of names and MarshalAs types.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int DRKnjKmkCode                      ;
        [MarshalAs(UnmanagedType.I4)] public int DRHojKmkCode                      ;
        [MarshalAs(UnmanagedType.I4)] public int DRKozId                           ;
        [MarshalAs(UnmanagedType.Currency)] public decimal DRKin                   ;
        [MarshalAs(UnmanagedType.Currency)] public decimal DRShohizeiKin           ;
        [MarshalAs(UnmanagedType.U1)] public byte DRKazeiKubun                     ;
        [MarshalAs(UnmanagedType.U1)] public byte DRZeiShori                       ;
        [MarshalAs(UnmanagedType.I4)] public int DRShohizeiRate                    ;
        [MarshalAs(UnmanagedType.U1)] public byte DRJigyoBunrui                    ;
        [MarshalAs(UnmanagedType.I4)] public int CRKnjKmkCode                      ;
        [MarshalAs(UnmanagedType.I4)] public int CRHojKmkCode                      ;
        [MarshalAs(UnmanagedType.I4)] public int CRKozId                           ;
        [MarshalAs(UnmanagedType.Currency)] public decimal CRKin                   ;
        [MarshalAs(UnmanagedType.Currency)] public decimal CRShohizeiKin           ;
        [MarshalAs(UnmanagedType.U1)] public byte CRKazeiKubun                     ;
        [MarshalAs(UnmanagedType.U1)] public byte CRZeiShori                       ;
        [MarshalAs(UnmanagedType.I4)] public int CRShohizeiRate                    ;
        [MarshalAs(UnmanagedType.U1)] public byte CRJigyoBunrui                    ;
        [MarshalAs(UnmanagedType.BStr)] public string Tekiyo                       ;
        [MarshalAs(UnmanagedType.BStr)] public string Memo                         ;
    }

    /// <summary>
    /// Dual interface, so COM clients can bind late through IDispatch or early through the vtable.
    /// Vtable callers depend on this GUID and on the declared method order, so inserting or
    /// reordering methods breaks them.
    /// </summary>
    [ComVisible(true)]
    [Guid("0A2BA246-53BF-4B15-A117-A7736A3DAF03")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITabKaiAccess
    {
        /// <summary>
        /// Init takes one BSTR and Term takes nothing; neither returns a value, so failures can
        /// only surface as COM exceptions.
        /// </summary>
        void Init([MarshalAs(UnmanagedType.BStr)] string ProductSymbolVer);
        void Term();

        /// <summary>
        /// ProxyInfo is passed by ref, so the callee receives a reference to the caller's struct
        /// rather than a value argument.
        /// </summary>
        void SetProxyInfo(ref ProxyInfo ProxyInfo);
        /// <summary>
        /// I8 makes Shokokai a 64-bit signed integer on both sides.
        /// </summary>
        void SetShokokaiMode([MarshalAs(UnmanagedType.I8)] Int64 Shokokai);

        /// <summary>
        /// Begin methods return a plain int with default four-byte marshaling. Each one starts an
        /// operation whose data is collected by the End method of the same name, here
        /// EndGetAccountList.
        /// </summary>
        int BeginGetAccountList(
            [MarshalAs(UnmanagedType.I4)] int KikCd,
            [MarshalAs(UnmanagedType.BStr)] string UserId,
            [MarshalAs(UnmanagedType.BStr)] string Password,
            [MarshalAs(UnmanagedType.I4)] int UserClassification,
            [MarshalAs(UnmanagedType.I4)] int UniKCd);

        /// <summary>
        /// Array out parameters carry no MarshalAs, so COM interop uses its default SAFEARRAY
        /// marshaling and the element count travels with the array; ErrMessage comes back as a
        /// BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        int EndGetAccountList(
            [Out] out TabKaiAccountInfo[] TabKaiAccountInfos, 
            [Out] [MarshalAs(UnmanagedType.BStr)] out string ErrMessage);

        /// <summary>
        /// Adds StartDate and EndDate as four-byte ints after the five identity arguments; the
        /// matching End returns TabKaiJournalInfo rows.
        /// </summary>
        int BeginGetJournalList(
            [MarshalAs(UnmanagedType.I4)] int KikCd,
            [MarshalAs(UnmanagedType.BStr)] string UserId,
            [MarshalAs(UnmanagedType.BStr)] string Password,
            [MarshalAs(UnmanagedType.I4)] int UserClassification,
            [MarshalAs(UnmanagedType.I4)] int UniKCd,
            [MarshalAs(UnmanagedType.I4)] int StartDate,
            [MarshalAs(UnmanagedType.I4)] int EndDate);

        [return: MarshalAs(UnmanagedType.I4)]
        int EndGetJournalList(
            [Out] out TabKaiJournalInfo[] TabKaiJournalInfos, 
            [Out] [MarshalAs(UnmanagedType.BStr)] out string ErrMessage);

        int BeginGetKaikeiKikanList(
            [MarshalAs(UnmanagedType.I4)] int KikCd,
            [MarshalAs(UnmanagedType.BStr)] string UserId,
            [MarshalAs(UnmanagedType.BStr)] string Password,
            [MarshalAs(UnmanagedType.I4)] int UserClassification,
            [MarshalAs(UnmanagedType.I4)] int UniKCd);

        /// <summary>
        /// Returns the same AccKaikeiKikanInfo struct that BeginSendKaikeiKikanList accepts, so
        /// data read here can be passed back without conversion.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        int EndGetKaikeiKikanList(
            [Out] out AccKaikeiKikanInfo[] AccKaikeiKikanInfos, 
            [Out] [MarshalAs(UnmanagedType.BStr)] out string ErrMessage);

        int BeginGetKamokuList(
            [MarshalAs(UnmanagedType.I4)] int KikCd,
            [MarshalAs(UnmanagedType.BStr)] string UserId,
            [MarshalAs(UnmanagedType.BStr)] string Password,
            [MarshalAs(UnmanagedType.I4)] int UserClassification,
            [MarshalAs(UnmanagedType.I4)] int UniKCd);

        /// <summary>
        /// Returns TabKaiKamokuInfo, not the AccKamokuInfo that BeginSendKamokuList takes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        int EndGetKamokuList(
            [Out] out TabKaiKamokuInfo[] TabKaiKamokuInfos, 
            [Out] [MarshalAs(UnmanagedType.BStr)] out string ErrMessage);

        int BeginGetKisyuZandakaList(
            [MarshalAs(UnmanagedType.I4)] int KikCd,
            [MarshalAs(UnmanagedType.BStr)] string UserId,
            [MarshalAs(UnmanagedType.BStr)] string Password,
            [MarshalAs(UnmanagedType.I4)] int UserClassification,
            [MarshalAs(UnmanagedType.I4)] int UniKCd);

        [return: MarshalAs(UnmanagedType.I4)]
        int EndGetKisyuZandakaList(
            [Out] out TabKaiKisyuZandakaInfo[] TabKaiKisyuZandakaInfos, 
            [Out] [MarshalAs(UnmanagedType.BStr)] out string ErrMessage);

        /// <summary>
        /// Takes only the identity arguments, like the account, kaikei kikan, kamoku and kisyu
        /// zandaka list requests.
        /// </summary>
        int BeginGetProcessState(
            [MarshalAs(UnmanagedType.I4)] int KikCd,
            [MarshalAs(UnmanagedType.BStr)] string UserId,
            [MarshalAs(UnmanagedType.BStr)] string Password,
            [MarshalAs(UnmanagedType.I4)] int UserClassification,
            [MarshalAs(UnmanagedType.I4)] int UniKCd);

        /// <summary>
        /// Returns a single ProcessStateInfo struct rather than an array, marshaled as a struct
        /// through the out parameter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        int EndGetProcessState(
            [Out] [MarshalAs(UnmanagedType.Struct)] out ProcessStateInfo ProcessStateInfo, 
            [Out] [MarshalAs(UnmanagedType.BStr)] out string ErrMessage);

        /// <summary>
        /// The resource calls add a sixth argument, ResId, after the identity arguments.
        /// </summary>
        int BeginGetResourceImage(
            [MarshalAs(UnmanagedType.I4)] int KikCd,
            [MarshalAs(UnmanagedType.BStr)] string UserId,
            [MarshalAs(UnmanagedType.BStr)] string Password,
            [MarshalAs(UnmanagedType.I4)] int UserClassification,
            [MarshalAs(UnmanagedType.I4)] int UniKCd,
            [MarshalAs(UnmanagedType.I4)] int ResId);

        /// <summary>
        /// The caller supplies the full SavePath here, and this End call has no out path.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        int EndGetResourceImage(
            [MarshalAs(UnmanagedType.BStr)] string SavePath,
            [Out] [MarshalAs(UnmanagedType.BStr)] out string ErrMessage);

        int BeginGetResourceData(
            [MarshalAs(UnmanagedType.I4)] int KikCd,
            [MarshalAs(UnmanagedType.BStr)] string UserId,
            [MarshalAs(UnmanagedType.BStr)] string Password,
            [MarshalAs(UnmanagedType.I4)] int UserClassification,
            [MarshalAs(UnmanagedType.I4)] int UniKCd,
            [MarshalAs(UnmanagedType.I4)] int ResId);

        /// <summary>
        /// SaveFolderPath and SaveFileTitle go in and SaveFilePath comes out, so the final location
        /// is reported back rather than left for the caller to compose.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        int EndGetResourceData(
            [MarshalAs(UnmanagedType.BStr)] string SaveFolderPath,
            [MarshalAs(UnmanagedType.BStr)] string SaveFileTitle,
            [Out] [MarshalAs(UnmanagedType.BStr)] out string SaveFilePath,
            [Out] [MarshalAs(UnmanagedType.BStr)] out string ErrMessage);

        /// <summary>
        /// ProcessMode is a plain int after the identity arguments; EndProcessUpdate returns only
        /// the result and ErrMessage.
        /// </summary>
        int BeginProcessUpdate(
            [MarshalAs(UnmanagedType.I4)] int KikCd,
            [MarshalAs(UnmanagedType.BStr)] string UserId,
            [MarshalAs(UnmanagedType.BStr)] string Password,
            [MarshalAs(UnmanagedType.I4)] int UserClassification,
            [MarshalAs(UnmanagedType.I4)] int UniKCd,
            [MarshalAs(UnmanagedType.I4)] int ProcessMode);

        [return: MarshalAs(UnmanagedType.I4)]
        int EndProcessUpdate([Out] [MarshalAs(UnmanagedType.BStr)] out string ErrMessage);

        /// <summary>
        /// SizeParamIndex is zero-based: index 6 is the trailing Size parameter (KikCd is 0 through
        /// UniKCd at 4, and the array is 5), so the marshaler reads the element count from Size.
        /// Sending 3 AccSiwakeInfo records means passing Size = 3. The same layout holds for every
        /// BeginSend method.
        /// </summary>
        int BeginSendJournalList(
            [MarshalAs(UnmanagedType.I4)] int KikCd,
            [MarshalAs(UnmanagedType.BStr)] string UserId,
            [MarshalAs(UnmanagedType.BStr)] string Password,
            [MarshalAs(UnmanagedType.I4)] int UserClassification,
            [MarshalAs(UnmanagedType.I4)] int UniKCd,
            [In] [MarshalAs(UnmanagedType.LPArray , SizeParamIndex = 6)] AccSiwakeInfo[] AccSiwakeInfos,
            [MarshalAs(UnmanagedType.I4)] int Size);

        /// <summary>
        /// Each EndSend method returns only the int result and ErrMessage; no data comes back.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        int EndSendJournalList([Out] [MarshalAs(UnmanagedType.BStr)] out string ErrMessage);

        int BeginSendKaikeiKikanList(
            [MarshalAs(UnmanagedType.I4)] int KikCd,
            [MarshalAs(UnmanagedType.BStr)] string UserId,
            [MarshalAs(UnmanagedType.BStr)] string Password,
            [MarshalAs(UnmanagedType.I4)] int UserClassification,
            [MarshalAs(UnmanagedType.I4)] int UniKCd,
            [In] [MarshalAs(UnmanagedType.LPArray , SizeParamIndex = 6)] AccKaikeiKikanInfo[] AccKaikeiKikanInfos,
            [MarshalAs(UnmanagedType.I4)] int Size);

        [return: MarshalAs(UnmanagedType.I4)]
        int EndSendKaikeiKikanList([Out] [MarshalAs(UnmanagedType.BStr)] out string ErrMessage);

        int BeginSendKamokuLinkList(
            [MarshalAs(UnmanagedType.I4)] int KikCd,
            [MarshalAs(UnmanagedType.BStr)] string UserId,
            [MarshalAs(UnmanagedType.BStr)] string Password,
            [MarshalAs(UnmanagedType.I4)] int UserClassification,
            [MarshalAs(UnmanagedType.I4)] int UniKCd,
            [In] [MarshalAs(UnmanagedType.LPArray , SizeParamIndex = 6)] AccKamokuLinkInfo[] AccKamokuLinkInfos,
            [MarshalAs(UnmanagedType.I4)] int Size);

        [return: MarshalAs(UnmanagedType.I4)]
        int EndSendKamokuLinkList([Out] [MarshalAs(UnmanagedType.BStr)] out string ErrMessage);

        int BeginSendKamokuList(
            [MarshalAs(UnmanagedType.I4)] int KikCd,
            [MarshalAs(UnmanagedType.BStr)] string UserId,
            [MarshalAs(UnmanagedType.BStr)] string Password,
            [MarshalAs(UnmanagedType.I4)] int UserClassification,
            [MarshalAs(UnmanagedType.I4)] int UniKCd,
            [In] [MarshalAs(UnmanagedType.LPArray , SizeParamIndex = 6)] AccKamokuInfo[] AccKamokuInfos,
            [MarshalAs(UnmanagedType.I4)] int Size);

        [return: MarshalAs(UnmanagedType.I4)]
        int EndSendKamokuList(
            [Out] [MarshalAs(UnmanagedType.BStr)] out string ErrMessage);

        int BeginSendKisyuZandakaList(
            [MarshalAs(UnmanagedType.I4)] int KikCd,
            [MarshalAs(UnmanagedType.BStr)] string UserId,
            [MarshalAs(UnmanagedType.BStr)] string Password, 
            [MarshalAs(UnmanagedType.I4)] int UserClassification,
            [MarshalAs(UnmanagedType.I4)] int UniKCd,
            [In] [MarshalAs(UnmanagedType.LPArray , SizeParamIndex = 6)] AccKisyuZandakaInfo[] AccKisyuZandakaInfos,
            [MarshalAs(UnmanagedType.I4)] int Size);

        [return: MarshalAs(UnmanagedType.I4)]
        int EndSendKisyuZandakaList([Out] [MarshalAs(UnmanagedType.BStr)] out string ErrMessage);
    }

    /// <summary>
    /// Single struct returned by EndGetProcessState: five four-byte ints, with TabKaiLastImportDate
    /// and TabKaiLastImportTime kept as two separate ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    [ComVisible(true)]
    public struct ProcessStateInfo
    {
        [MarshalAs(UnmanagedType.I4)] public int TabKaiRenkeiStatus;
        [MarshalAs(UnmanagedType.I4)] public int TabKaiLastImportDate;
        [MarshalAs(UnmanagedType.I4)] public int TabKaiLastImportTime;
        [MarshalAs(UnmanagedType.I4)] public int ProcessCondition;
        [MarshalAs(UnmanagedType.I4)] public int LastProcessResult;
    }

    /// <summary>
    /// Element of the array EndGetAccountList returns; it pairs TabkaiKmkId with TabkaiKozId and a
    /// BSTR name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    [ComVisible(true)]
    public struct TabKaiAccountInfo
    {
        [MarshalAs(UnmanagedType.I4)] public int TabkaiKmkId;
        [MarshalAs(UnmanagedType.I4)] public int TabkaiKozId;
        [MarshalAs(UnmanagedType.I4)] public int KozUpdateStatus;
        [MarshalAs(UnmanagedType.BStr)] public string TabkaiKozName;
        [MarshalAs(UnmanagedType.I4)] public int TabKaiUpdateDate;
    }

    /// <summary>
    /// Element of the array EndGetJournalList returns. Unlike AccSiwakeInfo, its DR and CR groups
    /// have seven fields each, with no HojKmkCode or JigyoBunrui.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    [ComVisible(true)]
    public struct TabKaiJournalInfo
    {
        [MarshalAs(UnmanagedType.I4)] public int IAccDataNo;
        [MarshalAs(UnmanagedType.I4)] public int TabKaiEventId;
        [MarshalAs(UnmanagedType.I4)] public int TabKaiJournalId;
        [MarshalAs(UnmanagedType.I4)] public int TabKaiJournalDetailId;
        [MarshalAs(UnmanagedType.I4)] public int GyoNo;
        [MarshalAs(UnmanagedType.U1)] public byte MonthKind;
        [MarshalAs(UnmanagedType.I4)] public int TorihikiDate;
        [MarshalAs(UnmanagedType.I2)] public Int16 DoitsuTorihikibinaiJun;
        [MarshalAs(UnmanagedType.I4)] public int DRKnjKmkCode;
        [MarshalAs(UnmanagedType.I4)] public int DRKozId;
        [MarshalAs(UnmanagedType.Currency)] public decimal DRKin                   ;
        [MarshalAs(UnmanagedType.Currency)] public decimal DRShohizeiKin           ;
        [MarshalAs(UnmanagedType.U1)] public byte DRKazeiKubun;
        [MarshalAs(UnmanagedType.U1)] public byte DRZeiShori;
        [MarshalAs(UnmanagedType.I4)] public int DRShohizeiRate;
        [MarshalAs(UnmanagedType.I4)] public int CRKnjKmkCode;
        [MarshalAs(UnmanagedType.I4)] public int CRKozId;
        [MarshalAs(UnmanagedType.Currency)] public decimal CRKin;
        [MarshalAs(UnmanagedType.Currency)] public decimal CRShohizeiKin;
        [MarshalAs(UnmanagedType.U1)] public byte CRKazeiKubun;
        [MarshalAs(UnmanagedType.U1)] public byte CRZeiShori;
        [MarshalAs(UnmanagedType.I4)] public int CRShohizeiRate;
        [MarshalAs(UnmanagedType.BStr)] public string Tekiyo;
        [MarshalAs(UnmanagedType.BStr)] public string Memo;
        [MarshalAs(UnmanagedType.BStr)] public string Torihikisaki;
        [MarshalAs(UnmanagedType.BStr)] public string Hinmoku;
        [MarshalAs(UnmanagedType.I4)] public int DRResId;
        [MarshalAs(UnmanagedType.I4)] public int CRResId;
        [MarshalAs(UnmanagedType.I4)] public int SwkUpdateStatus;
        [MarshalAs(UnmanagedType.I4)] public int TabKaiUpdateDate;
    }

    /// <summary>
    /// Element of the array EndGetKamokuList returns. It ends with TabKaiUpdateDate, an int that is
    /// also the last field of TabKaiJournalInfo and TabKaiAccountInfo.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    [ComVisible(true)]
    public struct TabKaiKamokuInfo
    {
        [MarshalAs(UnmanagedType.I4)] public int IAccDataNo                        ;
        [MarshalAs(UnmanagedType.I4)] public int TabkaiKmkId                       ;
        [MarshalAs(UnmanagedType.I4)] public int KmkUpdateStatus                   ;
        [MarshalAs(UnmanagedType.I4)] public int Order                             ;
        [MarshalAs(UnmanagedType.I4)] public int KmkCode                           ;
        [MarshalAs(UnmanagedType.U1)] public byte KaisoLevel                       ;
        [MarshalAs(UnmanagedType.BStr)] public string Name                         ;
        [MarshalAs(UnmanagedType.BStr)] public string ShortName                    ;
        [MarshalAs(UnmanagedType.BStr)] public string RensoName                    ;
        [MarshalAs(UnmanagedType.BStr)] public string GokeiTitle                   ;
        [MarshalAs(UnmanagedType.Bool)] public bool MidashiFlag                    ;
        [MarshalAs(UnmanagedType.Bool)] public bool GokeiFlag                      ;
        [MarshalAs(UnmanagedType.U1)] public byte KamokuType                       ;
        [MarshalAs(UnmanagedType.U1)] public byte TaishakuKubun                    ;
        [MarshalAs(UnmanagedType.U1)] public byte DRKazeiKubun                     ;
        [MarshalAs(UnmanagedType.U1)] public byte CRKazeiKubun                     ;
        [MarshalAs(UnmanagedType.I4)] public int TabKaiUpdateDate                  ;
        
    }

    /// <summary>
    /// Element of the array EndGetKisyuZandakaList returns: two id ints followed by four Currency
    /// amounts, each limited to four decimal places.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    [ComVisible(true)]
    public struct TabKaiKisyuZandakaInfo
    {
        [MarshalAs(UnmanagedType.I4)] public int TabkaiKmkId                       ;
        [MarshalAs(UnmanagedType.I4)] public int TabkaiKozId                       ;
        [MarshalAs(UnmanagedType.Currency)] public decimal DRKinZ                  ;
        [MarshalAs(UnmanagedType.Currency)] public decimal DRKin                   ;
        [MarshalAs(UnmanagedType.Currency)] public decimal CRKinZ                  ;
        [MarshalAs(UnmanagedType.Currency)] public decimal CRKin                   ;
    }
}
