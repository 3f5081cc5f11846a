/*
 * Runs a conversation scene by repeatedly choosing the next topic from condition masters and
 * playing it through a TopicStack. The constructor keeps only the conditions for the given
 * situation, sorts the repeatable ones into random groups, and builds its own flag tables from the
 * args. Each update looks for a topic whose priority beats the current one, starts it on the
 * stack, and then advances the stack and the context's time. Starting a topic sets both its topic
 * flag and its random-group play flag, and these flags filter candidates in later searches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Fensalix.Talk.Model;
using Fensalix.Talk.View;

using HeavisideCreations.Extensions;
using HeavisideCreations.Input;
using HeavisideCreations.StateMachine;
using HeavisideCreations.Time;

using UniRx;
using UnityEngine;

namespace Fensalix.Talk.Controller
{
    /// <summary>
    /// 会話パートの進行を掌握、ランダム会話や好感度会話などを管理する
    /// </summary>
    internal class TalkController : PausableStateBase, ITalkController
    {
        /// <summary>
        /// Holds the playing topics. Its CurrentPriority and IsInterruptable decide whether a new
        /// topic may start.
        /// </summary>
        private TopicStack m_TopicStack;

        /// <summary>
        /// Built from the flags in args, or empty when args gives none. Topic flags are set to 1 as
        /// topics start.
        /// </summary>
        private Dictionary<int, int> m_GeneralFlags;
        private Dictionary<int, int> m_TopicFlags;
        //ランダム会話フラグ
        private Dictionary<int, int> m_RandomTopicGroupPlayFlags = new Dictionary<int, int>();

        /// <summary>
        /// Repeatable conditions grouped by IsSameRandomGroup. Members of a group share a priority
        /// and an element set, and each member plays once before the whole group is reset.
        /// </summary>
        private List<List<ITopicConditionMaster>> m_RandomTopicGroups = new List<List<ITopicConditionMaster>>();
        /// <summary>
        /// The conditions for the chosen situation, kept in the order the args listed them.
        /// </summary>
        private ITopicConditionMaster[] m_ConditionList;
        /// <summary>
        /// Reused scratch array for the highest-priority candidates. Collection stops once 1000
        /// entries are held.
        /// </summary>
        private ITopicConditionMaster[] m_CandidateBuffer = new ITopicConditionMaster[1000];
        private IControllableInputtable m_Inputtable;

        private readonly Action m_OpenSmartPhoneCallback;

        /// <summary>
        /// Number of valid entries in m_CandidateBuffer after the latest GetNextTopic call.
        /// </summary>
        private int m_CandidateCount;

        /// <summary>現在の会話</summary>
        public ITopicMaster CurrentTopic => m_TopicStack.CurrentTopic;

        /// <summary>フラグ(一般)</summary>
        public IReadOnlyDictionary<int, int> GeneralFlags => m_GeneralFlags;

        /// <summary>フラグ(会話別)</summary>
        public IReadOnlyDictionary<int, int> TopicFlags => m_TopicFlags;

        private ITalkView TalkView { get; }
        private IReadOnlyDictionary<string, ITopicMaster> TopicDictionary { get; }
        private IControllableTopicConditionContext Context { get; }

        public TalkController( TalkControllerArgs args )
        {
            TalkView = HeavisideCreations.ServiceLocator.Resolve<ITalkView>();

            //フィールド初期化
            TopicDictionary = args.TopicMasterDictionary;
            Context = args.Context;
            // A null flag table in args becomes an empty dictionary.
            m_GeneralFlags = args.GeneralFlags?.ToDictionary() ?? new Dictionary<int, int>();
            m_TopicFlags = args.TopicFlags?.ToDictionary() ?? new Dictionary<int, int>();

            // 時々必要となるスマートフォン開くキーを拾うためだけのもの
            if ( args.OpenSmartPhoneCallback != null )
            {
                m_OpenSmartPhoneCallback = args.OpenSmartPhoneCallback;
                // Input is polled only when a callback was supplied, so without one the smartphone
                // key is never read.
                m_Inputtable =
                    InputtableFactory.CreateInputtable(
                        InputUpdateTiming.Update,
                        0,
                        ProcessInput
                    )
                    .AddTo( Disposables );
                m_Inputtable.IsInputEnabled = true;
            }

            TalkView.InitializeView( args.CharacterCollection, args.ChoiceMasterDictionary );

            //条件リスト取得
            m_ConditionList = args.TopicConditions
                .Where( condition => condition.SituationIndex == args.SituationIndex ).ToArray();

            //チェック
            foreach ( var condition in m_ConditionList )
            {
                // Only repeatable conditions join random groups. Non-repeatable ones are kept from
                // replaying by the topic flags instead.
                if ( !condition.IsRepeat ) continue;

                var isAlreadyCategoryExist = false;
                for ( int groupIndex = 0; groupIndex < m_RandomTopicGroups.Count; ++groupIndex )
                {
                    // A condition is compared only with the group's first member, and the first
                    // matching group takes it.
                    if ( condition.IsSameRandomGroup( m_RandomTopicGroups[groupIndex][0] ) )
                    {
                        m_RandomTopicGroups[groupIndex].Add( condition );
                        isAlreadyCategoryExist = true; break;
                    }
                }
                // When no group matches, the condition starts a new group of one.
                if ( !isAlreadyCategoryExist )
                {
                    var newCategory = new List<ITopicConditionMaster>();
                    newCategory.Add( condition );
                    m_RandomTopicGroups.Add( newCategory );
                }
            }

            var isDebugTiming = false;
            m_TopicStack = new TopicStack( TalkView, args.IsSkipEnabled, isDebugTiming, args.MessageLog );
            //一時停止用
            this.Subscribe( m_TopicStack ).AddTo( Disposables );

            //会話開始トリガー管理
            m_TopicStack.TopicStarted.Subscribe( ( topicIdInt ) =>
            {
                // Set when the topic starts. It feeds TopicFinished conditions and the filtering
                // of non-repeatable topics.
                m_TopicFlags[topicIdInt] = 1;
                // Marks the topic as played in its random group, so it is skipped until the whole
                // group has played.
                m_RandomTopicGroupPlayFlags[topicIdInt] = 1;
            }).AddTo( Disposables );
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        //次の話題を取得
        private ITopicConditionMaster GetNextTopic()
        {
            // Nothing new may start while the current topic refuses interruption.
            if ( !m_TopicStack.IsInterruptable ) return null;

            // A candidate must have a higher priority than this value.
            var currentPriority = m_TopicStack.CurrentPriority;

            //グループとしてフラグが全て立っていたらグループの再生済みフラグを全て落とす
            for ( int groupIndex = 0; groupIndex < m_RandomTopicGroups.Count; ++groupIndex )
            {
                // Example: in a group of topics 10, 11 and 12, once all three are flagged they are
                // reset to 0 and all become eligible again. With only 10 and 11 flagged, only 12
                // remains eligible. Every TopicId must parse as an int, or int.Parse throws.
                if ( m_RandomTopicGroups[groupIndex].All( condition => 
                    m_RandomTopicGroupPlayFlags.GetValueOrDefault( int.Parse( condition.TopicId ), 0 ) > 0 ) )
                {
                    foreach ( var condition in m_RandomTopicGroups[groupIndex] )
                    {
                        m_RandomTopicGroupPlayFlags[int.Parse( condition.TopicId )] = 0;
                    }
                }
            }

            //条件合致候補リストアップ
            m_CandidateCount = 0;
            // -1 means no candidate has been found yet. The loop keeps only candidates at the
            // highest priority seen so far.
            var selectedPriority = -1;
            for ( int index = 0; index < m_ConditionList.Length; ++index )
            {
                // A topic must outrank the one currently playing, so a topic of equal priority
                // never interrupts.
                if ( m_ConditionList[index].Priority <= currentPriority ) continue;
                // A condition below the best priority found so far can never be chosen, so it is
                // skipped before the costlier checks.
                if ( selectedPriority >= 0 && m_ConditionList[index].Priority < selectedPriority ) continue;

                //話題フラグチェック
                var topicId = int.Parse( m_ConditionList[index].TopicId );
                // A non-repeatable topic that has already started is never offered again.
                if ( !m_ConditionList[index].IsRepeat && m_TopicFlags.GetValueOrDefault( topicId, 0 ) > 0 ) continue;
                // A repeatable topic already played in this group round waits for the group reset.
                // Non-repeatable topics also get this flag, but they were already filtered out
                // above.
                if ( m_RandomTopicGroupPlayFlags.GetValueOrDefault( topicId, 0 ) > 0 ) continue;

                // Runs the context, silence-time and flag checks from
                // ITopicConditionMasterExtensions.
                if ( !m_ConditionList[index].IsAccepted( Context, m_TopicStack.ElapsedSilentSeconds, m_TopicFlags, m_GeneralFlags ) ) continue;

                // Trace with current priority 2: conditions of priority 3, 5 and 5 leave a buffer
                // holding the two 5s. A later 4 is then skipped by the check above.
                if ( m_ConditionList[index].Priority == selectedPriority )
                {
                    m_CandidateBuffer[m_CandidateCount] = m_ConditionList[index];
                    ++m_CandidateCount;
                    // With a full buffer the search ends, and later conditions are not examined.
                    if ( m_CandidateCount >= m_CandidateBuffer.Length ) break;
                }
                else if ( m_ConditionList[index].Priority > selectedPriority )
                {
                    // A higher priority discards the previous candidates and restarts the buffer
                    // with this condition.
                    m_CandidateBuffer[0] = m_ConditionList[index];
                    m_CandidateCount = 1;
                    selectedPriority = m_ConditionList[index].Priority;
                }
            }

            // Runs on every search that got past the interruptibility check, whether or not a
            // candidate was found.
            Context.RefreshTrigger();

            // Otherwise one candidate is picked uniformly. The int overload of Random.Range
            // excludes its upper bound, so indexes 0 to count-1 are possible.
            if ( m_CandidateCount == 0 )
            {
                return null;
            }

            //ランダムに1つ取る
            return m_CandidateBuffer[UnityEngine.Random.Range( 0, m_CandidateCount )];
        }

        protected override void UpdateImpl( float deltaSeconds )
        {
            var nextTopicCondition = GetNextTopic();
            if ( nextTopicCondition != null )
            {
                // The dictionary indexer throws for an id that is missing. An entry that is
                // present but null is skipped.
                var nextTopic = TopicDictionary[nextTopicCondition.TopicId];
                if ( nextTopic != null )
                {
                    // The condition's priority and interruptible flag are handed to the stack
                    // along with the topic.
                    m_TopicStack.StartTopic( nextTopicCondition.TopicId, nextTopic, nextTopicCondition.Priority, nextTopicCondition.IsInterruptable );
                }
            }

            // The stack advances after any new start, so a topic started now receives this frame's
            // time. The context's clock moves last.
            m_TopicStack.Update( deltaSeconds );
            Context.AdvanceTime( deltaSeconds );
        }

        private bool ProcessInput( IDeviceInput input, double deltaSeconds, double mouseDeltaSeconds )
        {
            // The callback runs only when the view allows the smartphone and A is triggered. True
            // is returned only in that case.
            if ( TalkView.CanOpenSmartPhone && input.IsKeyTriggered( HeavisideCreations.Input.DeviceKey.Data.A_BUTTON ) )
            {
                m_OpenSmartPhoneCallback();
                return true;
            }
            return false;
        }
    }
}
