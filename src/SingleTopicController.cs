/*
 * Plays one given topic from start to end without choosing topics by condition. Construction
 * resolves the talk view from the service locator, initializes it with the characters and choices,
 * and hands the topic to a TopicPlayer. Updating, pausing, resuming and finishing are all
 * delegated to that player.
 */
using System;
using System.Collections.Generic;

using Fensalix.Talk.Model;
using Fensalix.Talk.View;

using HeavisideCreations.StateMachine;
using HeavisideCreations.Time;

using UniRx;

namespace Fensalix.Talk.Controller
{
    /// <summary>
    /// 会話シーン専用の、単発会話を操作するクラス
    /// </summary>
    internal class SingleTopicController : ITalkController
    {
        /// <summary>
        /// Set once at construction and never cleared, so it does not become null when the topic
        /// ends. IsFinished reports the end instead.
        /// </summary>
        public ITopicMaster CurrentTopic { get; }

        /// <summary>フラグ(一般)</summary>
        public IReadOnlyDictionary<int, int> GeneralFlags => m_GeneralFlags;

        /// <summary>フラグ(会話別)</summary>
        public IReadOnlyDictionary<int, int> TopicFlags => m_TopicFlags;

        /// <summary>
        /// Reads straight from the player, so it turns true as soon as the player has finished.
        /// </summary>
        public bool IsFinished => TopicPlayer.IsFinished;

        public void Update( float deltaSeconds ) => TopicPlayer.Update( deltaSeconds );

        public IReadOnlyReactiveProperty<bool> IsPausing => TopicPlayer.IsPausing;

        public void Pause() => TopicPlayer.Pause();

        public void Resume() => TopicPlayer.Resume();

        private ITalkView TalkView { get; }
        private IState TopicPlayer { get; }

        /// <summary>
        /// Start empty, and this class never writes to them.
        /// </summary>
        private Dictionary<int, int> m_GeneralFlags = new Dictionary<int, int>();
        private Dictionary<int, int> m_TopicFlags = new Dictionary<int, int>();

        public SingleTopicController(
            ITopicMaster topicMaster,
            IReadOnlyDictionary<string, IChoiceMaster> choiceMasterDictionary,
            Character.IControllableCharacterCollection characterCollection,
            bool isSkipEnabled,
            Action openSmartPhoneCallback,
            IControllableMessageLog messageLog
            )
        {
            TalkView = HeavisideCreations.ServiceLocator.Resolve<ITalkView>();
            CurrentTopic = topicMaster;

            // The view is initialized before the player receives it.
            TalkView.InitializeView( characterCollection, choiceMasterDictionary );

            TopicPlayer = new TopicPlayer( topicMaster, TalkView, isSkipEnabled, messageLog );
        }

        /// <summary>
        /// Only the player is disposed here. The view obtained from the service locator is left
        /// alone.
        /// </summary>
        public void Dispose()
        {
            TopicPlayer.Dispose();
        }
    }
}
