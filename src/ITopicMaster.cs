using System.Collections.Generic;

namespace Fensalix.Talk.Model {
    /// <summary>
    /// A topic: the talk commands it plays in order.
    /// </summary>
    public interface ITopicMaster {
        IReadOnlyList<ITalkCommand> CommandList { get; }
    }
}
