/*
 * A state-machine state that exposes the topic now playing and two read-only integer-to-integer
 * flag maps, GeneralFlags and TopicFlags.
 */
using Fensalix.Talk.Model;
using HeavisideCreations.StateMachine;
using System.Collections.Generic;

namespace Fensalix.Talk.Controller {
    public interface ITalkController : IState {
        ITopicMaster CurrentTopic { get; }
        IReadOnlyDictionary<int, int> GeneralFlags { get; }
        IReadOnlyDictionary<int, int> TopicFlags { get; }
    }
}
