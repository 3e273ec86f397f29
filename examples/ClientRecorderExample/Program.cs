/*
 * Calls each operation of the ScreenRecordingServer client once, in a fixed order, and prints
 * every answer. It starts with the transport and connection checks, then registers the employee
 * and asks for settings with the right PIN and with a wrong one. It then sends one message of each
 * kind, pauses and resumes a fresh recording id, and awaits one asynchronous CheckWithServer
 * through its Completed event. Last, it unregisters the employee and closes the client.
 */
using System;
using System.Threading;
using ClientRecorder.ScreenRecorderService;
using ScreenRecordingComm;

namespace ClientRecorderExample
{
    /// <summary>
    /// Calls each ScreenRecordingServer operation once, as the recorder program would, and prints the answers.
    /// Usage: ClientRecorderExample.exe EMPLOYEE_ID PIN
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // Both arguments are required; with fewer, indexing args throws
            // IndexOutOfRangeException before any call is made.
            string employeeID = args[0], pin = args[1];
            // The parameterless constructor takes its binding and address from the application's
            // configuration file.
            var client = new ScreenRecordingServerClient();

            Console.WriteLine("ServiceRequiresSecureTransport: " + client.ServiceRequiresSecureTransport());
            Console.WriteLine("IsServerConnected: " + client.IsServerConnected());

            client.RegisterHostToClient(employeeID, pin);
            Console.WriteLine("RegisterHostToClient: done");
            Console.WriteLine("GetSettingsForEmployee: " + (client.GetSettingsForEmployee(employeeID, pin) != null ? "settings" : "none"));
            // Appending "0" makes the PIN differ from the one just registered, so this line prints
            // the answer for a mismatched PIN.
            Console.WriteLine("GetSettingsForEmployee with a wrong PIN: " + (client.GetSettingsForEmployee(employeeID, pin + "0") != null ? "settings" : "none"));
            Console.WriteLine("CheckWithServer: " + client.CheckWithServer(employeeID, true));

            client.SendMessageToServer(new CommsInfo());
            client.SendCallMessageToServer(new CallInfo());
            client.SendTextMessageToServer(new TextInfo());
            Console.WriteLine("SendMessageToServer, SendCallMessageToServer, SendTextMessageToServer: sent");

            var recordingGuid = Guid.NewGuid();
            client.SendPCIStateToServer(recordingGuid, StateTypes.Paused);
            client.SendPCIStateToServer(recordingGuid, StateTypes.Resumed);
            Console.WriteLine("SendPCIStateToServer: recording " + recordingGuid + " paused and resumed");

            using (var completed = new ManualResetEvent(false))
            {
                // The handler is attached before the call is started, so the completion cannot be
                // raised before anyone listens.
                client.CheckWithServerCompleted += (sender, e) =>
                {
                    Console.WriteLine("CheckWithServerAsync: " + (e.Error == null ? e.Result.ToString() : e.Error.Message));
                    completed.Set();
                };
                client.CheckWithServerAsync(employeeID, false);
                // Main blocks here until the handler sets the event; without this wait it would
                // unregister and close the client before the asynchronous answer is printed.
                completed.WaitOne();
            }

            client.UnRegisterClient(employeeID);
            Console.WriteLine("UnRegisterClient: done");
            client.Close();
        }
    }
}
