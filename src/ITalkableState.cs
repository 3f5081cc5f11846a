/*
 * Such a state supplies its situation index and the controllable context used to test topic
 * conditions.
 */
using HeavisideCreations.StateMachine;

namespace Fensalix.Talk.Controller {
    /// <summary>
    /// 会話を実行する必要のある状態を定義する
    /// </summary>
    public interface ITalkableState : IState {
        int SituationIndex { get; }
        IControllableTopicConditionContext TopicConditionContext { get; }
    }
}
