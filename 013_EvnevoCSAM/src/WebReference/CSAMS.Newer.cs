/*
 * The newer CSAMS contract that 013 calls: 011's WebReference/CSAMS.cs is the older generated proxy;
 * this part adds the operations, data types and async event types it lacks (written from 013's callers).
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Evnevo.CSAM.WebReference
{
    public partial class CSAMS
    {
        [SoapDocumentMethod("http://tempuri.org/ICSAMS/Auth_General", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string Auth_General([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] out SCloudUserStruct userinfo, [XmlElement(IsNullable = true)] out string szReceivedSCloudID, [XmlElement(IsNullable = true)] out string szTmpPass)
        {
            object[] results = this.Invoke("Auth_General", new object[] { szSerialKey, szPassword, szSCloudID });
            userinfo = (SCloudUserStruct)results[1];
            szReceivedSCloudID = (string)results[2];
            szTmpPass = (string)results[3];
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetServiceSerial", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetServiceSerial([XmlElement(IsNullable = true)] string szSerialKey)
        {
            object[] results = this.Invoke("GetServiceSerial", new object[] { szSerialKey });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/CreateNewSerialData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string CreateNewSerialData([XmlElement(IsNullable = true)] string szOldSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szNewSerialKey)
        {
            object[] results = this.Invoke("CreateNewSerialData", new object[] { szOldSerialKey, szPassword, szNewSerialKey });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/IsOnlineUser", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string IsOnlineUser([XmlElement(IsNullable = true)] string szSerialKey)
        {
            object[] results = this.Invoke("IsOnlineUser", new object[] { szSerialKey });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/AddOtherSvcUser", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string AddOtherSvcUser([XmlElement(IsNullable = true)] SCloudUserStruct userInfo, [XmlElement(IsNullable = true)] ref string szSCloudID, [XmlElement(IsNullable = true)] out string szErrMsg)
        {
            object[] results = this.Invoke("AddOtherSvcUser", new object[] { userInfo, szSCloudID });
            szSCloudID = (string)results[1];
            szErrMsg = (string)results[2];
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetCompanyDataList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetCompanyDataList([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlArray(IsNullable = true)] [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")] out CompanyStruct[] lstCompany)
        {
            object[] results = this.Invoke("GetCompanyDataList", new object[] { szSerialKey, szPassword, szSCloudID });
            lstCompany = (CompanyStruct[])results[1];
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetCompanyData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetCompanyData([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szCompanyID, [XmlElement(IsNullable = true)] out CompanyStruct company)
        {
            object[] results = this.Invoke("GetCompanyData", new object[] { szSerialKey, szPassword, szSCloudID, szCompanyID });
            company = (CompanyStruct)results[1];
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/AddCompanyData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string AddCompanyData([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] CompanyStruct company, out int nCompanyID, [XmlIgnore] out bool nCompanyIDSpecified)
        {
            object[] results = this.Invoke("AddCompanyData", new object[] { szSerialKey, szPassword, szSCloudID, company });
            nCompanyID = (int)results[1];
            nCompanyIDSpecified = (bool)results[2];
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/UpdateCompanyData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string UpdateCompanyData([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] CompanyStruct company)
        {
            object[] results = this.Invoke("UpdateCompanyData", new object[] { szSerialKey, szPassword, szSCloudID, company });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/DeleteCompanyData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string DeleteCompanyData([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szCompanyID)
        {
            object[] results = this.Invoke("DeleteCompanyData", new object[] { szSerialKey, szPassword, szSCloudID, szCompanyID });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/AddBumonAllData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string AddBumonAllData([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlArray(IsNullable = true)] [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")] BumonStruct[] lstBumon)
        {
            object[] results = this.Invoke("AddBumonAllData", new object[] { szSerialKey, szPassword, szSCloudID, lstBumon });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/DeleteBumonAllData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string DeleteBumonAllData([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szCompanyID)
        {
            object[] results = this.Invoke("DeleteBumonAllData", new object[] { szSerialKey, szPassword, szSCloudID, szCompanyID });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/SynchronizedBumonData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string SynchronizedBumonData([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szCompanyID, [XmlArray(IsNullable = true)] [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")] BumonStruct[] lstBumon)
        {
            object[] results = this.Invoke("SynchronizedBumonData", new object[] { szSerialKey, szPassword, szSCloudID, szCompanyID, lstBumon });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/AddInputUserAllData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string AddInputUserAllData([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlArray(IsNullable = true)] [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")] InputUserStruct[] lstInputUser)
        {
            object[] results = this.Invoke("AddInputUserAllData", new object[] { szSerialKey, szPassword, szSCloudID, lstInputUser });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/DeleteInputUserAllData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string DeleteInputUserAllData([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szCompanyID)
        {
            object[] results = this.Invoke("DeleteInputUserAllData", new object[] { szSerialKey, szPassword, szSCloudID, szCompanyID });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/SynchronizedInputUserData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string SynchronizedInputUserData([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szCompanyID, [XmlArray(IsNullable = true)] [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")] InputUserStruct[] lstInputUser)
        {
            object[] results = this.Invoke("SynchronizedInputUserData", new object[] { szSerialKey, szPassword, szSCloudID, szCompanyID, lstInputUser });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetInputUserDataList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetInputUserDataList([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szCompanyID, [XmlArray(IsNullable = true)] [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")] out InputUserStruct[] lstInputUser)
        {
            object[] results = this.Invoke("GetInputUserDataList", new object[] { szSerialKey, szPassword, szSCloudID, szCompanyID });
            lstInputUser = (InputUserStruct[])results[1];
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/AddKintaiAllData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string AddKintaiAllData([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, int nCompanyID, [XmlIgnore] bool nCompanyIDSpecified, int nPayYM, [XmlIgnore] bool nPayYMSpecified, [XmlArray(IsNullable = true)] [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")] KintaiServiceStruct[] lstKintai)
        {
            object[] results = this.Invoke("AddKintaiAllData", new object[] { szSerialKey, szPassword, szSCloudID, nCompanyID, nCompanyIDSpecified, nPayYM, nPayYMSpecified, lstKintai });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/SynchronizedKintaiData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string SynchronizedKintaiData([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, int nCompanyID, [XmlIgnore] bool nCompanyIDSpecified, int nPayYM, [XmlIgnore] bool nPayYMSpecified, [XmlArray(IsNullable = true)] [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")] KintaiServiceStruct[] lstKintai)
        {
            object[] results = this.Invoke("SynchronizedKintaiData", new object[] { szSerialKey, szPassword, szSCloudID, nCompanyID, nCompanyIDSpecified, nPayYM, nPayYMSpecified, lstKintai });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/DeleteKintaiAllData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string DeleteKintaiAllData([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szCompanyID)
        {
            object[] results = this.Invoke("DeleteKintaiAllData", new object[] { szSerialKey, szPassword, szSCloudID, szCompanyID });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetKintaiDataCnt", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetKintaiDataCnt([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szCompanyID, [XmlElement(IsNullable = true)] string szShainID, [XmlElement(IsNullable = true)] string szShainName, [XmlElement(IsNullable = true)] string szPayYM, out int nCount, [XmlIgnore] out bool nCountSpecified)
        {
            object[] results = this.Invoke("GetKintaiDataCnt", new object[] { szSerialKey, szPassword, szSCloudID, szCompanyID, szShainID, szShainName, szPayYM });
            nCount = (int)results[1];
            nCountSpecified = (bool)results[2];
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetKintaiDataList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetKintaiDataList([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szCompanyID, [XmlElement(IsNullable = true)] string szShainID, [XmlElement(IsNullable = true)] string szShainName, [XmlElement(IsNullable = true)] string szPayYM, int nStart, [XmlIgnore] bool nStartSpecified, int nCount, [XmlIgnore] bool nCountSpecified, [XmlArray(IsNullable = true)] [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")] out KintaiStruct[] lstKintai)
        {
            object[] results = this.Invoke("GetKintaiDataList", new object[] { szSerialKey, szPassword, szSCloudID, szCompanyID, szShainID, szShainName, szPayYM, nStart, nStartSpecified, nCount, nCountSpecified });
            lstKintai = (KintaiStruct[])results[1];
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetDakokuDataCnt", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetDakokuDataCnt([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szCompanyID, [XmlElement(IsNullable = true)] string szShainID, [XmlElement(IsNullable = true)] string szShainName, [XmlElement(IsNullable = true)] string szStartYMD, [XmlElement(IsNullable = true)] string szEndYMD, out int nCount, [XmlIgnore] out bool nCountSpecified)
        {
            object[] results = this.Invoke("GetDakokuDataCnt", new object[] { szSerialKey, szPassword, szSCloudID, szCompanyID, szShainID, szShainName, szStartYMD, szEndYMD });
            nCount = (int)results[1];
            nCountSpecified = (bool)results[2];
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetDakokuDataList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetDakokuDataList([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szCompanyID, [XmlElement(IsNullable = true)] string szShainID, [XmlElement(IsNullable = true)] string szShainName, [XmlElement(IsNullable = true)] string szStartYMD, [XmlElement(IsNullable = true)] string szEndYMD, int nStart, [XmlIgnore] bool nStartSpecified, int nCount, [XmlIgnore] bool nCountSpecified, [XmlArray(IsNullable = true)] [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")] out DakokuStruct[] lstDakoku)
        {
            object[] results = this.Invoke("GetDakokuDataList", new object[] { szSerialKey, szPassword, szSCloudID, szCompanyID, szShainID, szShainName, szStartYMD, szEndYMD, nStart, nStartSpecified, nCount, nCountSpecified });
            lstDakoku = (DakokuStruct[])results[1];
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/DeleteDakokuAllData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string DeleteDakokuAllData([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szCompanyID)
        {
            object[] results = this.Invoke("DeleteDakokuAllData", new object[] { szSerialKey, szPassword, szSCloudID, szCompanyID });
            return (string)results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")]
    public enum UserTyp
    {
        Shain,
        Group,
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")]
    public partial class SCloudUserStruct
    {
        [XmlElement(IsNullable = true)]
        public string SerialKey { get; set; }
        [XmlElement(IsNullable = true)]
        public string Password { get; set; }
        [XmlElement(IsNullable = true)]
        public string Company { get; set; }
        [XmlElement(IsNullable = true)]
        public string CompanyKana { get; set; }
        [XmlElement(IsNullable = true)]
        public string Name { get; set; }
        [XmlElement(IsNullable = true)]
        public string NameKana { get; set; }
        [XmlElement(IsNullable = true)]
        public string Tel { get; set; }
        [XmlElement(IsNullable = true)]
        public string Mail { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")]
    public partial class SerialStruct
    {
        [XmlElement(IsNullable = true)]
        public string SerialKey { get; set; }
        [XmlElement(IsNullable = true)]
        public string ServiceSerialNo { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")]
    public partial class CompanyStruct
    {
        [XmlElement(IsNullable = true)]
        public string ServiceSerialNo { get; set; }
        public int CompanyID { get; set; }
        [XmlIgnore]
        public bool CompanyIDSpecified { get; set; }
        [XmlElement(IsNullable = true)]
        public string CompanyName { get; set; }
        [XmlElement(IsNullable = true)]
        public string Biko { get; set; }
        public int PayYM { get; set; }
        [XmlIgnore]
        public bool PayYMSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")]
    public partial class BumonStruct
    {
        [XmlElement(IsNullable = true)]
        public string ServiceSerialNo { get; set; }
        public int CompanyID { get; set; }
        [XmlIgnore]
        public bool CompanyIDSpecified { get; set; }
        public int BumonID { get; set; }
        [XmlIgnore]
        public bool BumonIDSpecified { get; set; }
        [XmlElement(IsNullable = true)]
        public string BumonName { get; set; }
        public int DaiIchiCode { get; set; }
        [XmlIgnore]
        public bool DaiIchiCodeSpecified { get; set; }
        public int ChuIchiCode { get; set; }
        [XmlIgnore]
        public bool ChuIchiCodeSpecified { get; set; }
        public int ShoIchiCode { get; set; }
        [XmlIgnore]
        public bool ShoIchiCodeSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")]
    public partial class InputUserStruct
    {
        [XmlElement(IsNullable = true)]
        public string ServiceSerialNo { get; set; }
        public int CompanyID { get; set; }
        [XmlIgnore]
        public bool CompanyIDSpecified { get; set; }
        public UserTyp UserType { get; set; }
        [XmlIgnore]
        public bool UserTypeSpecified { get; set; }
        public int ShainID { get; set; }
        [XmlIgnore]
        public bool ShainIDSpecified { get; set; }
        [XmlElement(IsNullable = true)]
        public string ShainName { get; set; }
        public int GroupID { get; set; }
        [XmlIgnore]
        public bool GroupIDSpecified { get; set; }
        [XmlElement(IsNullable = true)]
        public string GroupName { get; set; }
        public int BumonID { get; set; }
        [XmlIgnore]
        public bool BumonIDSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")]
    public partial class KintaiServiceStruct
    {
        public int ShainID { get; set; }
        [XmlIgnore]
        public bool ShainIDSpecified { get; set; }
        [XmlElement(IsNullable = true)]
        public string Id { get; set; }
        public int ItemKind { get; set; }
        [XmlIgnore]
        public bool ItemKindSpecified { get; set; }
        [XmlElement(IsNullable = true)]
        public string ItemName { get; set; }
        public int TimeCount { get; set; }
        [XmlIgnore]
        public bool TimeCountSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")]
    public partial class KintaiStruct
    {
        public int ShainID { get; set; }
        [XmlArray(IsNullable = true)]
        public KintaiDetailStruct[] lstKintaiDetail { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")]
    public partial class KintaiDetailStruct
    {
        [XmlElement(IsNullable = true)]
        public string KintaiID { get; set; }
        public int ItemKind { get; set; }
        [XmlElement(IsNullable = true)]
        public string KintaiName { get; set; }
        public int TimeCount { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole")]
    public partial class DakokuStruct
    {
        public int ShainID { get; set; }
        public int DakokuYMD { get; set; }
        public int GoTime { get; set; }
        public int OutTime { get; set; }
        public int InTime { get; set; }
        public int LeaveTime { get; set; }
    }

    public abstract class CSAMSCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        protected CSAMSCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (string)this.results[0];
            }
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void AuthenticateCompletedEventHandler(object sender, AuthenticateCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void IsExistUserCompletedEventHandler(object sender, IsExistUserCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void SendFileCompletedEventHandler(object sender, SendFileCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void GetUseOnlineStorateSizeCompletedEventHandler(object sender, GetUseOnlineStorateSizeCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void GetFileListCompletedEventHandler(object sender, GetFileListCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void GetFileCompletedEventHandler(object sender, GetFileCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void GetFileOneDataListCompletedEventHandler(object sender, GetFileOneDataListCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void GetFileURLDataCompletedEventHandler(object sender, GetFileURLDataCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void CheckFileExistCompletedEventHandler(object sender, CheckFileExistCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void GetUserInfoCompletedEventHandler(object sender, GetUserInfoCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void CheckSCloudUserCompletedEventHandler(object sender, CheckSCloudUserCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void IsExistSClouduserCompletedEventHandler(object sender, IsExistSClouduserCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void IsExistSClouduser2CompletedEventHandler(object sender, IsExistSClouduser2CompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void IsExistSClouduser3CompletedEventHandler(object sender, IsExistSClouduser3CompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void ChangeSCloudPassCompletedEventHandler(object sender, ChangeSCloudPassCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void GetSerialNoCompletedEventHandler(object sender, GetSerialNoCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void GetMaxStorageVolCompletedEventHandler(object sender, GetMaxStorageVolCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void GetUseStorageVolCompletedEventHandler(object sender, GetUseStorageVolCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void CheckStorageVolCompletedEventHandler(object sender, CheckStorageVolCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void CreateSerialListCompletedEventHandler(object sender, CreateSerialListCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void CancelSendFileCompletedEventHandler(object sender, CancelSendFileCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void ChangeSADBPassCompletedEventHandler(object sender, ChangeSADBPassCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void GetSerialListCompletedEventHandler(object sender, GetSerialListCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void DeleteFileCompletedEventHandler(object sender, DeleteFileCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void DeleteFilesCompletedEventHandler(object sender, DeleteFilesCompletedEventArgs e);

    public partial class AddBumonAllDataCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal AddBumonAllDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class AddCompanyDataCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal AddCompanyDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class AddInputUserAllDataCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal AddInputUserAllDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class AddKintaiAllDataCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal AddKintaiAllDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class AddOtherSvcUserCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal AddOtherSvcUserCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class AddSCloudUserCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal AddSCloudUserCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class AddUserCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal AddUserCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class Auth_GeneralCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal Auth_GeneralCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class Auth_SCloudCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal Auth_SCloudCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class AuthenticateCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal AuthenticateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class CancelSendFileCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal CancelSendFileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class ChangeSADBPassCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal ChangeSADBPassCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class ChangeSCloudPassCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal ChangeSCloudPassCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class CheckFileExistCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal CheckFileExistCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class CheckSCloudUserCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal CheckSCloudUserCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class CheckStorageVolCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal CheckStorageVolCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class CreateSerialListCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal CreateSerialListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class DeleteFileCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal DeleteFileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class DeleteFilesCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal DeleteFilesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class GetFileCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal GetFileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class GetFileListCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal GetFileListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class GetFileOneDataListCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal GetFileOneDataListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class GetFileURLDataCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal GetFileURLDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class GetMaxStorageVolCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal GetMaxStorageVolCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class GetSerialListCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal GetSerialListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class GetSerialNoCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal GetSerialNoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class GetUseOnlineStorateSizeCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal GetUseOnlineStorateSizeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class GetUseStorageVolCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal GetUseStorageVolCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class GetUserInfoCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal GetUserInfoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class IsExistSClouduserCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal IsExistSClouduserCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class IsExistSClouduser2CompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal IsExistSClouduser2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class IsExistSClouduser3CompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal IsExistSClouduser3CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class IsExistUserCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal IsExistUserCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public partial class SendFileCompletedEventArgs : CSAMSCompletedEventArgs
    {
        internal SendFileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }
}
