namespace Fensalix.Talk.View {
    /// <summary>
    /// Message log screen view component.
    /// </summary>
    public interface IMessageLogView {
        bool IsScrollable { get; }
    }
}
