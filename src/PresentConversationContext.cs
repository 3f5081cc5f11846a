/*
 * Answers topic conditions about the previous recollection and about overall unlock progress, for
 * the present-day conversation. It is built with recollection id 0, so only recollection checks
 * for ids of zero or below pass. Any element type not listed here is rejected.
 */
using System;

using UniRx;

namespace Fensalix.Talk.Controller
{
    /// <summary>
    /// 今回の状況を保持するコンテキスト
    /// </summary>
    internal class PresentConversationContext : ConversationContextBase
    {
        private readonly int m_PreviousRecollectionId;
        private readonly int m_PreviousRecollectionPersonIndex;
        private readonly bool m_isPreviousRecollectionCleared;
        private readonly bool m_isPreviousRecollectionRepeated;
        private readonly int m_RecollectionUnlockedPercentage;

        public PresentConversationContext(
            int previousRecollectionId,
            int previousRecollectionPersonIndex,
            bool isPreviousRecollectionCleared,
            bool isPreviousRecollectionRepeated,
            int recollectionUnlockedPercentage
            )
            : base( 0 )
        {
            m_PreviousRecollectionId = previousRecollectionId;
            m_PreviousRecollectionPersonIndex = previousRecollectionPersonIndex;
            m_isPreviousRecollectionCleared = isPreviousRecollectionCleared;
            m_isPreviousRecollectionRepeated = isPreviousRecollectionRepeated;
            m_RecollectionUnlockedPercentage = recollectionUnlockedPercentage;
        }

        protected override bool IsAcceptedImpl( ITopicConditionElement element )
        {
            if ( base.IsAcceptedImpl( element ) ) return true;

            switch ( element.Type )
            {
                case ConditionType.AfterRecollectionIdCleared:
                    // Needs both a matching recollection id and a clear. A failed attempt at the
                    // same id does not match.
                    return element.ArgList[0] == m_PreviousRecollectionId && m_isPreviousRecollectionCleared;

                case ConditionType.AfterRecollectionPersonCleared:
                    // Like the id case, but keyed on the person index, so any cleared recollection
                    // of that person matches.
                    return element.ArgList[0] == m_PreviousRecollectionPersonIndex && m_isPreviousRecollectionCleared;

                case ConditionType.RecollectionUnlockedPercentage:
                    // Threshold test: with 60 unlocked, an argument of 50 passes and an argument
                    // of 70 fails.
                    return m_RecollectionUnlockedPercentage >= element.ArgList[0];

                case ConditionType.RecollectionFailed:
                    // Ignores the argument list, so any uncleared previous recollection matches.
                    return !m_isPreviousRecollectionCleared;

                case ConditionType.RecollectionClearRepeated:
                    // Only a clear that was also a repeat matches. A repeated failure does not.
                    return m_isPreviousRecollectionCleared && m_isPreviousRecollectionRepeated;

                default:
                    // Types belonging to other contexts, such as ComesFromTitle, end up here and
                    // are rejected.
                    return false;
            }
        }
    }
}
