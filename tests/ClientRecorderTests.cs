/*
 * Hosts a ScreenRecordingService in-process on a fresh loopback HTTP port for each test and drives
 * it through the generated client. The tests check both the client's answers and the service's
 * public Messages and PCIStates collections. xUnit builds a new instance for every test, so the
 * constructor opens a new host and client, and Dispose tears both down afterwards. WaitUntil polls
 * for the effects of one-way calls, and Completed turns the event-based asynchronous calls into
 * blocking ones that return the completion arguments.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using ClientRecorder.ScreenRecorderService;
using ScreenRecordingComm;
using ScreenRecordingServer;
using Xunit;

namespace DevOpsTools.Tests
{
    public sealed class ClientRecorderTests : IDisposable
    {
        private readonly ScreenRecordingService _server = new ScreenRecordingService();
        private readonly ServiceHost _host;
        private readonly ScreenRecordingServerClient _client;

        public ClientRecorderTests()
        {
            // The address uses plain http, so Open adds an endpoint without transport security,
            // and ServiceRequiresSecureTransport then answers false.
            string address = "http://127.0.0.1:" + FreePort() + "/ScreenRecordingServer";
            _host = _server.Open(address);
            _client = new ScreenRecordingServerClient(new BasicHttpBinding(), new EndpointAddress(address));
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system pick an unused port. Reading it from LocalEndpoint
            // and then stopping the listener frees that port for the host to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>One-way calls return before the server has handled them.</summary>
        private static void WaitUntil(Func<bool> condition)
        {
            // Polls at most 100 times, 50 ms apart, so it waits about 5 seconds. A last check
            // after the loop fails the test if the condition still does not hold.
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(50);
            Assert.True(condition());
        }

        private static T Completed<T>(Action<EventHandler<T>> subscribe, Action call) where T : AsyncCompletedEventArgs
        {
            T args = null;
            using (var completed = new ManualResetEvent(false))
            {
                // The handler stores the completion arguments before it sets the event, so args is
                // filled in by the time WaitOne returns true. If no completion arrives within 30
                // seconds, the assertion fails the test.
                subscribe((sender, e) => { args = e; completed.Set(); });
                call();
                Assert.True(completed.WaitOne(TimeSpan.FromSeconds(30)));
            }
            return args;
        }

        [Fact]
        public void RegisterHost_ThenGetSettings()
        {
            _client.RegisterHostToClient("42", "1234");

            Assert.NotNull(_client.GetSettingsForEmployee("42", "1234"));
        }

        [Fact]
        public void ServerState()
        {
            _client.RegisterHostToClient("42", "1234");

            Assert.False(_client.ServiceRequiresSecureTransport());
            Assert.True(_client.IsServerConnected());
            Assert.Equal(1, _client.CheckWithServer("42", true));
        }

        [Fact]
        public void SendMessages()
        {
            _client.SendMessageToServer(new CommsInfo());
            _client.SendCallMessageToServer(new CallInfo());
            _client.SendTextMessageToServer(new TextInfo());

            WaitUntil(() => _server.Messages.Count == 3);
            // The names are sorted so the check does not depend on the order in which the three
            // messages reach the service.
            Assert.Equal(new[] { "CallInfo", "CommsInfo", "TextInfo" }, _server.Messages.Select(m => m.GetType().Name).OrderBy(n => n));
        }

        [Fact]
        public void SendPCIState_PauseThenResume()
        {
            var recording = Guid.NewGuid();

            _client.SendPCIStateToServer(recording, StateTypes.Paused);
            // The test waits for the key before it uses the indexer, which would throw
            // KeyNotFoundException if the one-way call had not been handled yet.
            WaitUntil(() => _server.PCIStates.ContainsKey(recording));
            Assert.Equal(StateTypes.Paused, _server.PCIStates[recording]);

            _client.SendPCIStateToServer(recording, StateTypes.Resumed);
            WaitUntil(() => _server.PCIStates[recording] == StateTypes.Resumed);
        }

        [Fact]
        public void UnRegisterClient_ForgetsTheEmployee()
        {
            _client.RegisterHostToClient("42", "1234");

            _client.UnRegisterClient("42");

            // It polls because UnRegisterClient is one-way, so the removal may happen after the
            // call returns.
            WaitUntil(() => _client.CheckWithServer("42", true) == 0);
            Assert.Null(_client.GetSettingsForEmployee("42", "1234"));
        }

        [Fact]
        public void AsyncForms_RaiseCompleted()
        {
            var registered = Completed<AsyncCompletedEventArgs>(h => _client.RegisterHostToClientCompleted += h,
                                                                () => _client.RegisterHostToClientAsync("42", "1234", "state"));
            Assert.Null(registered.Error);
            // UserState hands back the last argument given to the Async call.
            Assert.Equal("state", registered.UserState);

            var settings = Completed<GetSettingsForEmployeeCompletedEventArgs>(h => _client.GetSettingsForEmployeeCompleted += h,
                                                                               () => _client.GetSettingsForEmployeeAsync("42", "1234"));
            Assert.NotNull(settings.Result);

            var check = Completed<CheckWithServerCompletedEventArgs>(h => _client.CheckWithServerCompleted += h,
                                                                     () => _client.CheckWithServerAsync("42", true));
            Assert.Equal(1, check.Result);
        }

        [Fact]
        public void UnknownEmployeeOrWrongPin_GetsNothing()
        {
            _client.RegisterHostToClient("42", "1234");

            Assert.Null(_client.GetSettingsForEmployee("42", "9999"));
            Assert.Null(_client.GetSettingsForEmployee("7", "1234"));
            Assert.Equal(0, _client.CheckWithServer("7", true));
        }

        [Fact]
        public void UnreachableServer_SurfacesAsTheCallsError()
        {
            var client = new ScreenRecordingServerClient(new BasicHttpBinding(), new EndpointAddress("http://127.0.0.1:" + FreePort() + "/ScreenRecordingServer"));

            // The synchronous form throws the communication failure directly.
            Assert.ThrowsAny<CommunicationException>(() => client.IsServerConnected());

            var connected = Completed<IsServerConnectedCompletedEventArgs>(h => client.IsServerConnectedCompleted += h,
                                                                           () => client.IsServerConnectedAsync());
            // The asynchronous form does not throw. The failure is stored in Error, and reading
            // Result then throws TargetInvocationException that wraps it.
            Assert.IsAssignableFrom<CommunicationException>(connected.Error);
            Assert.Throws<System.Reflection.TargetInvocationException>(() => connected.Result);
        }

        public void Dispose()
        {
            // Abort drops the channel without the closing exchange that Close performs, which
            // would throw on a faulted channel.
            _client.Abort();
            _host.Close();
        }
    }
}
