/*
 * Adds the calls that drive a condition context: advancing its clock by a delta in seconds and
 * refreshing triggers.
 */
namespace Fensalix.Talk.Controller {
    public interface IControllableTopicConditionContext : ITopicConditionContext {
        void AdvanceTime(float deltaSeconds);
        void RefreshTrigger();
    }
}
