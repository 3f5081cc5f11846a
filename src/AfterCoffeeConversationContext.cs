/*
 * Answers topic conditions for the conversation after coffee, using the count and win flag given
 * at construction. The base class is asked first, and any type not matched here is rejected.
 */
using System;

using UniRx;

namespace Fensalix.Talk.Controller
{
    internal class AfterCoffeeConversationContext : ConversationContextBase
    {
        private int m_PersonIndex;
        private int m_Count;
        private bool m_isWin;

        public AfterCoffeeConversationContext( int recollectionId, int personIndex, int count, bool isWin ) : base( recollectionId )
        {
            m_PersonIndex = personIndex;
            m_Count = count;
            m_isWin = isWin;
        }

        protected override bool IsAcceptedImpl( ITopicConditionElement element )
        {

            if ( base.IsAcceptedImpl( element ) ) return true;

            switch ( element.Type )
            {
                case ConditionType.AfterCoffeeConversation:
                    // The count must equal the first argument exactly.
                    return m_Count == element.ArgList[0];

                case ConditionType.AfterCoffeeWon:
                    return m_isWin;

                case ConditionType.AfterCoffeeLost:
                    // Lost is the inverse of the win flag, so exactly one of Won and Lost holds.
                    return !m_isWin;
            }
            return false;
        }
    }
}
