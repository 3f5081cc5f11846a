/*
 * A state-machine state that exposes the talk controller running its conversation.
 */
using HeavisideCreations.StateMachine;

namespace Fensalix.Talk.Controller {
    public interface IConversationController : IState {
        ITalkController TalkController { get; }
    }
}
