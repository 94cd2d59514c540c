using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design.Serialization;
using System.Runtime.CompilerServices;
using System.Management;
using System.ComponentModel.Design;
using System.Collections.Generic;

namespace Lanlafen.Orm.Licensing.Service
{
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "HardwareLicenseInfo", Namespace = "http://vendor.example/Licensing/v3")]
    [LicenseProviderAttribute(typeof(LicenseProviders.LicenseProvider))]
    internal partial class HardwareLicenseInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [OptionalFieldAttribute()]
        private string HardwareLicenseField;
        
        [OptionalFieldAttribute()]
        private string ErrorTextField;

        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;

        [BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get {
                return this.extensionDataField;
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        internal string HardwareLicense
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get {
                return this.HardwareLicenseField;
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set {
                if ((object.ReferenceEquals(this.HardwareLicenseField, value) != true)) {
                    this.HardwareLicenseField = value;
                    this.RaisePropertyChanged("HardwareLicense");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        internal string ErrorText
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get {
                return this.ErrorTextField;
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set {
                if ((object.ReferenceEquals(this.ErrorTextField, value) != true)) {
                    this.ErrorTextField = value;
                    this.RaisePropertyChanged("ErrorText");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            [MethodImpl (MethodImplOptions.NoInlining)]
            add {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    System.ComponentModel.PropertyChangedEventHandler value2 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, value2, handler2);
                } while ((handler != handler2));
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    System.ComponentModel.PropertyChangedEventHandler value2 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, value2, handler2);
                } while ((handler != handler2));
            }
        }
        
        [MethodImpl (MethodImplOptions.NoInlining)]
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public HardwareLicenseInfo() {
            Type licensedType;
            licensedType = typeof(HardwareLicenseInfo);
            LicenseManager.Validate(licensedType);
            App.Startup.Bootstrapper.Initialize();
            InitializeInstance(this);
        }
    }
    
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "ValidationResult", Namespace = "http://vendor.example/Licensing/v3")]
    [LicenseProviderAttribute(typeof(LicenseProviders.LicenseProvider))]
    internal partial class ValidationResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool IsValidField;
        
        [OptionalFieldAttribute()]
        private string LatestVersionField;
        
        [OptionalFieldAttribute()]
        private string ErrorTextField;

        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;

        [BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get {
                return this.extensionDataField;
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true)]
        internal bool IsValid
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get {
                return this.IsValidField;
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set {
                if ((this.IsValidField.Equals(value) != true)) {
                    this.IsValidField = value;
                    this.RaisePropertyChanged("IsValid");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        internal string LatestVersion
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get {
                return this.LatestVersionField;
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set {
                if ((object.ReferenceEquals(this.LatestVersionField, value) != true)) {
                    this.LatestVersionField = value;
                    this.RaisePropertyChanged("LatestVersion");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        internal string ErrorText
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get {
                return this.ErrorTextField;
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set {
                if ((object.ReferenceEquals(this.ErrorTextField, value) != true)) {
                    this.ErrorTextField = value;
                    this.RaisePropertyChanged("ErrorText");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            [MethodImpl (MethodImplOptions.NoInlining)]
            add {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    System.ComponentModel.PropertyChangedEventHandler value2 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, value2, handler2);
                } while ((handler != handler2));
            }
            [MethodImpl (MethodImplOptions.NoInlining)]
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    System.ComponentModel.PropertyChangedEventHandler value2 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, value2, handler2);
                } while ((handler != handler2));
            }
        }
        
        [MethodImpl (MethodImplOptions.NoInlining)]
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public ValidationResult() {
            Type licensedType;
            licensedType = typeof(ValidationResult);
            LicenseManager.Validate(licensedType);
            App.Startup.Bootstrapper.Initialize();
            InitializeInstance(this);
        }
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [LicenseProviderAttribute(typeof(LicenseProviders.LicenseProvider))]
    internal partial class GetHardwareLicenseRequest
    {
        
        [MessageBodyMemberAttribute(Name="GetHardwareLicense", Namespace="http://vendor.example/Licensing/v3", Order=0)]
        public Lanlafen.Orm.Licensing.Service.GetHardwareLicenseRequestBody Body;
        
        [MethodImpl (MethodImplOptions.NoInlining)]
        public GetHardwareLicenseRequest() {
            Type licensedType;
            licensedType = typeof(GetHardwareLicenseRequest);
            LicenseManager.Validate(licensedType);
            App.Startup.Bootstrapper.Initialize();
            InitializeInstance(this);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public GetHardwareLicenseRequest(Lanlafen.Orm.Licensing.Service.GetHardwareLicenseRequestBody Body) {
            Type licensedType;
            licensedType = typeof(GetHardwareLicenseRequest);
            LicenseManager.Validate(licensedType);
            App.Startup.Bootstrapper.Initialize();
            InitializeInstance(this);
            this.Body = Body;
        }
    }
}
