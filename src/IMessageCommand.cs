namespace Fensalix.Talk.Model {
    /// <summary>
    /// Talk command that shows a message; besides being played it is added to the message log.
    /// </summary>
    public interface IMessageCommand : ITalkCommand {
        float WaitSeconds { get; }
        int WindowType { get; }
        string MessageId { get; }
        string VoiceId { get; }
        int PersonIndex { get; }
        int AnimationIndex { get; }
    }
}
