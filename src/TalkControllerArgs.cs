/*
 * Carries everything TalkController and ConversationController need to start a conversation scene.
 * Every member is a settable property that the caller fills in.
 */
using System;
using System.Collections.Generic;

using Fensalix.Character;
using Fensalix.Talk.Model;

namespace Fensalix.Talk.Controller
{
    public sealed class TalkControllerArgs
    {
        public bool IsSkipEnabled { get; set; }

        /// <summary>
        /// Only topic conditions whose SituationIndex equals this value are used.
        /// </summary>
        public int SituationIndex { get; set; }

        public IReadOnlyDictionary<string, ITopicMaster> TopicMasterDictionary { get; set; }

        public IEnumerable<ITopicConditionMaster> TopicConditions { get; set; }

        public IReadOnlyDictionary<string, IChoiceMaster> ChoiceMasterDictionary { get; set; }

        public IControllableTopicConditionContext Context { get; set; }

        public IControllableCharacterCollection CharacterCollection { get; set; }

        /// <summary>
        /// Either flag table may be null, in which case TalkController starts from an empty one.
        /// </summary>
        public IReadOnlyDictionary<int, int> GeneralFlags { get; set; }

        public IReadOnlyDictionary<int, int> TopicFlags { get; set; }

        /// <summary>
        /// When this is null, the smartphone key is never read.
        /// </summary>
        public Action OpenSmartPhoneCallback { get; set; }

        public IControllableMessageLog MessageLog { get; set; }
    }
}
