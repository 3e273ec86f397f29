namespace ClientRecorder.ScreenRecorderService {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ScreenRecordingServerClient : System.ServiceModel.ClientBase<ClientRecorder.ScreenRecorderService.ScreenRecordingServer>, ClientRecorder.ScreenRecorderService.ScreenRecordingServer {
        
        private BeginOperationDelegate onBeginServiceRequiresSecureTransportDelegate;
        
        private EndOperationDelegate onEndServiceRequiresSecureTransportDelegate;
        
        private System.Threading.SendOrPostCallback onServiceRequiresSecureTransportCompletedDelegate;
        
        private BeginOperationDelegate onBeginRegisterHostToClientDelegate;
        
        private EndOperationDelegate onEndRegisterHostToClientDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterHostToClientCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSettingsForEmployeeDelegate;
        
        private EndOperationDelegate onEndGetSettingsForEmployeeDelegate;
        
        private System.Threading.SendOrPostCallback onGetSettingsForEmployeeCompletedDelegate;
        
        private BeginOperationDelegate onBeginUnRegisterClientDelegate;
        
        private EndOperationDelegate onEndUnRegisterClientDelegate;
        
        private System.Threading.SendOrPostCallback onUnRegisterClientCompletedDelegate;
        
        private BeginOperationDelegate onBeginSendMessageToServerDelegate;
        
        private EndOperationDelegate onEndSendMessageToServerDelegate;
        
        private System.Threading.SendOrPostCallback onSendMessageToServerCompletedDelegate;
        
        private BeginOperationDelegate onBeginSendCallMessageToServerDelegate;
        
        private EndOperationDelegate onEndSendCallMessageToServerDelegate;
        
        private System.Threading.SendOrPostCallback onSendCallMessageToServerCompletedDelegate;
        
        private BeginOperationDelegate onBeginSendPCIStateToServerDelegate;
        
        private EndOperationDelegate onEndSendPCIStateToServerDelegate;
        
        private System.Threading.SendOrPostCallback onSendPCIStateToServerCompletedDelegate;
        
        private BeginOperationDelegate onBeginSendTextMessageToServerDelegate;
        
        private EndOperationDelegate onEndSendTextMessageToServerDelegate;
        
        private System.Threading.SendOrPostCallback onSendTextMessageToServerCompletedDelegate;
        
        private BeginOperationDelegate onBeginCheckWithServerDelegate;
        
        private EndOperationDelegate onEndCheckWithServerDelegate;
        
        private System.Threading.SendOrPostCallback onCheckWithServerCompletedDelegate;
        
        private BeginOperationDelegate onBeginIsServerConnectedDelegate;
        
        private EndOperationDelegate onEndIsServerConnectedDelegate;
        
        private System.Threading.SendOrPostCallback onIsServerConnectedCompletedDelegate;
        
        public ScreenRecordingServerClient() {
        }
        
        public ScreenRecordingServerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ScreenRecordingServerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ScreenRecordingServerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ScreenRecordingServerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<ServiceRequiresSecureTransportCompletedEventArgs> ServiceRequiresSecureTransportCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RegisterHostToClientCompleted;
        
        public event System.EventHandler<GetSettingsForEmployeeCompletedEventArgs> GetSettingsForEmployeeCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UnRegisterClientCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendMessageToServerCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendCallMessageToServerCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendPCIStateToServerCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendTextMessageToServerCompleted;
        
        public event System.EventHandler<CheckWithServerCompletedEventArgs> CheckWithServerCompleted;
        
        public event System.EventHandler<IsServerConnectedCompletedEventArgs> IsServerConnectedCompleted;
        
        public bool ServiceRequiresSecureTransport() {
            return base.Channel.ServiceRequiresSecureTransport();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginServiceRequiresSecureTransport(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginServiceRequiresSecureTransport(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndServiceRequiresSecureTransport(System.IAsyncResult result) {
            return base.Channel.EndServiceRequiresSecureTransport(result);
        }
        
        private System.IAsyncResult OnBeginServiceRequiresSecureTransport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginServiceRequiresSecureTransport(callback, asyncState);
        }
        
        private object[] OnEndServiceRequiresSecureTransport(System.IAsyncResult result) {
            bool retVal = this.EndServiceRequiresSecureTransport(result);
            return new object[] {
                    retVal};
        }
        
        private void OnServiceRequiresSecureTransportCompleted(object state) {
            if ((this.ServiceRequiresSecureTransportCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ServiceRequiresSecureTransportCompleted(this, new ServiceRequiresSecureTransportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ServiceRequiresSecureTransportAsync() {
            this.ServiceRequiresSecureTransportAsync(null);
        }
        
        public void ServiceRequiresSecureTransportAsync(object userState) {
            if ((this.onBeginServiceRequiresSecureTransportDelegate == null)) {
                this.onBeginServiceRequiresSecureTransportDelegate = new BeginOperationDelegate(this.OnBeginServiceRequiresSecureTransport);
            }
            if ((this.onEndServiceRequiresSecureTransportDelegate == null)) {
                this.onEndServiceRequiresSecureTransportDelegate = new EndOperationDelegate(this.OnEndServiceRequiresSecureTransport);
            }
            if ((this.onServiceRequiresSecureTransportCompletedDelegate == null)) {
                this.onServiceRequiresSecureTransportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnServiceRequiresSecureTransportCompleted);
            }
            base.InvokeAsync(this.onBeginServiceRequiresSecureTransportDelegate, null, this.onEndServiceRequiresSecureTransportDelegate, this.onServiceRequiresSecureTransportCompletedDelegate, userState);
        }
        
        public void RegisterHostToClient(string employeeID, string pin) {
            base.Channel.RegisterHostToClient(employeeID, pin);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterHostToClient(string employeeID, string pin, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterHostToClient(employeeID, pin, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRegisterHostToClient(System.IAsyncResult result) {
            base.Channel.EndRegisterHostToClient(result);
        }
        
        private System.IAsyncResult OnBeginRegisterHostToClient(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string employeeID = ((string)(inValues[0]));
            string pin = ((string)(inValues[1]));
            return this.BeginRegisterHostToClient(employeeID, pin, callback, asyncState);
        }
        
        private object[] OnEndRegisterHostToClient(System.IAsyncResult result) {
            this.EndRegisterHostToClient(result);
            return null;
        }
        
        private void OnRegisterHostToClientCompleted(object state) {
            if ((this.RegisterHostToClientCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RegisterHostToClientCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterHostToClientAsync(string employeeID, string pin) {
            this.RegisterHostToClientAsync(employeeID, pin, null);
        }
        
        public void RegisterHostToClientAsync(string employeeID, string pin, object userState) {
            if ((this.onBeginRegisterHostToClientDelegate == null)) {
                this.onBeginRegisterHostToClientDelegate = new BeginOperationDelegate(this.OnBeginRegisterHostToClient);
            }
            if ((this.onEndRegisterHostToClientDelegate == null)) {
                this.onEndRegisterHostToClientDelegate = new EndOperationDelegate(this.OnEndRegisterHostToClient);
            }
            if ((this.onRegisterHostToClientCompletedDelegate == null)) {
                this.onRegisterHostToClientCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterHostToClientCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterHostToClientDelegate, new object[] {
                        employeeID,
                        pin}, this.onEndRegisterHostToClientDelegate, this.onRegisterHostToClientCompletedDelegate, userState);
        }
        
        public ScreenRecordingComm.ScreenRecordingSettings GetSettingsForEmployee(string employeeID, string pin) {
            return base.Channel.GetSettingsForEmployee(employeeID, pin);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSettingsForEmployee(string employeeID, string pin, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSettingsForEmployee(employeeID, pin, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ScreenRecordingComm.ScreenRecordingSettings EndGetSettingsForEmployee(System.IAsyncResult result) {
            return base.Channel.EndGetSettingsForEmployee(result);
        }
        
        private System.IAsyncResult OnBeginGetSettingsForEmployee(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string employeeID = ((string)(inValues[0]));
            string pin = ((string)(inValues[1]));
            return this.BeginGetSettingsForEmployee(employeeID, pin, callback, asyncState);
        }
        
        private object[] OnEndGetSettingsForEmployee(System.IAsyncResult result) {
            ScreenRecordingComm.ScreenRecordingSettings retVal = this.EndGetSettingsForEmployee(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSettingsForEmployeeCompleted(object state) {
            if ((this.GetSettingsForEmployeeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSettingsForEmployeeCompleted(this, new GetSettingsForEmployeeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSettingsForEmployeeAsync(string employeeID, string pin) {
            this.GetSettingsForEmployeeAsync(employeeID, pin, null);
        }
        
        public void GetSettingsForEmployeeAsync(string employeeID, string pin, object userState) {
            if ((this.onBeginGetSettingsForEmployeeDelegate == null)) {
                this.onBeginGetSettingsForEmployeeDelegate = new BeginOperationDelegate(this.OnBeginGetSettingsForEmployee);
            }
            if ((this.onEndGetSettingsForEmployeeDelegate == null)) {
                this.onEndGetSettingsForEmployeeDelegate = new EndOperationDelegate(this.OnEndGetSettingsForEmployee);
            }
            if ((this.onGetSettingsForEmployeeCompletedDelegate == null)) {
                this.onGetSettingsForEmployeeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSettingsForEmployeeCompleted);
            }
            base.InvokeAsync(this.onBeginGetSettingsForEmployeeDelegate, new object[] {
                        employeeID,
                        pin}, this.onEndGetSettingsForEmployeeDelegate, this.onGetSettingsForEmployeeCompletedDelegate, userState);
        }
        
        public void UnRegisterClient(string employeeID) {
            base.Channel.UnRegisterClient(employeeID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUnRegisterClient(string employeeID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUnRegisterClient(employeeID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUnRegisterClient(System.IAsyncResult result) {
            base.Channel.EndUnRegisterClient(result);
        }
        
        private System.IAsyncResult OnBeginUnRegisterClient(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string employeeID = ((string)(inValues[0]));
            return this.BeginUnRegisterClient(employeeID, callback, asyncState);
        }
        
        private object[] OnEndUnRegisterClient(System.IAsyncResult result) {
            this.EndUnRegisterClient(result);
            return null;
        }
        
        private void OnUnRegisterClientCompleted(object state) {
            if ((this.UnRegisterClientCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UnRegisterClientCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UnRegisterClientAsync(string employeeID) {
            this.UnRegisterClientAsync(employeeID, null);
        }
        
        public void UnRegisterClientAsync(string employeeID, object userState) {
            if ((this.onBeginUnRegisterClientDelegate == null)) {
                this.onBeginUnRegisterClientDelegate = new BeginOperationDelegate(this.OnBeginUnRegisterClient);
            }
            if ((this.onEndUnRegisterClientDelegate == null)) {
                this.onEndUnRegisterClientDelegate = new EndOperationDelegate(this.OnEndUnRegisterClient);
            }
            if ((this.onUnRegisterClientCompletedDelegate == null)) {
                this.onUnRegisterClientCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUnRegisterClientCompleted);
            }
            base.InvokeAsync(this.onBeginUnRegisterClientDelegate, new object[] {
                        employeeID}, this.onEndUnRegisterClientDelegate, this.onUnRegisterClientCompletedDelegate, userState);
        }
        
        public void SendMessageToServer(ScreenRecordingComm.CommsInfo Message) {
            base.Channel.SendMessageToServer(Message);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendMessageToServer(ScreenRecordingComm.CommsInfo Message, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendMessageToServer(Message, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSendMessageToServer(System.IAsyncResult result) {
            base.Channel.EndSendMessageToServer(result);
        }
        
        private System.IAsyncResult OnBeginSendMessageToServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScreenRecordingComm.CommsInfo Message = ((ScreenRecordingComm.CommsInfo)(inValues[0]));
            return this.BeginSendMessageToServer(Message, callback, asyncState);
        }
        
        private object[] OnEndSendMessageToServer(System.IAsyncResult result) {
            this.EndSendMessageToServer(result);
            return null;
        }
        
        private void OnSendMessageToServerCompleted(object state) {
            if ((this.SendMessageToServerCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SendMessageToServerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendMessageToServerAsync(ScreenRecordingComm.CommsInfo Message) {
            this.SendMessageToServerAsync(Message, null);
        }
        
        public void SendMessageToServerAsync(ScreenRecordingComm.CommsInfo Message, object userState) {
            if ((this.onBeginSendMessageToServerDelegate == null)) {
                this.onBeginSendMessageToServerDelegate = new BeginOperationDelegate(this.OnBeginSendMessageToServer);
            }
            if ((this.onEndSendMessageToServerDelegate == null)) {
                this.onEndSendMessageToServerDelegate = new EndOperationDelegate(this.OnEndSendMessageToServer);
            }
            if ((this.onSendMessageToServerCompletedDelegate == null)) {
                this.onSendMessageToServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendMessageToServerCompleted);
            }
            base.InvokeAsync(this.onBeginSendMessageToServerDelegate, new object[] {
                        Message}, this.onEndSendMessageToServerDelegate, this.onSendMessageToServerCompletedDelegate, userState);
        }
        
        public void SendCallMessageToServer(ScreenRecordingComm.CallInfo Message) {
            base.Channel.SendCallMessageToServer(Message);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendCallMessageToServer(ScreenRecordingComm.CallInfo Message, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendCallMessageToServer(Message, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSendCallMessageToServer(System.IAsyncResult result) {
            base.Channel.EndSendCallMessageToServer(result);
        }
        
        private System.IAsyncResult OnBeginSendCallMessageToServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScreenRecordingComm.CallInfo Message = ((ScreenRecordingComm.CallInfo)(inValues[0]));
            return this.BeginSendCallMessageToServer(Message, callback, asyncState);
        }
        
        private object[] OnEndSendCallMessageToServer(System.IAsyncResult result) {
            this.EndSendCallMessageToServer(result);
            return null;
        }
        
        private void OnSendCallMessageToServerCompleted(object state) {
            if ((this.SendCallMessageToServerCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SendCallMessageToServerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendCallMessageToServerAsync(ScreenRecordingComm.CallInfo Message) {
            this.SendCallMessageToServerAsync(Message, null);
        }
        
        public void SendCallMessageToServerAsync(ScreenRecordingComm.CallInfo Message, object userState) {
            if ((this.onBeginSendCallMessageToServerDelegate == null)) {
                this.onBeginSendCallMessageToServerDelegate = new BeginOperationDelegate(this.OnBeginSendCallMessageToServer);
            }
            if ((this.onEndSendCallMessageToServerDelegate == null)) {
                this.onEndSendCallMessageToServerDelegate = new EndOperationDelegate(this.OnEndSendCallMessageToServer);
            }
            if ((this.onSendCallMessageToServerCompletedDelegate == null)) {
                this.onSendCallMessageToServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendCallMessageToServerCompleted);
            }
            base.InvokeAsync(this.onBeginSendCallMessageToServerDelegate, new object[] {
                        Message}, this.onEndSendCallMessageToServerDelegate, this.onSendCallMessageToServerCompletedDelegate, userState);
        }
        
        public void SendPCIStateToServer(System.Guid recordingGuid, StateTypes stateType) {
            base.Channel.SendPCIStateToServer(recordingGuid, stateType);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendPCIStateToServer(System.Guid recordingGuid, StateTypes stateType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendPCIStateToServer(recordingGuid, stateType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSendPCIStateToServer(System.IAsyncResult result) {
            base.Channel.EndSendPCIStateToServer(result);
        }
        
        private System.IAsyncResult OnBeginSendPCIStateToServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid recordingGuid = ((System.Guid)(inValues[0]));
            StateTypes stateType = ((StateTypes)(inValues[1]));
            return this.BeginSendPCIStateToServer(recordingGuid, stateType, callback, asyncState);
        }
        
        private object[] OnEndSendPCIStateToServer(System.IAsyncResult result) {
            this.EndSendPCIStateToServer(result);
            return null;
        }
        
        private void OnSendPCIStateToServerCompleted(object state) {
            if ((this.SendPCIStateToServerCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SendPCIStateToServerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendPCIStateToServerAsync(System.Guid recordingGuid, StateTypes stateType) {
            this.SendPCIStateToServerAsync(recordingGuid, stateType, null);
        }
        
        public void SendPCIStateToServerAsync(System.Guid recordingGuid, StateTypes stateType, object userState) {
            if ((this.onBeginSendPCIStateToServerDelegate == null)) {
                this.onBeginSendPCIStateToServerDelegate = new BeginOperationDelegate(this.OnBeginSendPCIStateToServer);
            }
            if ((this.onEndSendPCIStateToServerDelegate == null)) {
                this.onEndSendPCIStateToServerDelegate = new EndOperationDelegate(this.OnEndSendPCIStateToServer);
            }
            if ((this.onSendPCIStateToServerCompletedDelegate == null)) {
                this.onSendPCIStateToServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendPCIStateToServerCompleted);
            }
            base.InvokeAsync(this.onBeginSendPCIStateToServerDelegate, new object[] {
                        recordingGuid,
                        stateType}, this.onEndSendPCIStateToServerDelegate, this.onSendPCIStateToServerCompletedDelegate, userState);
        }
        
        public void SendTextMessageToServer(ScreenRecordingComm.TextInfo Message) {
            base.Channel.SendTextMessageToServer(Message);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendTextMessageToServer(ScreenRecordingComm.TextInfo Message, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendTextMessageToServer(Message, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSendTextMessageToServer(System.IAsyncResult result) {
            base.Channel.EndSendTextMessageToServer(result);
        }
        
        private System.IAsyncResult OnBeginSendTextMessageToServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScreenRecordingComm.TextInfo Message = ((ScreenRecordingComm.TextInfo)(inValues[0]));
            return this.BeginSendTextMessageToServer(Message, callback, asyncState);
        }
        
        private object[] OnEndSendTextMessageToServer(System.IAsyncResult result) {
            this.EndSendTextMessageToServer(result);
            return null;
        }
        
        private void OnSendTextMessageToServerCompleted(object state) {
            if ((this.SendTextMessageToServerCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SendTextMessageToServerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendTextMessageToServerAsync(ScreenRecordingComm.TextInfo Message) {
            this.SendTextMessageToServerAsync(Message, null);
        }
        
        public void SendTextMessageToServerAsync(ScreenRecordingComm.TextInfo Message, object userState) {
            if ((this.onBeginSendTextMessageToServerDelegate == null)) {
                this.onBeginSendTextMessageToServerDelegate = new BeginOperationDelegate(this.OnBeginSendTextMessageToServer);
            }
            if ((this.onEndSendTextMessageToServerDelegate == null)) {
                this.onEndSendTextMessageToServerDelegate = new EndOperationDelegate(this.OnEndSendTextMessageToServer);
            }
            if ((this.onSendTextMessageToServerCompletedDelegate == null)) {
                this.onSendTextMessageToServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendTextMessageToServerCompleted);
            }
            base.InvokeAsync(this.onBeginSendTextMessageToServerDelegate, new object[] {
                        Message}, this.onEndSendTextMessageToServerDelegate, this.onSendTextMessageToServerCompletedDelegate, userState);
        }
        
        public int CheckWithServer(string employeeID, bool keepAlive) {
            return base.Channel.CheckWithServer(employeeID, keepAlive);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckWithServer(string employeeID, bool keepAlive, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckWithServer(employeeID, keepAlive, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCheckWithServer(System.IAsyncResult result) {
            return base.Channel.EndCheckWithServer(result);
        }
        
        private System.IAsyncResult OnBeginCheckWithServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string employeeID = ((string)(inValues[0]));
            bool keepAlive = ((bool)(inValues[1]));
            return this.BeginCheckWithServer(employeeID, keepAlive, callback, asyncState);
        }
        
        private object[] OnEndCheckWithServer(System.IAsyncResult result) {
            int retVal = this.EndCheckWithServer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCheckWithServerCompleted(object state) {
            if ((this.CheckWithServerCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CheckWithServerCompleted(this, new CheckWithServerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CheckWithServerAsync(string employeeID, bool keepAlive) {
            this.CheckWithServerAsync(employeeID, keepAlive, null);
        }
        
        public void CheckWithServerAsync(string employeeID, bool keepAlive, object userState) {
            if ((this.onBeginCheckWithServerDelegate == null)) {
                this.onBeginCheckWithServerDelegate = new BeginOperationDelegate(this.OnBeginCheckWithServer);
            }
            if ((this.onEndCheckWithServerDelegate == null)) {
                this.onEndCheckWithServerDelegate = new EndOperationDelegate(this.OnEndCheckWithServer);
            }
            if ((this.onCheckWithServerCompletedDelegate == null)) {
                this.onCheckWithServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckWithServerCompleted);
            }
            base.InvokeAsync(this.onBeginCheckWithServerDelegate, new object[] {
                        employeeID,
                        keepAlive}, this.onEndCheckWithServerDelegate, this.onCheckWithServerCompletedDelegate, userState);
        }
        
        public bool IsServerConnected() {
            return base.Channel.IsServerConnected();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsServerConnected(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsServerConnected(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndIsServerConnected(System.IAsyncResult result) {
            return base.Channel.EndIsServerConnected(result);
        }
        
        private System.IAsyncResult OnBeginIsServerConnected(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginIsServerConnected(callback, asyncState);
        }
        
        private object[] OnEndIsServerConnected(System.IAsyncResult result) {
            bool retVal = this.EndIsServerConnected(result);
            return new object[] {
                    retVal};
        }
        
        private void OnIsServerConnectedCompleted(object state) {
            if ((this.IsServerConnectedCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.IsServerConnectedCompleted(this, new IsServerConnectedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void IsServerConnectedAsync() {
            this.IsServerConnectedAsync(null);
        }
        
        public void IsServerConnectedAsync(object userState) {
            if ((this.onBeginIsServerConnectedDelegate == null)) {
                this.onBeginIsServerConnectedDelegate = new BeginOperationDelegate(this.OnBeginIsServerConnected);
            }
            if ((this.onEndIsServerConnectedDelegate == null)) {
                this.onEndIsServerConnectedDelegate = new EndOperationDelegate(this.OnEndIsServerConnected);
            }
            if ((this.onIsServerConnectedCompletedDelegate == null)) {
                this.onIsServerConnectedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsServerConnectedCompleted);
            }
            base.InvokeAsync(this.onBeginIsServerConnectedDelegate, null, this.onEndIsServerConnectedDelegate, this.onIsServerConnectedCompletedDelegate, userState);
        }
    }
}
