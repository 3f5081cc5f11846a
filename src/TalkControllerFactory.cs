/*
 * Creates talk controllers and condition contexts behind their interfaces, so callers never name
 * the internal classes. One method plays a single fixed topic, two build condition-driven
 * controllers from TalkControllerArgs, and the rest build the context that decides which topic
 * conditions match the current scene.
 */
using System;
using System.Collections.Generic;

using Fensalix.Character;
using Fensalix.Talk.Model;
using Fensalix.Talk.View;

namespace Fensalix.Talk.Controller
{
    public static class TalkControllerFactory
    {
        /// <summary>
        /// Plays exactly the given topic. No conditions, flags or context are consulted.
        /// </summary>
        public static ITalkController CreateSingleTopicController(
            ITopicMaster topicMaster,
            IReadOnlyDictionary<string, IChoiceMaster> choiceMasterDictionary,
            IControllableCharacterCollection characterCollection,
            bool isSkipEnabled,
            Action openSmartPhoneCallback,
            IControllableMessageLog messageLog
            )
        {
            return new SingleTopicController( 
                topicMaster,
                choiceMasterDictionary,
                characterCollection,
                isSkipEnabled,
                openSmartPhoneCallback,
                messageLog
                );
        }

        /// <summary>
        /// Returns the bare controller, without the wrapper that finishes once no topic remains.
        /// </summary>
        public static ITalkController CreateController( TalkControllerArgs args )
        {
            return new TalkController( args );
        }

        /// <summary>
        /// For the present-day conversation. Its recollection id is 0, so only conditions with a
        /// recollection id of zero or below pass.
        /// </summary>
        public static IControllableTopicConditionContext CreatePresentConversationContext( 
            int previousRecollectionId, int previousRecollectionPersonIndex,
            bool isPreviousRecollectionCleared, bool isPreviousRecollectionRepeated, int recollectionUnlockedPercentage )
        {
            return new PresentConversationContext(
                previousRecollectionId, previousRecollectionPersonIndex, isPreviousRecollectionCleared,
                isPreviousRecollectionRepeated, recollectionUnlockedPercentage );
        }

        /// <summary>
        /// Also uses recollection id 0, so conditions tied to a specific recollection are rejected.
        /// </summary>
        public static IControllableTopicConditionContext CreateComesFromTitleConversationContext()
        {
            return new ComesFromTitleConversationContext();
        }

        /// <summary>
        /// Conditions that name a different positive recollection id are rejected by this context.
        /// </summary>
        public static IControllableTopicConditionContext CreateRecollectionOpeningConversationContext(int recollectionId)
        {
            return new RecollectionOpeningConversationContext(recollectionId);
        }

        /// <summary>
        /// Passing false for both isPlayerWin and isOpponentWin means a drawn game.
        /// </summary>
        public static IControllableTopicConditionContext CreateAfterBoardGameConversationContext( int recollectionId, int personIndex, int count, bool isPlayerWin, bool isOpponentWin )
        {
            return new AfterBoardGameConversationContext( recollectionId, personIndex, count, isPlayerWin, isOpponentWin );
        }

        public static IControllableTopicConditionContext CreateAfterCoffeeConversationContext( int recollectionId, int personIndex, int count, bool isWin )
        {
            return new AfterCoffeeConversationContext( recollectionId, personIndex, count, isWin );
        }

        /// <summary>
        /// Unlike the after-coffee context, this one also accepts AfterCoffeeResult
        /// unconditionally.
        /// </summary>
        public static IControllableTopicConditionContext CreateAfterCoffeeResultConversationContext( int recollectionId, int personIndex, int count, bool isWin )
        {
            return new AfterCoffeeResultConversationContext( recollectionId, personIndex, count, isWin );
        }

        /// <summary>
        /// Wraps a new TalkController in a state that finishes once no topic is playing.
        /// </summary>
        public static IConversationController CreateConversationController( TalkControllerArgs args )
        {
            return new ConversationController( args );
        }
    }
}
