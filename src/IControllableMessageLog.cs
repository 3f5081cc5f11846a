namespace Fensalix.Talk.Model {
    /// <summary>
    /// Message log that receives each message command as it is played.
    /// </summary>
    public interface IControllableMessageLog {
        void AddCommand(IMessageCommand command);
    }
}
