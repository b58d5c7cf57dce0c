namespace Evnevo.Wrt.Client.SCloudS {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DealStruct2", Namespace="http://schemas.datacontract.org/2004/07/SCloudSRole")]
    [System.SerializableAttribute()]
    public partial struct DealStruct2 : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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
        private int ShinVerField;
        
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ShinVer {
            get {
                return this.ShinVerField;
            }
            set {
                if ((this.ShinVerField.Equals(value) != true)) {
                    this.ShinVerField = value;
                    this.RaisePropertyChanged("ShinVer");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
}
