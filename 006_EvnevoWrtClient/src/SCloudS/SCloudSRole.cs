namespace Evnevo.Wrt.Client.SCloudS {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// OrderStructのデータ契約を表します。
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderStruct", Namespace="http://schemas.datacontract.org/2004/07/SCloudSRole")]
    [System.SerializableAttribute()]
    public struct OrderStruct : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DNP_NOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DNP_SYU_KBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal HON_KINField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime HOST_TRAN_DATEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime HS_YMDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LAST_UPDATE_DATEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LAST_UPDATE_USERField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PACK_S_SRAL_NOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PAY_KBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SCLD_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SHIN_CDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SHIN_SUUField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SRAL_NOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SYORI_KBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string S_SRAL_NOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int URI_KAKEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal URI_KINField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal URI_TANField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int URI_Z_KBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string USER_CDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string USER_ORDER_NOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal ZEI_KINField;
        
        /// <summary>
        /// このインスタンスに関連付けられている拡張データを取得または設定します。
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DNP_NO {
            get {
                return this.DNP_NOField;
            }
            set {
                if ((object.ReferenceEquals(this.DNP_NOField, value) != true)) {
                    this.DNP_NOField = value;
                    this.RaisePropertyChanged("DNP_NO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DNP_SYU_KB {
            get {
                return this.DNP_SYU_KBField;
            }
            set {
                if ((this.DNP_SYU_KBField.Equals(value) != true)) {
                    this.DNP_SYU_KBField = value;
                    this.RaisePropertyChanged("DNP_SYU_KB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal HON_KIN {
            get {
                return this.HON_KINField;
            }
            set {
                if ((this.HON_KINField.Equals(value) != true)) {
                    this.HON_KINField = value;
                    this.RaisePropertyChanged("HON_KIN");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime HOST_TRAN_DATE {
            get {
                return this.HOST_TRAN_DATEField;
            }
            set {
                if ((this.HOST_TRAN_DATEField.Equals(value) != true)) {
                    this.HOST_TRAN_DATEField = value;
                    this.RaisePropertyChanged("HOST_TRAN_DATE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime HS_YMD {
            get {
                return this.HS_YMDField;
            }
            set {
                if ((this.HS_YMDField.Equals(value) != true)) {
                    this.HS_YMDField = value;
                    this.RaisePropertyChanged("HS_YMD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LAST_UPDATE_DATE {
            get {
                return this.LAST_UPDATE_DATEField;
            }
            set {
                if ((this.LAST_UPDATE_DATEField.Equals(value) != true)) {
                    this.LAST_UPDATE_DATEField = value;
                    this.RaisePropertyChanged("LAST_UPDATE_DATE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LAST_UPDATE_USER {
            get {
                return this.LAST_UPDATE_USERField;
            }
            set {
                if ((object.ReferenceEquals(this.LAST_UPDATE_USERField, value) != true)) {
                    this.LAST_UPDATE_USERField = value;
                    this.RaisePropertyChanged("LAST_UPDATE_USER");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PACK_S_SRAL_NO {
            get {
                return this.PACK_S_SRAL_NOField;
            }
            set {
                if ((object.ReferenceEquals(this.PACK_S_SRAL_NOField, value) != true)) {
                    this.PACK_S_SRAL_NOField = value;
                    this.RaisePropertyChanged("PACK_S_SRAL_NO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PAY_KB {
            get {
                return this.PAY_KBField;
            }
            set {
                if ((this.PAY_KBField.Equals(value) != true)) {
                    this.PAY_KBField = value;
                    this.RaisePropertyChanged("PAY_KB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RID {
            get {
                return this.RIDField;
            }
            set {
                if ((object.ReferenceEquals(this.RIDField, value) != true)) {
                    this.RIDField = value;
                    this.RaisePropertyChanged("RID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SCLD_ID {
            get {
                return this.SCLD_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.SCLD_IDField, value) != true)) {
                    this.SCLD_IDField = value;
                    this.RaisePropertyChanged("SCLD_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SHIN_CD {
            get {
                return this.SHIN_CDField;
            }
            set {
                if ((object.ReferenceEquals(this.SHIN_CDField, value) != true)) {
                    this.SHIN_CDField = value;
                    this.RaisePropertyChanged("SHIN_CD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SHIN_SUU {
            get {
                return this.SHIN_SUUField;
            }
            set {
                if ((this.SHIN_SUUField.Equals(value) != true)) {
                    this.SHIN_SUUField = value;
                    this.RaisePropertyChanged("SHIN_SUU");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SRAL_NO {
            get {
                return this.SRAL_NOField;
            }
            set {
                if ((object.ReferenceEquals(this.SRAL_NOField, value) != true)) {
                    this.SRAL_NOField = value;
                    this.RaisePropertyChanged("SRAL_NO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SYORI_KB {
            get {
                return this.SYORI_KBField;
            }
            set {
                if ((this.SYORI_KBField.Equals(value) != true)) {
                    this.SYORI_KBField = value;
                    this.RaisePropertyChanged("SYORI_KB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string S_SRAL_NO {
            get {
                return this.S_SRAL_NOField;
            }
            set {
                if ((object.ReferenceEquals(this.S_SRAL_NOField, value) != true)) {
                    this.S_SRAL_NOField = value;
                    this.RaisePropertyChanged("S_SRAL_NO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int URI_KAKE {
            get {
                return this.URI_KAKEField;
            }
            set {
                if ((this.URI_KAKEField.Equals(value) != true)) {
                    this.URI_KAKEField = value;
                    this.RaisePropertyChanged("URI_KAKE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal URI_KIN {
            get {
                return this.URI_KINField;
            }
            set {
                if ((this.URI_KINField.Equals(value) != true)) {
                    this.URI_KINField = value;
                    this.RaisePropertyChanged("URI_KIN");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal URI_TAN {
            get {
                return this.URI_TANField;
            }
            set {
                if ((this.URI_TANField.Equals(value) != true)) {
                    this.URI_TANField = value;
                    this.RaisePropertyChanged("URI_TAN");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int URI_Z_KB {
            get {
                return this.URI_Z_KBField;
            }
            set {
                if ((this.URI_Z_KBField.Equals(value) != true)) {
                    this.URI_Z_KBField = value;
                    this.RaisePropertyChanged("URI_Z_KB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string USER_CD {
            get {
                return this.USER_CDField;
            }
            set {
                if ((object.ReferenceEquals(this.USER_CDField, value) != true)) {
                    this.USER_CDField = value;
                    this.RaisePropertyChanged("USER_CD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string USER_ORDER_NO {
            get {
                return this.USER_ORDER_NOField;
            }
            set {
                if ((object.ReferenceEquals(this.USER_ORDER_NOField, value) != true)) {
                    this.USER_ORDER_NOField = value;
                    this.RaisePropertyChanged("USER_ORDER_NO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ZEI_KIN {
            get {
                return this.ZEI_KINField;
            }
            set {
                if ((this.ZEI_KINField.Equals(value) != true)) {
                    this.ZEI_KINField = value;
                    this.RaisePropertyChanged("ZEI_KIN");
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
    
    /// <summary>
    /// OrderStructForSRのデータ契約を表します。
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderStructForSR", Namespace="http://schemas.datacontract.org/2004/07/SCloudSRole")]
    [System.SerializableAttribute()]
    public struct OrderStructForSR : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DNP_NOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PAY_KBField;
        
        /// <summary>
        /// このインスタンスに関連付けられている拡張データを取得または設定します。
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DNP_NO {
            get {
                return this.DNP_NOField;
            }
            set {
                if ((object.ReferenceEquals(this.DNP_NOField, value) != true)) {
                    this.DNP_NOField = value;
                    this.RaisePropertyChanged("DNP_NO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PAY_KB {
            get {
                return this.PAY_KBField;
            }
            set {
                if ((this.PAY_KBField.Equals(value) != true)) {
                    this.PAY_KBField = value;
                    this.RaisePropertyChanged("PAY_KB");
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
    
    /// <summary>
    /// SerialStructのデータ契約を表します。
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SerialStruct", Namespace="http://schemas.datacontract.org/2004/07/SCloudSRole")]
    [System.SerializableAttribute()]
    public struct SerialStruct : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] AllPackSerialsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FFPR_SCSRAL_NOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime HOST_TRAN_DATEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime HS_YMDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime Host_KyEYmdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime Host_KySYmdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Host_NewSerialField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Host_NewestPackSerialsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Host_NewestSerialField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Host_OldSerialField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Host_PackCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int Host_PackNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Host_ShinCdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int Host_ToriKBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int KY_JIField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime KyEYmdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LAST_UPDATE_DATEField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LAST_UPDATE_USERField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MS_SVC_USAGE_CNTField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime MS_SVC_YMDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PARENT_SCLD_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PAY_KBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SCLD_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SCR_CDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SHIN_CDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SRAL_NOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SRAL_REGNOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string S_NMField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string S_SRAL_NOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TORI_KBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int VUP_KBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime YS_SVC_YMDField;
        
        /// <summary>
        /// このインスタンスに関連付けられている拡張データを取得または設定します。
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] AllPackSerials {
            get {
                return this.AllPackSerialsField;
            }
            set {
                if ((object.ReferenceEquals(this.AllPackSerialsField, value) != true)) {
                    this.AllPackSerialsField = value;
                    this.RaisePropertyChanged("AllPackSerials");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FFPR_SCSRAL_NO {
            get {
                return this.FFPR_SCSRAL_NOField;
            }
            set {
                if ((object.ReferenceEquals(this.FFPR_SCSRAL_NOField, value) != true)) {
                    this.FFPR_SCSRAL_NOField = value;
                    this.RaisePropertyChanged("FFPR_SCSRAL_NO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime HOST_TRAN_DATE {
            get {
                return this.HOST_TRAN_DATEField;
            }
            set {
                if ((this.HOST_TRAN_DATEField.Equals(value) != true)) {
                    this.HOST_TRAN_DATEField = value;
                    this.RaisePropertyChanged("HOST_TRAN_DATE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime HS_YMD {
            get {
                return this.HS_YMDField;
            }
            set {
                if ((this.HS_YMDField.Equals(value) != true)) {
                    this.HS_YMDField = value;
                    this.RaisePropertyChanged("HS_YMD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Host_KyEYmd {
            get {
                return this.Host_KyEYmdField;
            }
            set {
                if ((this.Host_KyEYmdField.Equals(value) != true)) {
                    this.Host_KyEYmdField = value;
                    this.RaisePropertyChanged("Host_KyEYmd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Host_KySYmd {
            get {
                return this.Host_KySYmdField;
            }
            set {
                if ((this.Host_KySYmdField.Equals(value) != true)) {
                    this.Host_KySYmdField = value;
                    this.RaisePropertyChanged("Host_KySYmd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Host_NewSerial {
            get {
                return this.Host_NewSerialField;
            }
            set {
                if ((object.ReferenceEquals(this.Host_NewSerialField, value) != true)) {
                    this.Host_NewSerialField = value;
                    this.RaisePropertyChanged("Host_NewSerial");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Host_NewestPackSerials {
            get {
                return this.Host_NewestPackSerialsField;
            }
            set {
                if ((object.ReferenceEquals(this.Host_NewestPackSerialsField, value) != true)) {
                    this.Host_NewestPackSerialsField = value;
                    this.RaisePropertyChanged("Host_NewestPackSerials");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Host_NewestSerial {
            get {
                return this.Host_NewestSerialField;
            }
            set {
                if ((object.ReferenceEquals(this.Host_NewestSerialField, value) != true)) {
                    this.Host_NewestSerialField = value;
                    this.RaisePropertyChanged("Host_NewestSerial");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Host_OldSerial {
            get {
                return this.Host_OldSerialField;
            }
            set {
                if ((object.ReferenceEquals(this.Host_OldSerialField, value) != true)) {
                    this.Host_OldSerialField = value;
                    this.RaisePropertyChanged("Host_OldSerial");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Host_PackCode {
            get {
                return this.Host_PackCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.Host_PackCodeField, value) != true)) {
                    this.Host_PackCodeField = value;
                    this.RaisePropertyChanged("Host_PackCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Host_PackNo {
            get {
                return this.Host_PackNoField;
            }
            set {
                if ((this.Host_PackNoField.Equals(value) != true)) {
                    this.Host_PackNoField = value;
                    this.RaisePropertyChanged("Host_PackNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Host_ShinCd {
            get {
                return this.Host_ShinCdField;
            }
            set {
                if ((object.ReferenceEquals(this.Host_ShinCdField, value) != true)) {
                    this.Host_ShinCdField = value;
                    this.RaisePropertyChanged("Host_ShinCd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Host_ToriKB {
            get {
                return this.Host_ToriKBField;
            }
            set {
                if ((this.Host_ToriKBField.Equals(value) != true)) {
                    this.Host_ToriKBField = value;
                    this.RaisePropertyChanged("Host_ToriKB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int KY_JI {
            get {
                return this.KY_JIField;
            }
            set {
                if ((this.KY_JIField.Equals(value) != true)) {
                    this.KY_JIField = value;
                    this.RaisePropertyChanged("KY_JI");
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
        public System.DateTime LAST_UPDATE_DATE {
            get {
                return this.LAST_UPDATE_DATEField;
            }
            set {
                if ((this.LAST_UPDATE_DATEField.Equals(value) != true)) {
                    this.LAST_UPDATE_DATEField = value;
                    this.RaisePropertyChanged("LAST_UPDATE_DATE");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LAST_UPDATE_USER {
            get {
                return this.LAST_UPDATE_USERField;
            }
            set {
                if ((object.ReferenceEquals(this.LAST_UPDATE_USERField, value) != true)) {
                    this.LAST_UPDATE_USERField = value;
                    this.RaisePropertyChanged("LAST_UPDATE_USER");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MS_SVC_USAGE_CNT {
            get {
                return this.MS_SVC_USAGE_CNTField;
            }
            set {
                if ((this.MS_SVC_USAGE_CNTField.Equals(value) != true)) {
                    this.MS_SVC_USAGE_CNTField = value;
                    this.RaisePropertyChanged("MS_SVC_USAGE_CNT");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime MS_SVC_YMD {
            get {
                return this.MS_SVC_YMDField;
            }
            set {
                if ((this.MS_SVC_YMDField.Equals(value) != true)) {
                    this.MS_SVC_YMDField = value;
                    this.RaisePropertyChanged("MS_SVC_YMD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PARENT_SCLD_ID {
            get {
                return this.PARENT_SCLD_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.PARENT_SCLD_IDField, value) != true)) {
                    this.PARENT_SCLD_IDField = value;
                    this.RaisePropertyChanged("PARENT_SCLD_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PAY_KB {
            get {
                return this.PAY_KBField;
            }
            set {
                if ((this.PAY_KBField.Equals(value) != true)) {
                    this.PAY_KBField = value;
                    this.RaisePropertyChanged("PAY_KB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SCLD_ID {
            get {
                return this.SCLD_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.SCLD_IDField, value) != true)) {
                    this.SCLD_IDField = value;
                    this.RaisePropertyChanged("SCLD_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SCR_CD {
            get {
                return this.SCR_CDField;
            }
            set {
                if ((object.ReferenceEquals(this.SCR_CDField, value) != true)) {
                    this.SCR_CDField = value;
                    this.RaisePropertyChanged("SCR_CD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SHIN_CD {
            get {
                return this.SHIN_CDField;
            }
            set {
                if ((object.ReferenceEquals(this.SHIN_CDField, value) != true)) {
                    this.SHIN_CDField = value;
                    this.RaisePropertyChanged("SHIN_CD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SRAL_NO {
            get {
                return this.SRAL_NOField;
            }
            set {
                if ((object.ReferenceEquals(this.SRAL_NOField, value) != true)) {
                    this.SRAL_NOField = value;
                    this.RaisePropertyChanged("SRAL_NO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SRAL_REGNO {
            get {
                return this.SRAL_REGNOField;
            }
            set {
                if ((object.ReferenceEquals(this.SRAL_REGNOField, value) != true)) {
                    this.SRAL_REGNOField = value;
                    this.RaisePropertyChanged("SRAL_REGNO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string S_NM {
            get {
                return this.S_NMField;
            }
            set {
                if ((object.ReferenceEquals(this.S_NMField, value) != true)) {
                    this.S_NMField = value;
                    this.RaisePropertyChanged("S_NM");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string S_SRAL_NO {
            get {
                return this.S_SRAL_NOField;
            }
            set {
                if ((object.ReferenceEquals(this.S_SRAL_NOField, value) != true)) {
                    this.S_SRAL_NOField = value;
                    this.RaisePropertyChanged("S_SRAL_NO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TORI_KB {
            get {
                return this.TORI_KBField;
            }
            set {
                if ((this.TORI_KBField.Equals(value) != true)) {
                    this.TORI_KBField = value;
                    this.RaisePropertyChanged("TORI_KB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int VUP_KB {
            get {
                return this.VUP_KBField;
            }
            set {
                if ((this.VUP_KBField.Equals(value) != true)) {
                    this.VUP_KBField = value;
                    this.RaisePropertyChanged("VUP_KB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime YS_SVC_YMD {
            get {
                return this.YS_SVC_YMDField;
            }
            set {
                if ((this.YS_SVC_YMDField.Equals(value) != true)) {
                    this.YS_SVC_YMDField = value;
                    this.RaisePropertyChanged("YS_SVC_YMD");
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
    
    /// <summary>
    /// SralKyDateStructのデータ契約を表します。
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SralKyDateStruct", Namespace="http://schemas.datacontract.org/2004/07/SCloudSRole")]
    [System.SerializableAttribute()]
    public struct SralKyDateStruct : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> KyEYmdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> KySYmdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SHIN_CDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SRAL_NOField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string S_SRAL_NOField;
        
        /// <summary>
        /// このインスタンスに関連付けられている拡張データを取得または設定します。
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> KyEYmd {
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
        public System.Nullable<System.DateTime> KySYmd {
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
        public string SHIN_CD {
            get {
                return this.SHIN_CDField;
            }
            set {
                if ((object.ReferenceEquals(this.SHIN_CDField, value) != true)) {
                    this.SHIN_CDField = value;
                    this.RaisePropertyChanged("SHIN_CD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SRAL_NO {
            get {
                return this.SRAL_NOField;
            }
            set {
                if ((object.ReferenceEquals(this.SRAL_NOField, value) != true)) {
                    this.SRAL_NOField = value;
                    this.RaisePropertyChanged("SRAL_NO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string S_SRAL_NO {
            get {
                return this.S_SRAL_NOField;
            }
            set {
                if ((object.ReferenceEquals(this.S_SRAL_NOField, value) != true)) {
                    this.S_SRAL_NOField = value;
                    this.RaisePropertyChanged("S_SRAL_NO");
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
}
