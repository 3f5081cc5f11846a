/*
 * Base for topic condition contexts. It holds one recollection id and splits element checks: None
 * and the topic and flag condition types always pass here, and every other type goes to the
 * subclass's IsAcceptedImpl. AdvanceTime does nothing by default, and Dispose releases
 * m_Disposables.
 */
using UniRx;

namespace Fensalix.Talk.Controller
{
    public abstract class TopicConditionContextBase : IControllableTopicConditionContext
    {
        private readonly int m_RecollectionId;

        protected CompositeDisposable m_Disposables = new CompositeDisposable();

        public TopicConditionContextBase( int recollectionId )
        {
            m_RecollectionId = recollectionId;
        }

        public void Dispose()
        {
            m_Disposables.Dispose();
        }

        public virtual void AdvanceTime( float deltaSeconds )
        {
        }

        public bool IsAccepted( int recollectionId )
        {
            // An id of zero or below means any recollection. For example, a context built with 4
            // accepts 0 and 4 but not 5.
            if ( recollectionId <= 0 ) return true;

            return recollectionId == m_RecollectionId;
        }

        public bool IsAccepted( ITopicConditionElement element )
        {
            switch ( element.Type )
            {
                case ConditionType.None:
                case ConditionType.TopicFinished:
                case ConditionType.TopicFinishedListAnd:
                case ConditionType.TopicFinishedListOr:
                case ConditionType.FlagOn:
                case ConditionType.FlagOnListAnd:
                case ConditionType.FlagOnListOr:
                    // These pass here because ITopicConditionMasterExtensions checks them against
                    // the flag tables without any context.
                    return true;
            }

            return IsAcceptedImpl( element );
        }

        public abstract void RefreshTrigger();
        protected abstract bool IsAcceptedImpl( ITopicConditionElement element );
    }
}
