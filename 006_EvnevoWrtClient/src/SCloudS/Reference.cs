namespace Evnevo.Wrt.Client.SCloudS {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RegisterStruct", Namespace="http://schemas.datacontract.org/2004/07/SCloudSRole")]
    public struct RegisterStruct : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ADRField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BlackField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Bun_CdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Busyo_NmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EMailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FaxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Mail_MgzField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SerialKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TDFField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Tori_KBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserCDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserCompanyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserCompany_FField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserName_FField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ADR {
            get {
                return this.ADRField;
            }
            set {
                if ((object.ReferenceEquals(this.ADRField, value) != true)) {
                    this.ADRField = value;
                    this.RaisePropertyChanged("ADR");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Black {
            get {
                return this.BlackField;
            }
            set {
                if ((object.ReferenceEquals(this.BlackField, value) != true)) {
                    this.BlackField = value;
                    this.RaisePropertyChanged("Black");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Bun_Cd {
            get {
                return this.Bun_CdField;
            }
            set {
                if ((object.ReferenceEquals(this.Bun_CdField, value) != true)) {
                    this.Bun_CdField = value;
                    this.RaisePropertyChanged("Bun_Cd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Busyo_Nm {
            get {
                return this.Busyo_NmField;
            }
            set {
                if ((object.ReferenceEquals(this.Busyo_NmField, value) != true)) {
                    this.Busyo_NmField = value;
                    this.RaisePropertyChanged("Busyo_Nm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EMail {
            get {
                return this.EMailField;
            }
            set {
                if ((object.ReferenceEquals(this.EMailField, value) != true)) {
                    this.EMailField = value;
                    this.RaisePropertyChanged("EMail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Fax {
            get {
                return this.FaxField;
            }
            set {
                if ((object.ReferenceEquals(this.FaxField, value) != true)) {
                    this.FaxField = value;
                    this.RaisePropertyChanged("Fax");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mail_Mgz {
            get {
                return this.Mail_MgzField;
            }
            set {
                if ((object.ReferenceEquals(this.Mail_MgzField, value) != true)) {
                    this.Mail_MgzField = value;
                    this.RaisePropertyChanged("Mail_Mgz");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.PasswordField, value) != true)) {
                    this.PasswordField = value;
                    this.RaisePropertyChanged("Password");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Post {
            get {
                return this.PostField;
            }
            set {
                if ((object.ReferenceEquals(this.PostField, value) != true)) {
                    this.PostField = value;
                    this.RaisePropertyChanged("Post");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SerialKey {
            get {
                return this.SerialKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.SerialKeyField, value) != true)) {
                    this.SerialKeyField = value;
                    this.RaisePropertyChanged("SerialKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TDF {
            get {
                return this.TDFField;
            }
            set {
                if ((object.ReferenceEquals(this.TDFField, value) != true)) {
                    this.TDFField = value;
                    this.RaisePropertyChanged("TDF");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tel {
            get {
                return this.TelField;
            }
            set {
                if ((object.ReferenceEquals(this.TelField, value) != true)) {
                    this.TelField = value;
                    this.RaisePropertyChanged("Tel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tori_KB {
            get {
                return this.Tori_KBField;
            }
            set {
                if ((object.ReferenceEquals(this.Tori_KBField, value) != true)) {
                    this.Tori_KBField = value;
                    this.RaisePropertyChanged("Tori_KB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserCD {
            get {
                return this.UserCDField;
            }
            set {
                if ((object.ReferenceEquals(this.UserCDField, value) != true)) {
                    this.UserCDField = value;
                    this.RaisePropertyChanged("UserCD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserCompany {
            get {
                return this.UserCompanyField;
            }
            set {
                if ((object.ReferenceEquals(this.UserCompanyField, value) != true)) {
                    this.UserCompanyField = value;
                    this.RaisePropertyChanged("UserCompany");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserCompany_F {
            get {
                return this.UserCompany_FField;
            }
            set {
                if ((object.ReferenceEquals(this.UserCompany_FField, value) != true)) {
                    this.UserCompany_FField = value;
                    this.RaisePropertyChanged("UserCompany_F");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get {
                return this.UserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UserNameField, value) != true)) {
                    this.UserNameField = value;
                    this.RaisePropertyChanged("UserName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName_F {
            get {
                return this.UserName_FField;
            }
            set {
                if ((object.ReferenceEquals(this.UserName_FField, value) != true)) {
                    this.UserName_FField = value;
                    this.RaisePropertyChanged("UserName_F");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        private void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DealStruct", Namespace="http://schemas.datacontract.org/2004/07/SCloudSRole")]
    public struct DealStruct : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int KjKbField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime KyEYmdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int KyJiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int KyKbField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime KySYmdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SerialField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SyuEdaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SyuKbField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ToriKbField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime UpYmdHmsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Err {
            get {
                return this.ErrField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrField, value) != true)) {
                    this.ErrField = value;
                    this.RaisePropertyChanged("Err");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int KjKb {
            get {
                return this.KjKbField;
            }
            set {
                if ((this.KjKbField.Equals(value) != true)) {
                    this.KjKbField = value;
                    this.RaisePropertyChanged("KjKb");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime KyEYmd {
            get {
                return this.KyEYmdField;
            }
            set {
                if ((this.KyEYmdField.Equals(value) != true)) {
                    this.KyEYmdField = value;
                    this.RaisePropertyChanged("KyEYmd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int KyJi {
            get {
                return this.KyJiField;
            }
            set {
                if ((this.KyJiField.Equals(value) != true)) {
                    this.KyJiField = value;
                    this.RaisePropertyChanged("KyJi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int KyKb {
            get {
                return this.KyKbField;
            }
            set {
                if ((this.KyKbField.Equals(value) != true)) {
                    this.KyKbField = value;
                    this.RaisePropertyChanged("KyKb");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime KySYmd {
            get {
                return this.KySYmdField;
            }
            set {
                if ((this.KySYmdField.Equals(value) != true)) {
                    this.KySYmdField = value;
                    this.RaisePropertyChanged("KySYmd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Serial {
            get {
                return this.SerialField;
            }
            set {
                if ((object.ReferenceEquals(this.SerialField, value) != true)) {
                    this.SerialField = value;
                    this.RaisePropertyChanged("Serial");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SyuEda {
            get {
                return this.SyuEdaField;
            }
            set {
                if ((this.SyuEdaField.Equals(value) != true)) {
                    this.SyuEdaField = value;
                    this.RaisePropertyChanged("SyuEda");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SyuKb {
            get {
                return this.SyuKbField;
            }
            set {
                if ((this.SyuKbField.Equals(value) != true)) {
                    this.SyuKbField = value;
                    this.RaisePropertyChanged("SyuKb");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ToriKb {
            get {
                return this.ToriKbField;
            }
            set {
                if ((this.ToriKbField.Equals(value) != true)) {
                    this.ToriKbField = value;
                    this.RaisePropertyChanged("ToriKb");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UpYmdHms {
            get {
                return this.UpYmdHmsField;
            }
            set {
                if ((this.UpYmdHmsField.Equals(value) != true)) {
                    this.UpYmdHmsField = value;
                    this.RaisePropertyChanged("UpYmdHms");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        private void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CardData", Namespace="http://schemas.datacontract.org/2004/07/SCloudSRole")]
    public class CardData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardIssuerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardNo1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardNo2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardNo3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardNo4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardNo_AstField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CardStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ClientField1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExpMonthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExpYearField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExpireField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SecurityCodeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CardIssuer {
            get {
                return this.CardIssuerField;
            }
            set {
                if ((object.ReferenceEquals(this.CardIssuerField, value) != true)) {
                    this.CardIssuerField = value;
                    this.RaisePropertyChanged("CardIssuer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CardName {
            get {
                return this.CardNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CardNameField, value) != true)) {
                    this.CardNameField = value;
                    this.RaisePropertyChanged("CardName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CardNo1 {
            get {
                return this.CardNo1Field;
            }
            set {
                if ((object.ReferenceEquals(this.CardNo1Field, value) != true)) {
                    this.CardNo1Field = value;
                    this.RaisePropertyChanged("CardNo1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CardNo2 {
            get {
                return this.CardNo2Field;
            }
            set {
                if ((object.ReferenceEquals(this.CardNo2Field, value) != true)) {
                    this.CardNo2Field = value;
                    this.RaisePropertyChanged("CardNo2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CardNo3 {
            get {
                return this.CardNo3Field;
            }
            set {
                if ((object.ReferenceEquals(this.CardNo3Field, value) != true)) {
                    this.CardNo3Field = value;
                    this.RaisePropertyChanged("CardNo3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CardNo4 {
            get {
                return this.CardNo4Field;
            }
            set {
                if ((object.ReferenceEquals(this.CardNo4Field, value) != true)) {
                    this.CardNo4Field = value;
                    this.RaisePropertyChanged("CardNo4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CardNo_Ast {
            get {
                return this.CardNo_AstField;
            }
            set {
                if ((object.ReferenceEquals(this.CardNo_AstField, value) != true)) {
                    this.CardNo_AstField = value;
                    this.RaisePropertyChanged("CardNo_Ast");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CardStatus {
            get {
                return this.CardStatusField;
            }
            set {
                if ((this.CardStatusField.Equals(value) != true)) {
                    this.CardStatusField = value;
                    this.RaisePropertyChanged("CardStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ClientField1 {
            get {
                return this.ClientField1Field;
            }
            set {
                if ((object.ReferenceEquals(this.ClientField1Field, value) != true)) {
                    this.ClientField1Field = value;
                    this.RaisePropertyChanged("ClientField1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExpMonth {
            get {
                return this.ExpMonthField;
            }
            set {
                if ((object.ReferenceEquals(this.ExpMonthField, value) != true)) {
                    this.ExpMonthField = value;
                    this.RaisePropertyChanged("ExpMonth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExpYear {
            get {
                return this.ExpYearField;
            }
            set {
                if ((object.ReferenceEquals(this.ExpYearField, value) != true)) {
                    this.ExpYearField = value;
                    this.RaisePropertyChanged("ExpYear");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Expire {
            get {
                return this.ExpireField;
            }
            set {
                if ((object.ReferenceEquals(this.ExpireField, value) != true)) {
                    this.ExpireField = value;
                    this.RaisePropertyChanged("Expire");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SecurityCode {
            get {
                return this.SecurityCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.SecurityCodeField, value) != true)) {
                    this.SecurityCodeField = value;
                    this.RaisePropertyChanged("SecurityCode");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
