/*
 * Wraps a Message for an event handler; only the constructor sets it.
 */
using System;

namespace ProcessCommunication
{
    public class MessageEventArgs:EventArgs
    {
        public Message Message { get; private set; }

        public MessageEventArgs(Message message)
        {
            Message = message;
        }
    }
}
