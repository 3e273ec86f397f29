namespace ScreenRecordingComm
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The data contracts that the ScreenRecordingServer service and its clients share.
    /// </summary>
    [DataContract]
    public class ScreenRecordingSettings
    {
    }

    [DataContract]
    public class CommsInfo
    {
    }

    [DataContract]
    public class CallInfo
    {
    }

    [DataContract]
    public class TextInfo
    {
    }
}
