/*
 * Answers topic conditions for the conversation after a board game, using the game count and
 * result fixed at construction. The base class is asked first, and element types not handled here
 * are rejected.
 */
using System;

using UniRx;

namespace Fensalix.Talk.Controller
{
    internal class AfterBoardGameConversationContext : ConversationContextBase
    {
        private int m_PersonIndex;
        private int m_Count;
        private bool m_isPlayerWin;
        private bool m_isOpponentWin;

        public AfterBoardGameConversationContext( int recollectionId, int personIndex, int count, bool isPlayerWin, bool isOpponentWin ) : base( recollectionId )
        {
            m_PersonIndex = personIndex;
            m_Count = count;
            m_isPlayerWin = isPlayerWin;
            m_isOpponentWin = isOpponentWin;
        }

        protected override bool IsAcceptedImpl( ITopicConditionElement element )
        {
            if ( base.IsAcceptedImpl( element ) ) return true;

            switch ( element.Type )
            {
                case ConditionType.AfterBoardGameConversation:
                    // Accepted only when the stored count equals the first argument. For example,
                    // a count of 2 matches an argument of 2 but not 3.
                    return m_Count == element.ArgList[0];

                case ConditionType.OpponentLost:
                    return m_isPlayerWin;
                case ConditionType.OpponentWon:
                    return m_isOpponentWin;
                case ConditionType.Drawn:
                    // When neither side won, both flags are false and the game counts as drawn.
                    return !m_isPlayerWin && !m_isOpponentWin;
            }
            return false;
        }
    }
}
