namespace ClientRecorder.ScreenRecorderService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StateTypes", Namespace="http://schemas.datacontract.org/2004/07/BL")]
    public enum StateTypes {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Paused = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Resumed = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.talrato.com/ScreenRecordingServer/", ConfigurationName="ScreenRecorderService.ScreenRecordingServer", SessionMode=System.ServiceModel.SessionMode.NotAllowed)]
    public interface ScreenRecordingServer {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/ServiceRequires" +
            "SecureTransport", ReplyAction="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/ServiceRequires" +
            "SecureTransportResponse")]
        bool ServiceRequiresSecureTransport();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/ServiceRequires" +
            "SecureTransport", ReplyAction="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/ServiceRequires" +
            "SecureTransportResponse")]
        System.IAsyncResult BeginServiceRequiresSecureTransport(System.AsyncCallback callback, object asyncState);
        
        bool EndServiceRequiresSecureTransport(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/RegisterHostToC" +
            "lient", ReplyAction="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/RegisterHostToC" +
            "lientResponse")]
        void RegisterHostToClient(string employeeID, string pin);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/RegisterHostToC" +
            "lient", ReplyAction="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/RegisterHostToC" +
            "lientResponse")]
        System.IAsyncResult BeginRegisterHostToClient(string employeeID, string pin, System.AsyncCallback callback, object asyncState);
        
        void EndRegisterHostToClient(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/GetSetting" +
            "sForEmployee", ReplyAction="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/GetSetting" +
            "sForEmployeeResponse")]
        ScreenRecordingComm.ScreenRecordingSettings GetSettingsForEmployee(string employeeID, string pin);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/GetSetting" +
            "sForEmployee", ReplyAction="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/GetSetting" +
            "sForEmployeeResponse")]
        System.IAsyncResult BeginGetSettingsForEmployee(string employeeID, string pin, System.AsyncCallback callback, object asyncState);
        
        ScreenRecordingComm.ScreenRecordingSettings EndGetSettingsForEmployee(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/UnRegister" +
            "Client")]
        void UnRegisterClient(string employeeID);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/UnRegister" +
            "Client")]
        System.IAsyncResult BeginUnRegisterClient(string employeeID, System.AsyncCallback callback, object asyncState);
        
        void EndUnRegisterClient(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/SendMessag" +
            "eToServer", ReplyAction="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/SendMessag" +
            "eToServerResponse")]
        void SendMessageToServer(ScreenRecordingComm.CommsInfo Message);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/SendMessag" +
            "eToServer", ReplyAction="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/SendMessag" +
            "eToServerResponse")]
        System.IAsyncResult BeginSendMessageToServer(ScreenRecordingComm.CommsInfo Message, System.AsyncCallback callback, object asyncState);
        
        void EndSendMessageToServer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/SendCallMe" +
            "ssageToServer")]
        void SendCallMessageToServer(ScreenRecordingComm.CallInfo Message);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/SendCallMe" +
            "ssageToServer")]
        System.IAsyncResult BeginSendCallMessageToServer(ScreenRecordingComm.CallInfo Message, System.AsyncCallback callback, object asyncState);
        
        void EndSendCallMessageToServer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/SendPCIState" +
            "ToServer")]
        void SendPCIStateToServer(System.Guid recordingGuid, StateTypes stateType);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/SendPCIState" +
            "ToServer")]
        System.IAsyncResult BeginSendPCIStateToServer(System.Guid recordingGuid, StateTypes stateType, System.AsyncCallback callback, object asyncState);
        
        void EndSendPCIStateToServer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/SendTextMess" +
            "ageToServer", ReplyAction="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/SendTextMess" +
            "ageToServerResponse")]
        void SendTextMessageToServer(ScreenRecordingComm.TextInfo Message);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/SendTextMess" +
            "ageToServer", ReplyAction="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/SendTextMess" +
            "ageToServerResponse")]
        System.IAsyncResult BeginSendTextMessageToServer(ScreenRecordingComm.TextInfo Message, System.AsyncCallback callback, object asyncState);
        
        void EndSendTextMessageToServer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/CheckWithSe" +
            "rver", ReplyAction="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/CheckWithSe" +
            "rverResponse")]
        int CheckWithServer(string employeeID, bool keepAlive);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/CheckWithSe" +
            "rver", ReplyAction="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/CheckWithSe" +
            "rverResponse")]
        System.IAsyncResult BeginCheckWithServer(string employeeID, bool keepAlive, System.AsyncCallback callback, object asyncState);
        
        int EndCheckWithServer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/IsServerC" +
            "onnected", ReplyAction="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/IsServerC" +
            "onnectedResponse")]
        bool IsServerConnected();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/IsServerC" +
            "onnected", ReplyAction="http://www.talrato.com/ScreenRecordingServer/ScreenRecordingServer/IsServerC" +
            "onnectedResponse")]
        System.IAsyncResult BeginIsServerConnected(System.AsyncCallback callback, object asyncState);
        
        bool EndIsServerConnected(System.IAsyncResult result);
    }
}
