namespace Fensalix.Talk.Model {
    /// <summary>
    /// One command of a topic, played through the talk view. A parallel command lets the next one
    /// start in the same update.
    /// </summary>
    public interface ITalkCommand {
        bool IsParallel { get; }
    }
}
