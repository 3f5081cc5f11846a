/*
 * Decides whether a topic condition master applies right now, and groups interchangeable
 * repeatable topics. IsAccepted first checks the master's recollection id against the context. It
 * then runs two checks on each element: the context-free checks on silence time and flags,
 * followed by the context's own check. A single failure rejects the master. IsSameRandomGroup
 * compares masters by repeat flag, priority and element set.
 */
using System.Collections.Generic;
using System.Linq;

using HeavisideCreations.Extensions;

namespace Fensalix.Talk.Controller
{
    public static class ITopicConditionMasterExtensions
    {
        public static bool IsAccepted(
            this ITopicConditionMaster master,
            ITopicConditionContext context,
            float elapsedSilentSeconds,
            IReadOnlyDictionary<int, int> topicFlags, 
            IReadOnlyDictionary<int, int> generalFlags
            )
        {
            // The recollection check comes first, so a master for another recollection is rejected
            // before any element is looked at.
            if ( !context.IsAccepted( master.RecollectionId ) ) return false;

            for ( int index = 0; index < master.ElementList.Count; ++index )
            {
                if ( !master.ElementList[index].IsAcceptedWithoutContext( elapsedSilentSeconds, topicFlags, generalFlags ) )
                {
                    return false;
                }

                // Both checks must pass for every element. With an empty element list, only the
                // recollection check decides.
                if ( !context.IsAccepted( master.ElementList[index] ) ) return false;
            }

            return true;
        }

        /// <summary>
        /// Handles only conditions that need silence time and the flag tables. Every other type
        /// passes here and is left to the context.
        /// </summary>
        private static bool IsAcceptedWithoutContext(
            this ITopicConditionElement condition,
            float elapsedSilentSeconds,
            IReadOnlyDictionary<int, int> topicFlags, 
            IReadOnlyDictionary<int, int> generalFlags
            )
        {
            switch ( condition.Type )
            {
                case ConditionType.AfterLatestTopic:
                    // Example: an argument of 30 passes once elapsedSilentSeconds reaches 30 or
                    // more.
                    return elapsedSilentSeconds >= condition.ArgList[0];

                case ConditionType.TopicFinished:
                    // A missing key reads as 0, so a topic that was never flagged counts as not
                    // finished.
                    return topicFlags.GetValueOrDefault( condition.ArgList[0], 0 ) > 0;

                case ConditionType.TopicFinishedListOr:
                    return topicFlags.IsEitherFlagOn( condition.ArgList );

                case ConditionType.TopicFinishedListAnd:
                    return topicFlags.IsAllFlagOn( condition.ArgList );

                case ConditionType.FlagOn:
                    return generalFlags.GetValueOrDefault( condition.ArgList[0], 0 ) > 0;

                case ConditionType.FlagOnListOr:
                    return generalFlags.IsEitherFlagOn( condition.ArgList );

                case ConditionType.FlagOnListAnd:
                    return generalFlags.IsAllFlagOn( condition.ArgList );

                // Context-dependent types pass here so that context.IsAccepted alone decides them.
                default:
                    return true;
            }
        }

        public static bool IsSameRandomGroup( this ITopicConditionMaster master, ITopicConditionMaster other )
        {
            // A non-repeatable master never shares a group, not even with itself.
            if ( !master.IsRepeat || !other.IsRepeat ) return false;
            if ( master.Priority != other.Priority ) return false;
            if ( master.ElementList.Count != other.ElementList.Count ) return false;
            // Every element must have an equal element somewhere in the other list. With equal
            // counts this matches element sets, although duplicate elements are not counted.
            return master.ElementList.All( element =>
                other.ElementList.Any( otherElement => otherElement.IsEqual( element ) )
            );
        }
    }
}
