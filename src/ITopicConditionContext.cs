/*
 * Answers whether a recollection id or a single condition element is accepted, and can be disposed
 * by its owner.
 */
using System;

namespace Fensalix.Talk.Controller {
    public interface ITopicConditionContext : IDisposable {
        bool IsAccepted(int recollectionId);
        bool IsAccepted(ITopicConditionElement element);
    }
}
