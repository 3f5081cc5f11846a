// Does the engine's part: registers the talk view, builds a few topics and their conditions, and
// updates a conversation controller once a frame until it finishes.
using System;
using System.Collections.Generic;
using System.Linq;

using Fensalix.Talk.Controller;
using Fensalix.Talk.Model;
using Fensalix.Talk.View;

using HeavisideCreations;

using Stubs;

var view = new TalkViewStub();
ServiceLocator.Register<ITalkView>( view );

var topics = new Dictionary<string, ITopicMaster>
{
    ["1"] = new TopicMaster { CommandList = new ITalkCommand[]
    {
        new MessageCommand { MessageId = "MID_WELCOME_BACK", WaitSeconds = 0.5f, IsParallel = true },
        new MessageCommand { MessageId = "MID_HOW_ARE_YOU", WaitSeconds = 1.0f },
    } },
    ["2"] = new TopicMaster { CommandList = new ITalkCommand[]
    {
        new MessageCommand { MessageId = "MID_SHALL_WE_PLAY", WaitSeconds = 1.0f },
    } },
};
var conditions = new[]
{
    // Waits for topic 1, which itself needs the scene to come from the title.
    new TopicConditionMaster { TopicId = "2", ElementList = new[] { new TopicConditionElement { Type = ConditionType.TopicFinished, ArgList = new[] { 1 } } } },
    new TopicConditionMaster { TopicId = "1", ElementList = new[] { new TopicConditionElement { Type = ConditionType.ComesFromTitle } } },
};

var messageLog = new MessageLog();
var controller = TalkControllerFactory.CreateConversationController( new TalkControllerArgs
{
    TopicMasterDictionary = topics,
    TopicConditions = conditions,
    Context = TalkControllerFactory.CreateComesFromTitleConversationContext(),
    MessageLog = messageLog,
} );

const float FrameSeconds = 1.0f / 60.0f;
while ( !controller.IsFinished )
{
    view.Update( FrameSeconds );
    controller.Update( FrameSeconds );
}

Console.WriteLine( $"messages logged: {messageLog.Commands.Count}" );
Console.WriteLine( "topic flags: " + string.Join( ", ", controller.TalkController.TopicFlags.Select( flag => $"{flag.Key}={flag.Value}" ) ) );
