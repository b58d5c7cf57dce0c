namespace Evnevo.Wrt.Client.SCloudS {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SCloudS.ISCloudS")]
    public interface ISCloudS {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/Authenticate_SADB", ReplyAction="http://tempuri.org/ISCloudS/Authenticate_SADBResponse")]
        bool Authenticate_SADB(out string szServiceSerial, out string szReceivedSCloudID, out bool bOnlineReg, out string strRet, out RegisterStruct userinfo, string szSerialKey, string szInnerSCloudID, string szPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/Authenticate_FFPR", ReplyAction="http://tempuri.org/ISCloudS/Authenticate_FFPRResponse")]
        bool Authenticate_FFPR(out string szSCloudPass, out System.Nullable<System.DateTime> dtKyYmd_MS, out System.Nullable<System.DateTime> dtKyYmd_YS, out string strRet, string szSerialKey, string szSCloudID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/Authenticate_FFKb", ReplyAction="http://tempuri.org/ISCloudS/Authenticate_FFKbResponse")]
        bool Authenticate_FFKb(out string scloudId, out string strRet, string productSerial, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/Authenticate_AgriSADB", ReplyAction="http://tempuri.org/ISCloudS/Authenticate_AgriSADBResponse")]
        bool Authenticate_AgriSADB(out string szServiceSerial, out string scloudId, out string strRet, string productSerial, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/AddUser", ReplyAction="http://tempuri.org/ISCloudS/AddUserResponse")]
        bool AddUser(out string strRet, out string szServiceSerial, RegisterStruct userinfo, bool bService, bool bAddType, ref string szSCloudID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/Authenticate_IaccAgent", ReplyAction="http://tempuri.org/ISCloudS/Authenticate_IaccAgentResponse")]
        bool Authenticate_IaccAgent(out string szSCloudID, out string strRet, string szServiceSerial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/Authenticate_IaccUser", ReplyAction="http://tempuri.org/ISCloudS/Authenticate_IaccUserResponse")]
        bool Authenticate_IaccUser(out string szScloudID, out string szServiceSerial, out string strRet, string szPackageSerial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/Authenticate_IaccServiceNum", ReplyAction="http://tempuri.org/ISCloudS/Authenticate_IaccServiceNumResponse")]
        bool Authenticate_IaccServiceNum(out string strRet, string ServiceSerialList, string ParentScloudID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetUserData_Iacc", ReplyAction="http://tempuri.org/ISCloudS/GetUserData_IaccResponse")]
        bool GetUserData_Iacc(out RegisterStruct userinfo, out string strRet, string szSerialKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/AddServiceUser", ReplyAction="http://tempuri.org/ISCloudS/AddServiceUserResponse")]
        bool AddServiceUser(out string strRet, out string szServiceSerial, RegisterStruct userinfo, int serviceType, bool bAddType, ref string szSCloudID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/IsExistUser", ReplyAction="http://tempuri.org/ISCloudS/IsExistUserResponse")]
        bool IsExistUser(out string szServiceSerial, out string strRet, string szSerialKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/IsExistUserByServiceType", ReplyAction="http://tempuri.org/ISCloudS/IsExistUserByServiceTypeResponse")]
        bool IsExistUserByServiceType(out string szServiceSerial, out string strRet, string szSerialKey, int serviceType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetUserData", ReplyAction="http://tempuri.org/ISCloudS/GetUserDataResponse")]
        bool GetUserData(out RegisterStruct userinfo, out string strRet, string szSerialKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetUserData2", ReplyAction="http://tempuri.org/ISCloudS/GetUserData2Response")]
        bool GetUserData2(out RegisterStruct userinfo, out string szReceivedSCloudID, out string strRet, string szSerialKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetUserKeys_FromScloudID", ReplyAction="http://tempuri.org/ISCloudS/GetUserKeys_FromScloudIDResponse")]
        bool GetUserKeys_FromScloudID(out string szSerialKeys, out string strRet, string szSCloudID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetUserData_Web", ReplyAction="http://tempuri.org/ISCloudS/GetUserData_WebResponse")]
        bool GetUserData_Web(out RegisterStruct userinfo, out string strRet, string szSCloudID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetScUserData", ReplyAction="http://tempuri.org/ISCloudS/GetScUserDataResponse")]
        bool GetScUserData(out RegisterStruct[] userinfo, out string strRet, string accessKey, string customerCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetContract", ReplyAction="http://tempuri.org/ISCloudS/GetContractResponse")]
        bool GetContract(out DealStruct[] deals, out string strRet, string accessKey, string productSerialKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/UpdateOnlineRegUser_Web", ReplyAction="http://tempuri.org/ISCloudS/UpdateOnlineRegUser_WebResponse")]
        bool UpdateOnlineRegUser_Web(out string strRet, string szSCloudID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/CheckRegistryUser", ReplyAction="http://tempuri.org/ISCloudS/CheckRegistryUserResponse")]
        bool CheckRegistryUser(out bool bAddType, out string registrySCloudID, out string strRet, RegisterStruct userinfo, bool bService);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/ChangePass", ReplyAction="http://tempuri.org/ISCloudS/ChangePassResponse")]
        bool ChangePass(out string strRet, string szServiceSerial, string oldPassword, string newPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/CancelContract", ReplyAction="http://tempuri.org/ISCloudS/CancelContractResponse")]
        bool CancelContract(out string strRet, string szScloudID, string szServiceSerial, bool bService);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/CancelContractByServiceType", ReplyAction="http://tempuri.org/ISCloudS/CancelContractByServiceTypeResponse")]
        bool CancelContractByServiceType(out string strRet, string szScloudID, string szServiceSerial, int serviceType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetSerialList", ReplyAction="http://tempuri.org/ISCloudS/GetSerialListResponse")]
        System.Collections.Generic.Dictionary<string, string> GetSerialList(string szServiceSerial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetSerialListByServiceType", ReplyAction="http://tempuri.org/ISCloudS/GetSerialListByServiceTypeResponse")]
        System.Collections.Generic.Dictionary<string, string> GetSerialListByServiceType(string szServiceSerial, int serviceType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/ChangeContract", ReplyAction="http://tempuri.org/ISCloudS/ChangeContractResponse")]
        bool ChangeContract(out string strRet, string szSerial, bool CType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/ChangeContractByServiceType", ReplyAction="http://tempuri.org/ISCloudS/ChangeContractByServiceTypeResponse")]
        bool ChangeContractByServiceType(out string strRet, string szSerial, int serviceType, bool CType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/SetFreeContract", ReplyAction="http://tempuri.org/ISCloudS/SetFreeContractResponse")]
        bool SetFreeContract(out string strRet, string szSerial, string szSCloudID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/SetFreeContractByServiceType", ReplyAction="http://tempuri.org/ISCloudS/SetFreeContractByServiceTypeResponse")]
        bool SetFreeContractByServiceType(out string strRet, string szSerial, string szSCloudID, int serviceType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetShinCD", ReplyAction="http://tempuri.org/ISCloudS/GetShinCDResponse")]
        bool GetShinCD(out string shincd, out string shinnm, out string packcd, out string strRet, string szSerialKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/CreateSCloudID", ReplyAction="http://tempuri.org/ISCloudS/CreateSCloudIDResponse")]
        string CreateSCloudID(out string strRet);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetUserData_FFPR", ReplyAction="http://tempuri.org/ISCloudS/GetUserData_FFPRResponse")]
        bool GetUserData_FFPR(out RegisterStruct HostUserData, out RegisterStruct SCloudUserData, out bool bOnlineReg, out bool bSCloudReg, out string szRegSCloudID, out string szRegSCloudPass, out string strRet, string szOptionalSerialNo, string szOptionalUserCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/SearchSCSRAL", ReplyAction="http://tempuri.org/ISCloudS/SearchSCSRALResponse")]
        bool SearchSCSRAL(out string szSCSerialNo, out string strRet, string szSCloudID, string szServiceSerial, string szCustomerCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/AddServiceUser_FFPR", ReplyAction="http://tempuri.org/ISCloudS/AddServiceUser_FFPRResponse")]
        bool AddServiceUser_FFPR(out string strRet, out string szServiceSerial, RegisterStruct userinfo, bool bAdd, bool bServiceDeal, int nRegType, ref string szSCloudID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetYearSequenceNo", ReplyAction="http://tempuri.org/ISCloudS/GetYearSequenceNoResponse")]
        string GetYearSequenceNo(out string strRet, int yearKb);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/SettleTranStart", ReplyAction="http://tempuri.org/ISCloudS/SettleTranStartResponse")]
        bool SettleTranStart(out string szRedirectUrl, out string szAccessPass, out string strRet, string szOrderID, string szMemberID, string szMemberName, string szRetUrl, CardData stCardData, decimal dcAmount, bool bRegCardFlag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/SettleTranEnd", ReplyAction="http://tempuri.org/ISCloudS/SettleTranEndResponse")]
        bool SettleTranEnd(out string szOrderID, out string strRet, string szAccessID, string szAccessPass, bool bSecureMode, string szMemberID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/UpdateOrder", ReplyAction="http://tempuri.org/ISCloudS/UpdateOrderResponse")]
        bool UpdateOrder(out string strRet, string DNPNoList, System.DateTime updateDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/InsertContract", ReplyAction="http://tempuri.org/ISCloudS/InsertContractResponse")]
        bool InsertContract(out string strRet, out bool newData, OrderStruct orderInfo, System.DateTime dtProc);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/UpdateContract", ReplyAction="http://tempuri.org/ISCloudS/UpdateContractResponse")]
        bool UpdateContract(out string strRet, string DNPNoList, System.DateTime updateDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetCardData", ReplyAction="http://tempuri.org/ISCloudS/GetCardDataResponse")]
        bool GetCardData(out CardData stCardData, out string strRet, string szSCloudID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/RegCardMember", ReplyAction="http://tempuri.org/ISCloudS/RegCardMemberResponse")]
        bool RegCardMember(out string strRet, string szMemberID, string szMemberName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/RegCard", ReplyAction="http://tempuri.org/ISCloudS/RegCardResponse")]
        bool RegCard(out string strRet, string szMemberID, CardData stCardData, bool bUpdate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/DeleteCard", ReplyAction="http://tempuri.org/ISCloudS/DeleteCardResponse")]
        bool DeleteCard(out string strRet, string szMemberID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/MakeKeizokuData", ReplyAction="http://tempuri.org/ISCloudS/MakeKeizokuDataResponse")]
        bool MakeKeizokuData(out OrderStructForSR[] lstOrder, out string strRet, System.DateTime dtProc);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/SettleCreditCard", ReplyAction="http://tempuri.org/ISCloudS/SettleCreditCardResponse")]
        bool SettleCreditCard(out string strRet, System.DateTime dtProc, OrderStructForSR[] lstOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/SettleAccountTransfer", ReplyAction="http://tempuri.org/ISCloudS/SettleAccountTransferResponse")]
        bool SettleAccountTransfer(out string strRet, System.DateTime dtProc, OrderStructForSR[] lstOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/EndProcKeizoku", ReplyAction="http://tempuri.org/ISCloudS/EndProcKeizokuResponse")]
        bool EndProcKeizoku(out string strRet, System.DateTime dtProc, OrderStructForSR[] lstOrder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/CheckSerial", ReplyAction="http://tempuri.org/ISCloudS/CheckSerialResponse")]
        void CheckSerial(ref SerialStruct[] lstSerial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/SendKeizoku", ReplyAction="http://tempuri.org/ISCloudS/SendKeizokuResponse")]
        bool SendKeizoku(out string strRet, System.DateTime date, string szMode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/MakeContractData", ReplyAction="http://tempuri.org/ISCloudS/MakeContractDataResponse")]
        bool MakeContractData(out string[] newDataList, out string DNPNoList, out string strRet, System.DateTime dtProc);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/IsOnlineUser", ReplyAction="http://tempuri.org/ISCloudS/IsOnlineUserResponse")]
        bool IsOnlineUser(out string strRet, string SerialKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/SendSummaryMail", ReplyAction="http://tempuri.org/ISCloudS/SendSummaryMailResponse")]
        bool SendSummaryMail(out string strRet, System.DateTime dtProc);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetKyDateFromSvcSral", ReplyAction="http://tempuri.org/ISCloudS/GetKyDateFromSvcSralResponse")]
        bool GetKyDateFromSvcSral(out SralKyDateStruct[] SralList, out string strRet, string ShinCd, string[] SvcSralList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/SendDeleteDataMail", ReplyAction="http://tempuri.org/ISCloudS/SendDeleteDataMailResponse")]
        bool SendDeleteDataMail(out string strRet, SralKyDateStruct[] SralList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/UpUserCd_FFPR", ReplyAction="http://tempuri.org/ISCloudS/UpUserCd_FFPRResponse")]
        bool UpUserCd_FFPR(out string strRet, System.DateTime dtProc);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetCreditExecDay", ReplyAction="http://tempuri.org/ISCloudS/GetCreditExecDayResponse")]
        int GetCreditExecDay();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/CreateNewSerialData", ReplyAction="http://tempuri.org/ISCloudS/CreateNewSerialDataResponse")]
        bool CreateNewSerialData(out string strRet, string OldSerialNo, string Password, string NewSerialNo, string ShinCd);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/AddServiceSerialNo", ReplyAction="http://tempuri.org/ISCloudS/AddServiceSerialNoResponse")]
        bool AddServiceSerialNo(out string SCloudID, out string ServiceSerial, out string strRet, string SerialNo, string Password, string ShinCd);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/CheckIsRegPreVerSerial", ReplyAction="http://tempuri.org/ISCloudS/CheckIsRegPreVerSerialResponse")]
        bool CheckIsRegPreVerSerial(out string OldSerial, out string strRet, string SerialNo, string ShinCd, string Password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/AddNewContract", ReplyAction="http://tempuri.org/ISCloudS/AddNewContractResponse")]
        bool AddNewContract(out string strRet, string newSerial, string oldSerial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetNewSerial", ReplyAction="http://tempuri.org/ISCloudS/GetNewSerialResponse")]
        bool GetNewSerial(out string newSerial, out string shinNM, out string strRet, string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/CheckVersionSerial", ReplyAction="http://tempuri.org/ISCloudS/CheckVersionSerialResponse")]
        bool CheckVersionSerial(out string serialData, out bool bNew, out string strRet, string shincd, string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/Authenticate_Hokuno", ReplyAction="http://tempuri.org/ISCloudS/Authenticate_HokunoResponse")]
        bool Authenticate_Hokuno(out System.DateTime dtKyYmd_SC, out System.DateTime dtServer, out string strRet, out int errCode, string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/Authenticate_Ixnera", ReplyAction="http://tempuri.org/ISCloudS/Authenticate_IxneraResponse")]
        bool Authenticate_Ixnera(out System.DateTime dtKyYmd_SC, out System.DateTime dtServer, out string strRet, out int errCode, string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/Authenticate_Wbk", ReplyAction="http://tempuri.org/ISCloudS/Authenticate_WbkResponse")]
        bool Authenticate_Wbk(out System.DateTime dtKyYmd_SC, out System.DateTime dtServer, out string strRet, out int errCode, string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetContract_FFPR", ReplyAction="http://tempuri.org/ISCloudS/GetContract_FFPRResponse")]
        bool GetContract_FFPR(out System.DateTime Deal, out string strRet, string productSerialKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetLastSrClubContract", ReplyAction="http://tempuri.org/ISCloudS/GetLastSrClubContractResponse")]
        bool GetLastSrClubContract(out DealStruct deal, out string strRet, string accessKey, string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetLastSrClubContract2", ReplyAction="http://tempuri.org/ISCloudS/GetLastSrClubContract2Response")]
        bool GetLastSrClubContract2(out DealStruct2 deal, out string strRet, string accessKey, string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetLastSrClubContract3", ReplyAction="http://tempuri.org/ISCloudS/GetLastSrClubContract3Response")]
        bool GetLastSrClubContract3(out DealStruct2 deal, out string strRet, string accessKey, string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/GetServerNowDate", ReplyAction="http://tempuri.org/ISCloudS/GetServerNowDateResponse")]
        bool GetServerNowDate(out System.DateTime dtServer);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/Authenticate_MinKaku_Agri", ReplyAction="http://tempuri.org/ISCloudS/Authenticate_MinKaku_AgriResponse")]
        bool Authenticate_MinKaku_Agri(out string szServiceSerial, out string szReceivedSCloudID, out bool bOnlineReg, out int syuku, out string strRet, out RegisterStruct userinfo, string productSerial, string szInnerSCloudID, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/Authenticate_MinKaku_SMB", ReplyAction="http://tempuri.org/ISCloudS/Authenticate_MinKaku_SMBResponse")]
        bool Authenticate_MinKaku_SMB(out string szServiceSerial, out string szReceivedSCloudID, out bool bOnlineReg, out int syuku, out string strRet, out RegisterStruct userinfo, string productSerial, string szInnerSCloudID, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/IsExistUserByOtherService", ReplyAction="http://tempuri.org/ISCloudS/IsExistUserByOtherServiceResponse")]
        bool IsExistUserByOtherService(out string szReceivedSCloudID, out string szServiceSerial, out bool isAddRequireSerial, out string strRet, string CustomerCode, string szSerialKey, int serviceType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISCloudS/CheckLimitOSKSerial", ReplyAction="http://tempuri.org/ISCloudS/CheckLimitOSKSerialResponse")]
        bool CheckLimitOSKSerial(out string strRet, string productSerial);
    }
}
