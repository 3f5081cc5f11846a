/*
 * Base for the conversation contexts. RefreshTrigger does nothing and IsAcceptedImpl rejects every
 * element, so subclasses call it first and then add their own condition types.
 */
using UniRx;

namespace Fensalix.Talk.Controller
{
    internal class ConversationContextBase : TopicConditionContextBase, IControllableTopicConditionContext
    {
        public ConversationContextBase( int recollectionId ) : base( recollectionId )
        {
        }

        public override void RefreshTrigger()
        {
        }

        protected override bool IsAcceptedImpl( ITopicConditionElement element )
        {
            return false;
        }
    }
}
