/*
 * Answers topic conditions for the conversation that shows a coffee result, using a count and win
 * flag fixed at construction. It shares the count condition with the after-coffee context but uses
 * separate result condition types.
 */
using System;

using UniRx;

namespace Fensalix.Talk.Controller
{
    internal class AfterCoffeeResultConversationContext : ConversationContextBase
    {
        private int m_PersonIndex;
        private int m_Count;
        private bool m_isWin;

        public AfterCoffeeResultConversationContext( int recollectionId, int personIndex, int count, bool isWin ) : base( recollectionId )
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
                    return m_Count == element.ArgList[0];

                case ConditionType.AfterCoffeeResult:
                    // Any result topic is acceptable in this context, whether the game was won or
                    // lost.
                    return true;

                case ConditionType.AfterCoffeeWonResult:
                    return m_isWin;

                case ConditionType.AfterCoffeeLostResult:
                    return !m_isWin;
            }
            return false;
        }
    }
}
