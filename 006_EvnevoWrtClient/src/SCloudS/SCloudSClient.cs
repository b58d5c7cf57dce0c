namespace Evnevo.Wrt.Client.SCloudS {
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public partial class SCloudSClient : System.ServiceModel.ClientBase<Evnevo.Wrt.Client.SCloudS.ISCloudS>, Evnevo.Wrt.Client.SCloudS.ISCloudS {
        
        public SCloudSClient() {
        }
        
        public SCloudSClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SCloudSClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SCloudSClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SCloudSClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool Authenticate_SADB(out string szServiceSerial, out string szReceivedSCloudID, out bool bOnlineReg, out string strRet, out Evnevo.Wrt.Client.SCloudS.RegisterStruct userinfo, string szSerialKey, string szInnerSCloudID, string szPassword) {
            return base.Channel.Authenticate_SADB(out szServiceSerial, out szReceivedSCloudID, out bOnlineReg, out strRet, out userinfo, szSerialKey, szInnerSCloudID, szPassword);
        }
        
        public bool Authenticate_FFPR(out string szSCloudPass, out System.Nullable<System.DateTime> dtKyYmd_MS, out System.Nullable<System.DateTime> dtKyYmd_YS, out string strRet, string szSerialKey, string szSCloudID) {
            return base.Channel.Authenticate_FFPR(out szSCloudPass, out dtKyYmd_MS, out dtKyYmd_YS, out strRet, szSerialKey, szSCloudID);
        }
        
        public bool Authenticate_FFKb(out string scloudId, out string strRet, string productSerial, string password) {
            return base.Channel.Authenticate_FFKb(out scloudId, out strRet, productSerial, password);
        }
        
        public bool Authenticate_AgriSADB(out string szServiceSerial, out string scloudId, out string strRet, string productSerial, string password) {
            return base.Channel.Authenticate_AgriSADB(out szServiceSerial, out scloudId, out strRet, productSerial, password);
        }
        
        public bool AddUser(out string strRet, out string szServiceSerial, Evnevo.Wrt.Client.SCloudS.RegisterStruct userinfo, bool bService, bool bAddType, ref string szSCloudID) {
            return base.Channel.AddUser(out strRet, out szServiceSerial, userinfo, bService, bAddType, ref szSCloudID);
        }
        
        public bool Authenticate_IaccAgent(out string szSCloudID, out string strRet, string szServiceSerial) {
            return base.Channel.Authenticate_IaccAgent(out szSCloudID, out strRet, szServiceSerial);
        }
        
        public bool Authenticate_IaccUser(out string szScloudID, out string szServiceSerial, out string strRet, string szPackageSerial) {
            return base.Channel.Authenticate_IaccUser(out szScloudID, out szServiceSerial, out strRet, szPackageSerial);
        }
        
        public bool Authenticate_IaccServiceNum(out string strRet, string ServiceSerialList, string ParentScloudID) {
            return base.Channel.Authenticate_IaccServiceNum(out strRet, ServiceSerialList, ParentScloudID);
        }
        
        public bool GetUserData_Iacc(out Evnevo.Wrt.Client.SCloudS.RegisterStruct userinfo, out string strRet, string szSerialKey) {
            return base.Channel.GetUserData_Iacc(out userinfo, out strRet, szSerialKey);
        }
        
        public bool AddServiceUser(out string strRet, out string szServiceSerial, Evnevo.Wrt.Client.SCloudS.RegisterStruct userinfo, int serviceType, bool bAddType, ref string szSCloudID) {
            return base.Channel.AddServiceUser(out strRet, out szServiceSerial, userinfo, serviceType, bAddType, ref szSCloudID);
        }
        
        public bool IsExistUser(out string szServiceSerial, out string strRet, string szSerialKey) {
            return base.Channel.IsExistUser(out szServiceSerial, out strRet, szSerialKey);
        }
        
        public bool IsExistUserByServiceType(out string szServiceSerial, out string strRet, string szSerialKey, int serviceType) {
            return base.Channel.IsExistUserByServiceType(out szServiceSerial, out strRet, szSerialKey, serviceType);
        }
        
        public bool GetUserData(out Evnevo.Wrt.Client.SCloudS.RegisterStruct userinfo, out string strRet, string szSerialKey) {
            return base.Channel.GetUserData(out userinfo, out strRet, szSerialKey);
        }
        
        public bool GetUserData2(out Evnevo.Wrt.Client.SCloudS.RegisterStruct userinfo, out string szReceivedSCloudID, out string strRet, string szSerialKey) {
            return base.Channel.GetUserData2(out userinfo, out szReceivedSCloudID, out strRet, szSerialKey);
        }
        
        public bool GetUserKeys_FromScloudID(out string szSerialKeys, out string strRet, string szSCloudID) {
            return base.Channel.GetUserKeys_FromScloudID(out szSerialKeys, out strRet, szSCloudID);
        }
        
        public bool GetUserData_Web(out Evnevo.Wrt.Client.SCloudS.RegisterStruct userinfo, out string strRet, string szSCloudID) {
            return base.Channel.GetUserData_Web(out userinfo, out strRet, szSCloudID);
        }
        
        public bool GetScUserData(out Evnevo.Wrt.Client.SCloudS.RegisterStruct[] userinfo, out string strRet, string accessKey, string customerCode) {
            return base.Channel.GetScUserData(out userinfo, out strRet, accessKey, customerCode);
        }
        
        public bool GetContract(out Evnevo.Wrt.Client.SCloudS.DealStruct[] deals, out string strRet, string accessKey, string productSerialKey) {
            return base.Channel.GetContract(out deals, out strRet, accessKey, productSerialKey);
        }
        
        public bool UpdateOnlineRegUser_Web(out string strRet, string szSCloudID) {
            return base.Channel.UpdateOnlineRegUser_Web(out strRet, szSCloudID);
        }
        
        public bool CheckRegistryUser(out bool bAddType, out string registrySCloudID, out string strRet, Evnevo.Wrt.Client.SCloudS.RegisterStruct userinfo, bool bService) {
            return base.Channel.CheckRegistryUser(out bAddType, out registrySCloudID, out strRet, userinfo, bService);
        }
        
        public bool ChangePass(out string strRet, string szServiceSerial, string oldPassword, string newPassword) {
            return base.Channel.ChangePass(out strRet, szServiceSerial, oldPassword, newPassword);
        }
        
        public bool CancelContract(out string strRet, string szScloudID, string szServiceSerial, bool bService) {
            return base.Channel.CancelContract(out strRet, szScloudID, szServiceSerial, bService);
        }
        
        public bool CancelContractByServiceType(out string strRet, string szScloudID, string szServiceSerial, int serviceType) {
            return base.Channel.CancelContractByServiceType(out strRet, szScloudID, szServiceSerial, serviceType);
        }
        
        public System.Collections.Generic.Dictionary<string, string> GetSerialList(string szServiceSerial) {
            return base.Channel.GetSerialList(szServiceSerial);
        }
        
        public System.Collections.Generic.Dictionary<string, string> GetSerialListByServiceType(string szServiceSerial, int serviceType) {
            return base.Channel.GetSerialListByServiceType(szServiceSerial, serviceType);
        }
        
        public bool ChangeContract(out string strRet, string szSerial, bool CType) {
            return base.Channel.ChangeContract(out strRet, szSerial, CType);
        }
        
        public bool ChangeContractByServiceType(out string strRet, string szSerial, int serviceType, bool CType) {
            return base.Channel.ChangeContractByServiceType(out strRet, szSerial, serviceType, CType);
        }
        
        public bool SetFreeContract(out string strRet, string szSerial, string szSCloudID) {
            return base.Channel.SetFreeContract(out strRet, szSerial, szSCloudID);
        }
        
        public bool SetFreeContractByServiceType(out string strRet, string szSerial, string szSCloudID, int serviceType) {
            return base.Channel.SetFreeContractByServiceType(out strRet, szSerial, szSCloudID, serviceType);
        }
        
        public bool GetShinCD(out string shincd, out string shinnm, out string packcd, out string strRet, string szSerialKey) {
            return base.Channel.GetShinCD(out shincd, out shinnm, out packcd, out strRet, szSerialKey);
        }
        
        public string CreateSCloudID(out string strRet) {
            return base.Channel.CreateSCloudID(out strRet);
        }
        
        public bool GetUserData_FFPR(out Evnevo.Wrt.Client.SCloudS.RegisterStruct HostUserData, out Evnevo.Wrt.Client.SCloudS.RegisterStruct SCloudUserData, out bool bOnlineReg, out bool bSCloudReg, out string szRegSCloudID, out string szRegSCloudPass, out string strRet, string szOptionalSerialNo, string szOptionalUserCode) {
            return base.Channel.GetUserData_FFPR(out HostUserData, out SCloudUserData, out bOnlineReg, out bSCloudReg, out szRegSCloudID, out szRegSCloudPass, out strRet, szOptionalSerialNo, szOptionalUserCode);
        }
        
        public bool SearchSCSRAL(out string szSCSerialNo, out string strRet, string szSCloudID, string szServiceSerial, string szCustomerCode) {
            return base.Channel.SearchSCSRAL(out szSCSerialNo, out strRet, szSCloudID, szServiceSerial, szCustomerCode);
        }
        
        public bool AddServiceUser_FFPR(out string strRet, out string szServiceSerial, Evnevo.Wrt.Client.SCloudS.RegisterStruct userinfo, bool bAdd, bool bServiceDeal, int nRegType, ref string szSCloudID) {
            return base.Channel.AddServiceUser_FFPR(out strRet, out szServiceSerial, userinfo, bAdd, bServiceDeal, nRegType, ref szSCloudID);
        }
        
        public string GetYearSequenceNo(out string strRet, int yearKb) {
            return base.Channel.GetYearSequenceNo(out strRet, yearKb);
        }
        
        public bool SettleTranStart(out string szRedirectUrl, out string szAccessPass, out string strRet, string szOrderID, string szMemberID, string szMemberName, string szRetUrl, Evnevo.Wrt.Client.SCloudS.CardData stCardData, decimal dcAmount, bool bRegCardFlag) {
            return base.Channel.SettleTranStart(out szRedirectUrl, out szAccessPass, out strRet, szOrderID, szMemberID, szMemberName, szRetUrl, stCardData, dcAmount, bRegCardFlag);
        }
        
        public bool SettleTranEnd(out string szOrderID, out string strRet, string szAccessID, string szAccessPass, bool bSecureMode, string szMemberID) {
            return base.Channel.SettleTranEnd(out szOrderID, out strRet, szAccessID, szAccessPass, bSecureMode, szMemberID);
        }
        
        public bool UpdateOrder(out string strRet, string DNPNoList, System.DateTime updateDate) {
            return base.Channel.UpdateOrder(out strRet, DNPNoList, updateDate);
        }
        
        public bool InsertContract(out string strRet, out bool newData, Evnevo.Wrt.Client.SCloudS.OrderStruct orderInfo, System.DateTime dtProc) {
            return base.Channel.InsertContract(out strRet, out newData, orderInfo, dtProc);
        }
        
        public bool UpdateContract(out string strRet, string DNPNoList, System.DateTime updateDate) {
            return base.Channel.UpdateContract(out strRet, DNPNoList, updateDate);
        }
        
        public bool GetCardData(out Evnevo.Wrt.Client.SCloudS.CardData stCardData, out string strRet, string szSCloudID) {
            return base.Channel.GetCardData(out stCardData, out strRet, szSCloudID);
        }
        
        public bool RegCardMember(out string strRet, string szMemberID, string szMemberName) {
            return base.Channel.RegCardMember(out strRet, szMemberID, szMemberName);
        }
        
        public bool RegCard(out string strRet, string szMemberID, Evnevo.Wrt.Client.SCloudS.CardData stCardData, bool bUpdate) {
            return base.Channel.RegCard(out strRet, szMemberID, stCardData, bUpdate);
        }
        
        public bool DeleteCard(out string strRet, string szMemberID) {
            return base.Channel.DeleteCard(out strRet, szMemberID);
        }
        
        public bool MakeKeizokuData(out Evnevo.Wrt.Client.SCloudS.OrderStructForSR[] lstOrder, out string strRet, System.DateTime dtProc) {
            return base.Channel.MakeKeizokuData(out lstOrder, out strRet, dtProc);
        }
        
        public bool SettleCreditCard(out string strRet, System.DateTime dtProc, Evnevo.Wrt.Client.SCloudS.OrderStructForSR[] lstOrder) {
            return base.Channel.SettleCreditCard(out strRet, dtProc, lstOrder);
        }
        
        public bool SettleAccountTransfer(out string strRet, System.DateTime dtProc, Evnevo.Wrt.Client.SCloudS.OrderStructForSR[] lstOrder) {
            return base.Channel.SettleAccountTransfer(out strRet, dtProc, lstOrder);
        }
        
        public bool EndProcKeizoku(out string strRet, System.DateTime dtProc, Evnevo.Wrt.Client.SCloudS.OrderStructForSR[] lstOrder) {
            return base.Channel.EndProcKeizoku(out strRet, dtProc, lstOrder);
        }
        
        public void CheckSerial(ref Evnevo.Wrt.Client.SCloudS.SerialStruct[] lstSerial) {
            base.Channel.CheckSerial(ref lstSerial);
        }
        
        public bool SendKeizoku(out string strRet, System.DateTime date, string szMode) {
            return base.Channel.SendKeizoku(out strRet, date, szMode);
        }
        
        public bool MakeContractData(out string[] newDataList, out string DNPNoList, out string strRet, System.DateTime dtProc) {
            return base.Channel.MakeContractData(out newDataList, out DNPNoList, out strRet, dtProc);
        }
        
        public bool IsOnlineUser(out string strRet, string SerialKey) {
            return base.Channel.IsOnlineUser(out strRet, SerialKey);
        }
        
        public bool SendSummaryMail(out string strRet, System.DateTime dtProc) {
            return base.Channel.SendSummaryMail(out strRet, dtProc);
        }
        
        public bool GetKyDateFromSvcSral(out Evnevo.Wrt.Client.SCloudS.SralKyDateStruct[] SralList, out string strRet, string ShinCd, string[] SvcSralList) {
            return base.Channel.GetKyDateFromSvcSral(out SralList, out strRet, ShinCd, SvcSralList);
        }
        
        public bool SendDeleteDataMail(out string strRet, Evnevo.Wrt.Client.SCloudS.SralKyDateStruct[] SralList) {
            return base.Channel.SendDeleteDataMail(out strRet, SralList);
        }
        
        public bool UpUserCd_FFPR(out string strRet, System.DateTime dtProc) {
            return base.Channel.UpUserCd_FFPR(out strRet, dtProc);
        }
        
        public int GetCreditExecDay() {
            return base.Channel.GetCreditExecDay();
        }
        
        public bool CreateNewSerialData(out string strRet, string OldSerialNo, string Password, string NewSerialNo, string ShinCd) {
            return base.Channel.CreateNewSerialData(out strRet, OldSerialNo, Password, NewSerialNo, ShinCd);
        }
        
        public bool AddServiceSerialNo(out string SCloudID, out string ServiceSerial, out string strRet, string SerialNo, string Password, string ShinCd) {
            return base.Channel.AddServiceSerialNo(out SCloudID, out ServiceSerial, out strRet, SerialNo, Password, ShinCd);
        }
        
        public bool CheckIsRegPreVerSerial(out string OldSerial, out string strRet, string SerialNo, string ShinCd, string Password) {
            return base.Channel.CheckIsRegPreVerSerial(out OldSerial, out strRet, SerialNo, ShinCd, Password);
        }
        
        public bool AddNewContract(out string strRet, string newSerial, string oldSerial) {
            return base.Channel.AddNewContract(out strRet, newSerial, oldSerial);
        }
        
        public bool GetNewSerial(out string newSerial, out string shinNM, out string strRet, string serial) {
            return base.Channel.GetNewSerial(out newSerial, out shinNM, out strRet, serial);
        }
        
        public bool CheckVersionSerial(out string serialData, out bool bNew, out string strRet, string shincd, string serial) {
            return base.Channel.CheckVersionSerial(out serialData, out bNew, out strRet, shincd, serial);
        }
        
        public bool Authenticate_Hokuno(out System.DateTime dtKyYmd_SC, out System.DateTime dtServer, out string strRet, out int errCode, string serial) {
            return base.Channel.Authenticate_Hokuno(out dtKyYmd_SC, out dtServer, out strRet, out errCode, serial);
        }
        
        public bool Authenticate_Ixnera(out System.DateTime dtKyYmd_SC, out System.DateTime dtServer, out string strRet, out int errCode, string serial) {
            return base.Channel.Authenticate_Ixnera(out dtKyYmd_SC, out dtServer, out strRet, out errCode, serial);
        }
        
        public bool Authenticate_Wbk(out System.DateTime dtKyYmd_SC, out System.DateTime dtServer, out string strRet, out int errCode, string serial) {
            return base.Channel.Authenticate_Wbk(out dtKyYmd_SC, out dtServer, out strRet, out errCode, serial);
        }
        
        public bool GetContract_FFPR(out System.DateTime Deal, out string strRet, string productSerialKey) {
            return base.Channel.GetContract_FFPR(out Deal, out strRet, productSerialKey);
        }
        
        public bool GetLastSrClubContract(out Evnevo.Wrt.Client.SCloudS.DealStruct deal, out string strRet, string accessKey, string serial) {
            return base.Channel.GetLastSrClubContract(out deal, out strRet, accessKey, serial);
        }
        
        public bool GetLastSrClubContract2(out Evnevo.Wrt.Client.SCloudS.DealStruct2 deal, out string strRet, string accessKey, string serial) {
            return base.Channel.GetLastSrClubContract2(out deal, out strRet, accessKey, serial);
        }
        
        public bool GetLastSrClubContract3(out Evnevo.Wrt.Client.SCloudS.DealStruct2 deal, out string strRet, string accessKey, string serial) {
            return base.Channel.GetLastSrClubContract3(out deal, out strRet, accessKey, serial);
        }
        
        public bool GetServerNowDate(out System.DateTime dtServer) {
            return base.Channel.GetServerNowDate(out dtServer);
        }
        
        public bool Authenticate_MinKaku_Agri(out string szServiceSerial, out string szReceivedSCloudID, out bool bOnlineReg, out int syuku, out string strRet, out Evnevo.Wrt.Client.SCloudS.RegisterStruct userinfo, string productSerial, string szInnerSCloudID, string password) {
            return base.Channel.Authenticate_MinKaku_Agri(out szServiceSerial, out szReceivedSCloudID, out bOnlineReg, out syuku, out strRet, out userinfo, productSerial, szInnerSCloudID, password);
        }
        
        public bool Authenticate_MinKaku_SMB(out string szServiceSerial, out string szReceivedSCloudID, out bool bOnlineReg, out int syuku, out string strRet, out Evnevo.Wrt.Client.SCloudS.RegisterStruct userinfo, string productSerial, string szInnerSCloudID, string password) {
            return base.Channel.Authenticate_MinKaku_SMB(out szServiceSerial, out szReceivedSCloudID, out bOnlineReg, out syuku, out strRet, out userinfo, productSerial, szInnerSCloudID, password);
        }
        
        public bool IsExistUserByOtherService(out string szReceivedSCloudID, out string szServiceSerial, out bool isAddRequireSerial, out string strRet, string CustomerCode, string szSerialKey, int serviceType) {
            return base.Channel.IsExistUserByOtherService(out szReceivedSCloudID, out szServiceSerial, out isAddRequireSerial, out strRet, CustomerCode, szSerialKey, serviceType);
        }
        
        public bool CheckLimitOSKSerial(out string strRet, string productSerial) {
            return base.Channel.CheckLimitOSKSerial(out strRet, productSerial);
        }
    }
}
