// Plain stand-ins for the game's side of the talk: rows of its topic and condition tables, its
// talk commands, and a message log that keeps each message command it is given.
using System.Collections.Generic;

using Fensalix.Talk.Controller;
using Fensalix.Talk.Model;

namespace Stubs
{
    public class TalkCommand : ITalkCommand
    {
        public bool IsParallel { get; set; }
    }

    public sealed class MessageCommand : TalkCommand, IMessageCommand
    {
        public float WaitSeconds { get; set; }
        public int WindowType { get; set; }
        public string MessageId { get; set; }
        public string VoiceId { get; set; }
        public int PersonIndex { get; set; } = -1;
        public int AnimationIndex { get; set; } = -1;
    }

    public sealed class TopicMaster : ITopicMaster
    {
        public IReadOnlyList<ITalkCommand> CommandList { get; set; } = new ITalkCommand[0];
    }

    public sealed class TopicConditionElement : ITopicConditionElement
    {
        public ConditionType Type { get; set; }
        public IReadOnlyList<int> ArgList { get; set; } = new int[0];
    }

    public sealed class TopicConditionMaster : ITopicConditionMaster
    {
        public string TopicId { get; set; }
        public int SituationIndex { get; set; }
        public int OpponentIndex { get; set; }
        public bool IsInterruptable { get; set; }
        public int Priority { get; set; } = 1;
        public bool IsRepeat { get; set; }
        public int RecollectionId { get; set; }
        public IReadOnlyList<ITopicConditionElement> ElementList { get; set; } = new ITopicConditionElement[0];
    }

    public sealed class MessageLog : IControllableMessageLog
    {
        public List<IMessageCommand> Commands { get; } = new List<IMessageCommand>();

        public void AddCommand( IMessageCommand command ) => Commands.Add( command );
    }
}
