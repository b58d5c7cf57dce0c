namespace Evnevo.Bk.SCloud.Client.SCloudS
{
    using System.Runtime.Serialization;
    using System;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "DealStruct", Namespace = "http://schemas.datacontract.org/2004/07/SCloudSRole")]
    public struct DealStruct : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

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

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SyuKbField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ToriKbField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime UpYmdHmsField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Err
        {
            get
            {
                return this.ErrField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ErrField, value) != true))
                {
                    this.ErrField = value;
                    this.RaisePropertyChanged("Err");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int KjKb
        {
            get
            {
                return this.KjKbField;
            }
            set
            {
                if ((this.KjKbField.Equals(value) != true))
                {
                    this.KjKbField = value;
                    this.RaisePropertyChanged("KjKb");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime KyEYmd
        {
            get
            {
                return this.KyEYmdField;
            }
            set
            {
                if ((this.KyEYmdField.Equals(value) != true))
                {
                    this.KyEYmdField = value;
                    this.RaisePropertyChanged("KyEYmd");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int KyJi
        {
            get
            {
                return this.KyJiField;
            }
            set
            {
                if ((this.KyJiField.Equals(value) != true))
                {
                    this.KyJiField = value;
                    this.RaisePropertyChanged("KyJi");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int KyKb
        {
            get
            {
                return this.KyKbField;
            }
            set
            {
                if ((this.KyKbField.Equals(value) != true))
                {
                    this.KyKbField = value;
                    this.RaisePropertyChanged("KyKb");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime KySYmd
        {
            get
            {
                return this.KySYmdField;
            }
            set
            {
                if ((this.KySYmdField.Equals(value) != true))
                {
                    this.KySYmdField = value;
                    this.RaisePropertyChanged("KySYmd");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Serial
        {
            get
            {
                return this.SerialField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SerialField, value) != true))
                {
                    this.SerialField = value;
                    this.RaisePropertyChanged("Serial");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SyuEda
        {
            get
            {
                return this.SyuEdaField;
            }
            set
            {
                if ((this.SyuEdaField.Equals(value) != true))
                {
                    this.SyuEdaField = value;
                    this.RaisePropertyChanged("SyuEda");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SyuKb
        {
            get
            {
                return this.SyuKbField;
            }
            set
            {
                if ((this.SyuKbField.Equals(value) != true))
                {
                    this.SyuKbField = value;
                    this.RaisePropertyChanged("SyuKb");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ToriKb
        {
            get
            {
                return this.ToriKbField;
            }
            set
            {
                if ((this.ToriKbField.Equals(value) != true))
                {
                    this.ToriKbField = value;
                    this.RaisePropertyChanged("ToriKb");
                }
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UpYmdHms
        {
            get
            {
                return this.UpYmdHmsField;
            }
            set
            {
                if ((this.UpYmdHmsField.Equals(value) != true))
                {
                    this.UpYmdHmsField = value;
                    this.RaisePropertyChanged("UpYmdHms");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "CardData", Namespace = "http://schemas.datacontract.org/2004/07/SCloudSRole")]
    public class CardData : global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged
    {

        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardIssuerField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardNameField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardNo1Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardNo2Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardNo3Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardNo4Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardNo_AstField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CardStatusField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ClientField1Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExpMonthField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExpYearField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExpireField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SecurityCodeField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CardIssuer
        {
            get
            {
                return this.CardIssuerField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CardIssuerField, value) != true))
                {
                    this.CardIssuerField = value;
                    this.RaisePropertyChanged("CardIssuer");
                }
            }
        }

        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CardName
        {
            get
            {
                return this.CardNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CardNameField, value) != true))
                {
                    this.CardNameField = value;
                    this.RaisePropertyChanged("CardName");
                }
            }
        }

        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CardNo1
        {
            get
            {
                return this.CardNo1Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.CardNo1Field, value) != true))
                {
                    this.CardNo1Field = value;
                    this.RaisePropertyChanged("CardNo1");
                }
            }
        }

        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CardNo2
        {
            get
            {
                return this.CardNo2Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.CardNo2Field, value) != true))
                {
                    this.CardNo2Field = value;
                    this.RaisePropertyChanged("CardNo2");
                }
            }
        }

        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CardNo3
        {
            get
            {
                return this.CardNo3Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.CardNo3Field, value) != true))
                {
                    this.CardNo3Field = value;
                    this.RaisePropertyChanged("CardNo3");
                }
            }
        }

        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CardNo4
        {
            get
            {
                return this.CardNo4Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.CardNo4Field, value) != true))
                {
                    this.CardNo4Field = value;
                    this.RaisePropertyChanged("CardNo4");
                }
            }
        }

        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CardNo_Ast
        {
            get
            {
                return this.CardNo_AstField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CardNo_AstField, value) != true))
                {
                    this.CardNo_AstField = value;
                    this.RaisePropertyChanged("CardNo_Ast");
                }
            }
        }

        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int CardStatus
        {
            get
            {
                return this.CardStatusField;
            }
            set
            {
                if ((this.CardStatusField.Equals(value) != true))
                {
                    this.CardStatusField = value;
                    this.RaisePropertyChanged("CardStatus");
                }
            }
        }

        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ClientField1
        {
            get
            {
                return this.ClientField1Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.ClientField1Field, value) != true))
                {
                    this.ClientField1Field = value;
                    this.RaisePropertyChanged("ClientField1");
                }
            }
        }

        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ExpMonth
        {
            get
            {
                return this.ExpMonthField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ExpMonthField, value) != true))
                {
                    this.ExpMonthField = value;
                    this.RaisePropertyChanged("ExpMonth");
                }
            }
        }

        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ExpYear
        {
            get
            {
                return this.ExpYearField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ExpYearField, value) != true))
                {
                    this.ExpYearField = value;
                    this.RaisePropertyChanged("ExpYear");
                }
            }
        }

        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Expire
        {
            get
            {
                return this.ExpireField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ExpireField, value) != true))
                {
                    this.ExpireField = value;
                    this.RaisePropertyChanged("Expire");
                }
            }
        }

        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SecurityCode
        {
            get
            {
                return this.SecurityCodeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SecurityCodeField, value) != true))
                {
                    this.SecurityCodeField = value;
                    this.RaisePropertyChanged("SecurityCode");
                }
            }
        }

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
