/*
 * Wraps a TalkController in a pausable state that marks itself finished once no topic is playing.
 * The inner controller is disposed together with this state and is subscribed to it.
 */
using Fensalix.Talk.Model;
using Fensalix.Talk.View;

using HeavisideCreations.StateMachine;
using HeavisideCreations.Time;

using UniRx;

namespace Fensalix.Talk.Controller
{
    /// <summary>
    /// 会話を司る
    /// </summary>
    internal sealed class ConversationController : PausableStateBase, IConversationController
    {
        public ITalkController TalkController { get; private set; }

        public ConversationController( TalkControllerArgs args )
        {
            TalkController = new TalkController( args ).AddTo( Disposables );
            this.Subscribe( TalkController ).AddTo( Disposables );
        }

        protected override void UpdateImpl( float deltaSeconds )
        {
            var wasFinished = TalkController.CurrentTopic == null;
            TalkController.Update( deltaSeconds );
            var isFinished = TalkController.CurrentTopic == null;
            // Finishes only when no topic was current both before and after the update. A topic
            // that ends during this frame therefore gets one more update, in which a follow-up
            // topic can still start.
            if ( wasFinished && isFinished )
            {
                IsFinished = true;
            }
        }
    }
}
