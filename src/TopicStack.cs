/*
 * Keeps at most one playing topic. Starting a topic disposes the one already playing and wraps the
 * new one with its priority and interruptibility. Each update forwards the delta to the current
 * player and drops it once it finishes; while nothing plays, silent time accumulates. Callers can
 * read the current topic's state and observe topic ids as topics start.
 */
using Fensalix.Talk.Model;
using Fensalix.Talk.View;
using HeavisideCreations.StateMachine;
using HeavisideCreations.Time;
using System;
using UniRx;

namespace Fensalix.Talk.Controller
{
    internal sealed class TopicStack : PausableStateBase
    {
        sealed class TalkCommandStub : IMessageCommand
        {
            public bool IsParallel { get; set; }
            public float WaitSeconds { get; set; }
            public int WindowType { get; set; }
            public string MessageId { get; set; }

            public string VoiceId { get; set; }
            public int PersonIndex { get; set; } = -1;
            public int AnimationIndex { get; set; } = -1;
        }

        /// <summary>
        /// Pairs a TopicPlayer with the priority and interruptibility it was started with, and owns
        /// the player's subscription to the pauser. Dispose releases both.
        /// </summary>
        sealed class PriorizedTopicPlayer
        {
            readonly IDisposable m_Disposable;

            public string TopicId { get; }
            public TopicPlayer Player { get; }
            public int Priority { get; }
            public bool IsInterruptable { get; }

            public bool IsImmediate
            {
                set
                {
                    // Only true is passed on, so a player can be switched into immediate mode but
                    // never back out.
                    if (value)
                    {
                        Player.IsImmediateMode = true;
                    }
                }
            }

            public PriorizedTopicPlayer(string topicId, ITopicMaster topicMaster, int priority, bool isInterruptable, ITalkView talkView, bool isSkipEnabled, IReadOnlyPausable pauser, IControllableMessageLog messageLog)
            {
                TopicId = topicId;

                Player = new TopicPlayer(topicMaster, talkView, isSkipEnabled, messageLog);

                Priority = priority;
                IsInterruptable = isInterruptable;

                // The pauser is the stack itself, which StartTopic passes in as this. The handle
                // is kept so that Dispose can cancel the subscription.
                m_Disposable = pauser.Subscribe(Player);
            }

            public void Dispose()
            {
                m_Disposable.Dispose();
                Player.Dispose();
            }
        }


        /// <summary>
        /// Null whenever no topic is playing. CurrentTopic, CurrentPriority and IsInterruptable
        /// each fall back for that case.
        /// </summary>
        PriorizedTopicPlayer m_CurrentTopic;

        readonly ITalkView m_TalkView;

        readonly bool m_isSkipEnabled;
        readonly bool m_isImmediate;

        readonly IControllableMessageLog m_MessageLog;

        readonly Subject<int> m_TopicStarted = new Subject<int>();

        public ITopicMaster CurrentTopic
        {
            get
            {
                if (m_CurrentTopic != null)
                {
                    return m_CurrentTopic.Player.Master;
                }

                return null;
            }
        }

        /// <summary>
        /// Never assigned after initialisation, so it stays true.
        /// </summary>
        public bool IsSilent { get; private set; } = true;

        /// <summary>
        /// Grows only during updates with no topic and is reset to 0 by StartTopic, so it measures
        /// silence since the last topic ended.
        /// </summary>
        public float ElapsedSilentSeconds { get; private set; }

        public int CurrentPriority
        {
            get
            {
                // An idle stack reports priority 0 and interruptible true.
                if(m_CurrentTopic == null)
                {
                    return 0;
                }
                return m_CurrentTopic.Priority;
            }
        }

        public bool IsInterruptable
        {
            get
            {
                if(m_CurrentTopic == null)
                {
                    return true;
                }
                return m_CurrentTopic.IsInterruptable;
            }
        }

        public IObservable<int> TopicStarted
        {
            get
            {
                return m_TopicStarted;
            }
        }

        public TopicStack(ITalkView talkView, bool isSkipEnabled, bool isImmediate, IControllableMessageLog messageLog)
        {
            m_TalkView = talkView;

            m_isSkipEnabled = isSkipEnabled;
            m_isImmediate = isImmediate;

            m_MessageLog = messageLog;
        }

        /// <summary>
        /// Replaces any current topic unconditionally, so priority or interruptibility checks must
        /// happen before this call.
        /// </summary>
        public void StartTopic(string topicId, ITopicMaster topicMaster, int priority, bool isInterruptable)
        {
            if(m_CurrentTopic != null)
            {
                m_CurrentTopic.Dispose();
            }

            m_CurrentTopic = new PriorizedTopicPlayer(topicId, topicMaster, priority, isInterruptable, m_TalkView, m_isSkipEnabled, this, m_MessageLog);
            // This is applied through the one-way setter, so passing false leaves the player as
            // constructed.
            m_CurrentTopic.IsImmediate = m_isImmediate;

            ElapsedSilentSeconds = 0.0f;

            // The id must parse as an int. If it does not, int.Parse throws after the new player
            // is already installed. For example, "12" emits 12.
            m_TopicStarted.OnNext(int.Parse(m_CurrentTopic.TopicId));
        }

        protected override void UpdateImpl(float deltaSeconds)
        {
            if (m_CurrentTopic != null)
            {
                m_CurrentTopic.Player.Update(deltaSeconds);

                if(m_CurrentTopic.Player.IsFinished)
                {
                    // Nulling the topic leaves the stack idle, and the silence counter starts on
                    // the next update.
                    m_CurrentTopic.Dispose();
                    m_CurrentTopic = null;
                }
            }
            else
            {
                ElapsedSilentSeconds += deltaSeconds;
            }
        }

        public void SkipCurrentTopic()
        {
            // Skipping only switches the player to immediate mode, so it sends all remaining
            // commands on its next update once the view stops waiting. It does nothing if skip was
            // disabled at construction.
            if(m_CurrentTopic != null && m_isSkipEnabled)
            {
                m_CurrentTopic.IsImmediate = true;
            }
        }
    }
}
