namespace ProcessCommunication
{
    /// <summary>
    /// Сообщение, которым обмениваются процессы.
    /// </summary>
    public class Message
    {
        public string Text { get; set; }

        public Message(string text)
        {
            Text = text;
        }
    }
}
