/*
 * One condition: a ConditionType together with its ordered list of integer arguments.
 */
using System.Collections.Generic;

namespace Fensalix.Talk.Controller {
    public interface ITopicConditionElement {
        ConditionType Type { get; }
        IReadOnlyList<int> ArgList { get; }
    }
}
