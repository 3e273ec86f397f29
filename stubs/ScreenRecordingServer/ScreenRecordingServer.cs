// Stand-in for the ScreenRecordingServer service, which is not part of this code base and cannot be had here.
// It hosts the same contract over basicHttpBinding and answers from what its callers sent it.
namespace ScreenRecordingServer {
    using System;
    using System.Collections.Concurrent;
    using System.Configuration;
    using System.ServiceModel;
    using System.Threading;
    using ClientRecorder.ScreenRecorderService;
    using ScreenRecordingComm;

    [ServiceContract(Name="ScreenRecordingServer", Namespace="http://www.talrato.com/ScreenRecordingServer/", SessionMode=SessionMode.NotAllowed)]
    public interface IScreenRecordingServer {
        [OperationContract]
        bool ServiceRequiresSecureTransport();

        [OperationContract]
        void RegisterHostToClient(string employeeID, string pin);

        [OperationContract]
        ScreenRecordingSettings GetSettingsForEmployee(string employeeID, string pin);

        [OperationContract(IsOneWay=true)]
        void UnRegisterClient(string employeeID);

        [OperationContract]
        void SendMessageToServer(CommsInfo Message);

        [OperationContract(IsOneWay=true)]
        void SendCallMessageToServer(CallInfo Message);

        [OperationContract(IsOneWay=true)]
        void SendPCIStateToServer(Guid recordingGuid, StateTypes stateType);

        [OperationContract]
        void SendTextMessageToServer(TextInfo Message);

        [OperationContract]
        int CheckWithServer(string employeeID, bool keepAlive);

        [OperationContract]
        bool IsServerConnected();
    }

    [ServiceBehavior(InstanceContextMode=InstanceContextMode.Single, ConcurrencyMode=ConcurrencyMode.Multiple)]
    public class ScreenRecordingService : IScreenRecordingServer {
        public readonly ConcurrentDictionary<string, string> RegisteredEmployees = new ConcurrentDictionary<string, string>();
        public readonly ConcurrentQueue<object> Messages = new ConcurrentQueue<object>();
        public readonly ConcurrentDictionary<Guid, StateTypes> PCIStates = new ConcurrentDictionary<Guid, StateTypes>();

        public bool ServiceRequiresSecureTransport() {
            return OperationContext.Current.EndpointDispatcher.EndpointAddress.Uri.Scheme == Uri.UriSchemeHttps;
        }

        public void RegisterHostToClient(string employeeID, string pin) {
            RegisteredEmployees[employeeID] = pin;
            Console.WriteLine("RegisterHostToClient: " + employeeID);
        }

        public ScreenRecordingSettings GetSettingsForEmployee(string employeeID, string pin) {
            string registeredPin;
            return RegisteredEmployees.TryGetValue(employeeID, out registeredPin) && registeredPin == pin ? new ScreenRecordingSettings() : null;
        }

        public void UnRegisterClient(string employeeID) {
            string pin;
            RegisteredEmployees.TryRemove(employeeID, out pin);
            Console.WriteLine("UnRegisterClient: " + employeeID);
        }

        public void SendMessageToServer(CommsInfo Message) {
            Arrived(Message);
        }

        public void SendCallMessageToServer(CallInfo Message) {
            Arrived(Message);
        }

        public void SendTextMessageToServer(TextInfo Message) {
            Arrived(Message);
        }

        public void SendPCIStateToServer(Guid recordingGuid, StateTypes stateType) {
            PCIStates[recordingGuid] = stateType;
            Console.WriteLine("SendPCIStateToServer: recording " + recordingGuid + " " + stateType);
        }

        public int CheckWithServer(string employeeID, bool keepAlive) {
            return RegisteredEmployees.ContainsKey(employeeID) ? 1 : 0;
        }

        public bool IsServerConnected() {
            return true;
        }

        private void Arrived(object message) {
            Messages.Enqueue(message);
            Console.WriteLine("Message arrived: " + message.GetType().Name);
        }

        /// <summary>
        /// Opens a host of this service on the given address.
        /// </summary>
        public ServiceHost Open(string address) {
            var uri = new Uri(address);
            var host = new ServiceHost(this);
            host.AddServiceEndpoint(typeof(IScreenRecordingServer),
                                    new BasicHttpBinding(uri.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None),
                                    uri);
            host.Open();
            return host;
        }

        private static void Main(string[] args) {
            string address = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Address"];
            new ScreenRecordingService().Open(address);
            Console.WriteLine("ScreenRecordingServer stand-in listening on " + address + " until stopped (Ctrl+C)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
