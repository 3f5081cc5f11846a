/*
 * A read-only record that ties a topic id to the situation and opponent it applies to, its
 * priority, interruptibility and repeat setting, a recollection id, and the condition elements
 * that gate it.
 */
using System.Collections.Generic;

namespace Fensalix.Talk.Controller
{
    public interface ITopicConditionMaster
    {
        string TopicId { get; }
        int SituationIndex { get; }
        int OpponentIndex { get; }
        bool IsInterruptable { get; }
        int Priority { get; }
        bool IsRepeat { get; }
        int RecollectionId { get; }
        IReadOnlyList<ITopicConditionElement> ElementList { get; }
    }
}
