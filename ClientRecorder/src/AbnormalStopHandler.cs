/*
 * Declares a delegate type for handlers that receive a sender object and an exception.
 */
using System;

namespace ClientRecorder
{
    public delegate void AbnormalStopHandler(object sender, Exception ex);
}
