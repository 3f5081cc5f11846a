/*
 * Plays one topic's command list through a talk view as a pausable state. Each update waits while
 * the view needs it, then sends commands onward from the last one sent and logs any message
 * commands. It stops after the first non-parallel command, unless immediate mode sends everything
 * at once. The topic is finished once all commands are sent and the view is not waiting.
 */
using Fensalix.Talk.Model;
using Fensalix.Talk.View;
using HeavisideCreations.StateMachine;
using HeavisideCreations.Time;
using System;

namespace Fensalix.Talk.Controller
{
    internal class TopicPlayer : PausableStateBase
    {
        readonly ITalkView m_TalkView;
        readonly IControllableMessageLog m_MessageLog;

        /// <summary>
        /// Index of the next command to send. It only grows, so each command is played once.
        /// </summary>
        int m_CastedCommandCount;

        public ITopicMaster Master { get; }

        public bool IsImmediateMode { get; set; }

        public TopicPlayer(ITopicMaster topicMaster, ITalkView talkView, bool isSkipEnabled, IControllableMessageLog messageLog)
        {
            Master = topicMaster;

            m_TalkView = talkView;
            m_MessageLog = messageLog;

            talkView.SetSkipEnabled(isSkipEnabled);
            this.Subscribe(talkView);
        }

        protected override void UpdateImpl(float deltaSeconds)
        {
            if(m_TalkView.NeedsWait)
            {
                return;
            }

            if(m_CastedCommandCount >= Master.CommandList.Count)
            {
                m_TalkView.SetSkipEnabled(false);
                IsFinished = true;
                return;
            }

            for(int i = m_CastedCommandCount; i < Master.CommandList.Count; i++)
            {
                m_CastedCommandCount++;

                m_TalkView.PlayCommand(Master.CommandList[i], IsImmediateMode);

                var messageCommand = Master.CommandList[i] as IMessageCommand;
                if (messageCommand != null)
                {
                    m_MessageLog.AddCommand(messageCommand);
                }

                // Example: for [A parallel, B not, C not], the first update sends A and B, and C
                // waits for a later update.
                if(!Master.CommandList[i].IsParallel && !IsImmediateMode)
                {
                    break;
                }
            }

            // Rechecking here lets a topic finish in the same update that sent its last command,
            // if the view needs no wait.
            if (!m_TalkView.NeedsWait && m_CastedCommandCount >= Master.CommandList.Count)
            {
                m_TalkView.SetSkipEnabled(false);
                IsFinished = true;
            }
        }
    }
}
