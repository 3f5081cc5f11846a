/*
 * Tests drive the talk controllers against TalkViewStub and MessageLog, which are registered
 * through ServiceLocator and read back by the assertions. Time advances in one-second frames,
 * updating the view before the controller, so a message's WaitSeconds maps directly onto a whole
 * number of frames. The topic tests check which topics play under which conditions, in what order,
 * and how often: priority, interruption, repetition, random groups and flag lists. Other tests
 * check pausing and the phone key input. The rest ask the scene contexts and the condition rows
 * directly how they answer each condition type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Fensalix.Talk.Controller;
using Fensalix.Talk.Model;
using Fensalix.Talk.View;

using HeavisideCreations;
using HeavisideCreations.Input;

using Stubs;

using UniRx;

using UnityEngine;

using Xunit;

public class TalkTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets a fresh view with no played
    /// commands, and the constructor re-registers it, replacing the previous test's view in the
    /// static locator.
    /// </summary>
    private readonly TalkViewStub m_View = new TalkViewStub();
    /// <summary>
    /// Receives every message command the controllers hand to the log. Tests compare its order with
    /// the played order to show each message is logged as it plays.
    /// </summary>
    private readonly MessageLog m_Log = new MessageLog();

    public TalkTests()
    {
        ServiceLocator.Register<ITalkView>( m_View );
    }

    /// <summary>
    /// The params array becomes the element's ArgList as it is, so Element(type) leaves ArgList
    /// empty.
    /// </summary>
    private static TopicConditionElement Element( ConditionType type, params int[] args ) => new TopicConditionElement { Type = type, ArgList = args };

    /// <summary>
    /// Rows built here keep the stub defaults: priority 1, not repeating, not interruptable,
    /// SituationIndex and RecollectionId 0. A row with no elements has no requirement that could
    /// fail.
    /// </summary>
    private static TopicConditionMaster Condition( string topicId, params TopicConditionElement[] elements ) => new TopicConditionMaster { TopicId = topicId, ElementList = elements };

    /// <summary>
    /// Each topic plays one message, named by its id, that the view waits on for two seconds.
    /// </summary>
    private TalkControllerArgs Args( IControllableTopicConditionContext context, params TopicConditionMaster[] conditions ) => new TalkControllerArgs
    {
        TopicMasterDictionary = conditions.ToDictionary( condition => condition.TopicId, condition =>
            (ITopicMaster)new TopicMaster { CommandList = new[] { new MessageCommand { MessageId = condition.TopicId, WaitSeconds = 2.0f } } } ),
        TopicConditions = conditions,
        Context = context,
        MessageLog = m_Log,
    };

    /// <summary>
    /// Every controller built here uses the comes-from-title context, so rows needing any other
    /// scene condition never play.
    /// </summary>
    private ITalkController Controller( params TopicConditionMaster[] conditions ) =>
        TalkControllerFactory.CreateController( Args( TalkControllerFactory.CreateComesFromTitleConversationContext(), conditions ) );

    /// <summary>
    /// Runs frames of one second and returns the messages played so far.
    /// </summary>
    private string Step( ITalkController controller, int frames )
    {
        // The view counts down before the controller looks at NeedsWait. A two-second message
        // played in frame 1 gives a wait of 2, which is 1 after frame 2 and 0 after frame 3, so it
        // holds the topic through frames 2 and 3.
        for ( int frame = 0; frame < frames; ++frame )
        {
            m_View.Update( 1.0f );
            controller.Update( 1.0f );
        }
        // Lists every message played since the test began, not just during this call, so later
        // asserts include earlier topics.
        return string.Join( " ", m_View.PlayedCommands.OfType<IMessageCommand>().Select( command => command.MessageId ) );
    }

    /// <summary>
    /// Asks the context about a single element, without a condition row or a controller.
    /// </summary>
    private static bool Accepts( IControllableTopicConditionContext context, ConditionType type, params int[] args ) => context.IsAccepted( Element( type, args ) );

    /// <summary>
    /// Topic 3 needs RecollectionOpening, which the comes-from-title context never grants. After
    /// three frames topic 1's flag reads 1 under key 1 while topic 2 has not yet played; it plays
    /// within the next ten frames.
    /// </summary>
    [Fact]
    public void ControllerPlaysTheAcceptedTopicThenTheOneWaitingForIt()
    {
        var controller = Controller(
            Condition( "2", Element( ConditionType.TopicFinished, 1 ) ),
            Condition( "1", Element( ConditionType.ComesFromTitle ) ),
            Condition( "3", Element( ConditionType.RecollectionOpening ) ) );

        Assert.Equal( "1", Step( controller, 3 ) );
        Assert.Equal( 1, controller.TopicFlags[1] );
        Assert.Equal( "1 2", Step( controller, 10 ) );
        Assert.Equal( new[] { "1", "2" }, m_Log.Commands.Select( command => command.MessageId ) );
    }

    [Fact]
    public void ConversationFinishesAfterAnUpdateWithNoTopic()
    {
        // A row with no elements is accepted at once. Finishing is expected only on the update
        // after the last topic ends, the one that finds no topic to play, not on the frame where
        // topic 1 completes.
        var controller = TalkControllerFactory.CreateConversationController( Args( TalkControllerFactory.CreateComesFromTitleConversationContext(), Condition( "1" ) ) );

        for ( int frame = 0; frame < 3; ++frame )
        {
            m_View.Update( 1.0f );
            controller.Update( 1.0f );
            Assert.False( controller.IsFinished );
        }
        Assert.Null( controller.TalkController.CurrentTopic );
        controller.Update( 1.0f );
        Assert.True( controller.IsFinished );
    }

    [Fact]
    public void SingleTopicPlaysParallelCommandsTogetherAndWaitsForTheView()
    {
        var topic = new TopicMaster { CommandList = new ITalkCommand[]
        {
            new TalkCommand { IsParallel = true },
            new MessageCommand { MessageId = "a", WaitSeconds = 2.0f },
            new MessageCommand { MessageId = "b" },
        } };
        // Frame 1 plays the parallel TalkCommand and "a" in the same update, so two commands are
        // recorded. "a" waits two seconds, so "b" comes on frame 3. "b" has WaitSeconds 0, leaving
        // nothing to wait for, so the controller finishes in that same frame. Only the two message
        // commands reach the log.
        var controller = TalkControllerFactory.CreateSingleTopicController( topic, null, null, false, null, m_Log );

        Assert.Equal( "a", Step( controller, 1 ) );
        Assert.Equal( 2, m_View.PlayedCommands.Count );
        Assert.Equal( "a", Step( controller, 1 ) );
        Assert.False( controller.IsFinished );
        Assert.Equal( "a b", Step( controller, 1 ) );
        Assert.True( controller.IsFinished );
        Assert.Equal( new[] { "a", "b" }, m_Log.Commands.Select( command => command.MessageId ) );
    }

    /// <summary>
    /// Pairs each scene context with a condition type it is expected to accept.
    /// </summary>
    public static IEnumerable<object[]> SceneContexts => new[]
    {
        new object[] { TalkControllerFactory.CreatePresentConversationContext( 3, 1, false, false, 0 ), ConditionType.RecollectionFailed },
        new object[] { TalkControllerFactory.CreateComesFromTitleConversationContext(), ConditionType.ComesFromTitle },
        new object[] { TalkControllerFactory.CreateRecollectionOpeningConversationContext( 3 ), ConditionType.RecollectionOpening },
        new object[] { TalkControllerFactory.CreateAfterBoardGameConversationContext( 0, 1, 2, false, true ), ConditionType.OpponentWon },
        new object[] { TalkControllerFactory.CreateAfterCoffeeConversationContext( 0, 1, 2, true ), ConditionType.AfterCoffeeWon },
        new object[] { TalkControllerFactory.CreateAfterCoffeeResultConversationContext( 0, 1, 2, true ), ConditionType.AfterCoffeeResult },
    };

    [Theory]
    [MemberData( nameof( SceneContexts ) )]
    public void EachSceneContextPlaysItsOwnTopic( IControllableTopicConditionContext context, ConditionType type )
    {
        // Topic 2 needs BoardGameStarted, which none of these contexts grants, so after ten frames
        // only topic 1 may have played.
        var controller = TalkControllerFactory.CreateController( Args( context, Condition( "1", Element( type ) ), Condition( "2", Element( ConditionType.BoardGameStarted ) ) ) );

        Assert.Equal( "1", Step( controller, 10 ) );
    }

    [Fact]
    public void PausingStopsTheControllerAndTheViewUntilResumed()
    {
        var controller = Controller( Condition( "1" ), Condition( "2", Element( ConditionType.TopicFinished, 1 ) ) );
        // Frame 1 starts topic 1, whose message waits two seconds.
        Step( controller, 1 );

        // The view follows the controller's pause, so its wait stops counting down as well as the
        // controller's updates.
        controller.Pause();
        Assert.True( m_View.IsPausing.Value );
        Assert.Equal( "1", Step( controller, 5 ) );

        // Two frames use up topic 1's remaining wait, and by the third frame topic 2, which waits
        // for topic 1, has played.
        controller.Resume();
        Assert.False( m_View.IsPausing.Value );
        Assert.Equal( "1 2", Step( controller, 3 ) );
    }

    [Fact]
    public void PhoneKeyCallsTheCallbackOnlyWhenTheViewAllowsIt()
    {
        var calls = 0;
        var args = Args( TalkControllerFactory.CreateComesFromTitleConversationContext() );
        // Counts each call so the test can show the callback ran once and was not run again.
        args.OpenSmartPhoneCallback = () => ++calls;
        var input = new DeviceInputStub();
        input.TriggeredKeys.Add( DeviceKey.Data.A_BUTTON );

        // No rows are given, so the controller's handling of the A button is the only thing under
        // test.
        using ( TalkControllerFactory.CreateController( args ) )
        {
            m_View.CanOpenSmartPhone = true;
            // When the view allows the phone, ProcessInput reports the key handled and the
            // callback runs. When it does not, the input is left unhandled and the count stays at
            // 1.
            Assert.True( InputtableFactory.ProcessInput( InputUpdateTiming.Update, input, 1.0, 1.0 ) );
            Assert.Equal( 1, calls );

            m_View.CanOpenSmartPhone = false;
            Assert.False( InputtableFactory.ProcessInput( InputUpdateTiming.Update, input, 1.0, 1.0 ) );
            Assert.Equal( 1, calls );
        }
    }

    [Fact]
    public void MessageLogScreenShowsHelpForScrollingAndPassesCancelOn()
    {
        var viewObject = new GameObject();
        var view = viewObject.AddComponent<MessageLogViewStub>();
        var input = viewObject.AddComponent<MessageLogInputStub>();
        var keyHelp = new KeyHelpListViewStub();
        // Create receives only the object and the key help view, so the view and input it uses can
        // only be the components added to viewObject.
        var presenter = MessageLogPresenterFactory.Create( viewObject, keyHelp );
        var cancels = 0;
        presenter.Cancelled.Subscribe( _ => ++cancels );

        view.IsScrollable = true;
        // Enter is not awaited; the key help is checked straight after, so it has to be shown
        // synchronously. Entering again after IsScrollable changes rebuilds the help list.
        presenter.Enter( 0 );
        Assert.Equal( new[] { "MID_HELP_SCROLL", "MID_HELP_MENU_CANCEL" }, keyHelp.Shown.Select( help => help.MessageId ) );
        Assert.Equal( new[] { DeviceKey.Data.CURSOR_UP, DeviceKey.Data.CURSOR_DOWN }, keyHelp.Shown[0].Keys );

        view.IsScrollable = false;
        presenter.Enter( 0 );
        Assert.Equal( new[] { "MID_HELP_MENU_CANCEL" }, keyHelp.Shown.Select( help => help.MessageId ) );
        Assert.Equal( new[] { DeviceKey.Data.CANCEL }, keyHelp.Shown[0].Keys );

        // A cancel from the input component is passed on as exactly one Cancelled event.
        input.Cancel();
        Assert.Equal( 1, cancels );
    }

    [Fact]
    public void PublicConditionCalls()
    {
        var context = TalkControllerFactory.CreateRecollectionOpeningConversationContext( 5 );
        var noFlags = new Dictionary<int, int>();
        var master = Condition( "1", Element( ConditionType.RecollectionOpening ), Element( ConditionType.FlagOn, 7 ) );
        // Every element of a row must hold. RecollectionOpening holds here, but FlagOn 7 needs
        // flag 7 above 0 in the fourth dictionary, so the row fails until flag 7 is set to 1.
        Assert.False( master.IsAccepted( context, 0.0f, noFlags, noFlags ) );
        Assert.True( master.IsAccepted( context, 0.0f, noFlags, new Dictionary<int, int> { [7] = 1 } ) );

        var group = new TopicConditionMaster { TopicId = "1", IsRepeat = true, ElementList = new[] { Element( ConditionType.FlagOn, 1 ), Element( ConditionType.FlagOn, 2 ) } };
        var reordered = new TopicConditionMaster { TopicId = "2", IsRepeat = true, ElementList = group.ElementList.Reverse().ToArray() };
        // Two repeating rows with equal priority and the same elements, in either order, form one
        // random group. A different priority, a row that does not repeat, or a different element
        // set falls outside it.
        Assert.True( group.IsSameRandomGroup( reordered ) );
        Assert.False( group.IsSameRandomGroup( new TopicConditionMaster { TopicId = "3", IsRepeat = true, Priority = 2, ElementList = group.ElementList } ) );
        Assert.False( group.IsSameRandomGroup( new TopicConditionMaster { TopicId = "4", ElementList = group.ElementList } ) );
        Assert.False( group.IsSameRandomGroup( new TopicConditionMaster { TopicId = "5", IsRepeat = true, ElementList = new[] { Element( ConditionType.FlagOn, 1 ), Element( ConditionType.FlagOn, 3 ) } } ) );

        // Element equality needs the same type and the same arguments, in the same order and the
        // same count.
        Assert.True( Element( ConditionType.FlagOnListOr, 1, 2 ).IsEqual( Element( ConditionType.FlagOnListOr, 1, 2 ) ) );
        Assert.False( Element( ConditionType.FlagOnListOr, 1, 2 ).IsEqual( Element( ConditionType.FlagOnListOr, 2, 1 ) ) );
        Assert.False( Element( ConditionType.FlagOnListOr, 1, 2 ).IsEqual( Element( ConditionType.FlagOnListOr, 1 ) ) );
        Assert.False( Element( ConditionType.FlagOnListOr, 1 ).IsEqual( Element( ConditionType.FlagOnListAnd, 1 ) ) );
    }

    [Theory]
    [InlineData( true, 2, "3", "1 3 2" )]
    [InlineData( false, 2, "1", "1 3 2" )]
    [InlineData( true, 1, "1", null )]
    public void OnlyAHigherPriorityStartsAndItReplacesOnlyAnInterruptableTopic( bool isInterruptable, int priority, string current, string played )
    {
        // Topic 1 has no requirement and plays first. Topics 2 and 3 both wait for topic 1, and
        // only topic 3's priority varies.
        var controller = Controller(
            new TopicConditionMaster { TopicId = "1", IsInterruptable = isInterruptable },
            Condition( "2", Element( ConditionType.TopicFinished, 1 ) ),
            new TopicConditionMaster { TopicId = "3", Priority = priority, ElementList = new[] { Element( ConditionType.TopicFinished, 1 ) } } );

        Step( controller, 2 );
        // After two frames, an interruptable topic 1 has been replaced by topic 3 at priority 2. A
        // topic that is not interruptable stays current, yet the higher-priority topic 3 still
        // plays before topic 2. At equal priority topic 1 stays current, and the play order is not
        // checked.
        Assert.Equal( current, ( (IMessageCommand)controller.CurrentTopic.CommandList[0] ).MessageId );
        if ( played != null )
        {
            Assert.Equal( played, Step( controller, 20 ) );
        }
    }

    [Theory]
    [InlineData( 0, false, "1" )]
    [InlineData( 0, true, "1 1 1" )]
    [InlineData( 1, false, "" )]
    public void SituationAndRepetitionDecideHowOftenATopicPlays( int situationIndex, bool isRepeat, string played )
    {
        var controller = Controller( new TopicConditionMaster { TopicId = "1", SituationIndex = situationIndex, IsRepeat = isRepeat } );

        // One play spans three frames: the play frame and two frames of waiting. So in nine frames
        // a repeating topic plays three times and a non-repeating one plays once. With
        // SituationIndex 1, the comes-from-title context lets it play none.
        Assert.Equal( played, Step( controller, 9 ) );
    }

    [Fact]
    public void RandomGroupPlaysEachMemberBeforeAnyRepeats()
    {
        var controller = Controller( new TopicConditionMaster { TopicId = "1", IsRepeat = true }, new TopicConditionMaster { TopicId = "2", IsRepeat = true } );

        // Both rows form one random group and twelve frames hold four plays. Each member plays
        // once before either repeats; the order inside each pair comes from the random stub, so
        // the pairs are compared sorted.
        var played = Step( controller, 12 ).Split( ' ' );
        Assert.Equal( 4, played.Length );
        Assert.Equal( new[] { "1", "2" }, played.Take( 2 ).OrderBy( id => id ) );
        Assert.Equal( new[] { "1", "2" }, played.Skip( 2 ).OrderBy( id => id ) );
    }

    [Theory]
    [InlineData( ConditionType.TopicFinishedListOr, new[] { 2 }, true )]
    [InlineData( ConditionType.TopicFinishedListAnd, new[] { 2 }, false )]
    [InlineData( ConditionType.TopicFinishedListAnd, new[] { 1, 2 }, true )]
    [InlineData( ConditionType.FlagOnListOr, new[] { 2 }, true )]
    [InlineData( ConditionType.FlagOnListOr, new int[0], false )]
    [InlineData( ConditionType.FlagOnListAnd, new[] { 2 }, false )]
    [InlineData( ConditionType.FlagOnListAnd, new[] { 1, 2 }, true )]
    public void FlagListsNeedEitherOrAllFlags( ConditionType type, int[] flagsOn, bool isPlayed )
    {
        // The element names flags 1 and 2. Each listed flag gets the value 1, and flags left out
        // count as off.
        var args = Args( TalkControllerFactory.CreateComesFromTitleConversationContext(), Condition( "9", Element( type, 1, 2 ) ) );
        var flags = flagsOn.ToDictionary( id => id, id => 1 );
        // TopicFinished lists read the topic flags, while FlagOn lists read the general flags.
        if ( type == ConditionType.TopicFinishedListOr || type == ConditionType.TopicFinishedListAnd )
        {
            args.TopicFlags = flags;
        }
        else
        {
            args.GeneralFlags = flags;
        }

        // One frame is enough, since an accepted topic plays on the first update. An Or list plays
        // with any one flag on, but not with none; an And list needs both.
        Assert.Equal( isPlayed ? "9" : "", Step( TalkControllerFactory.CreateController( args ), 1 ) );
    }

    [Theory]
    [InlineData( 0, true )]
    [InlineData( 5, true )]
    [InlineData( 6, false )]
    public void RecollectionIdAboveZeroMustMatchTheContext( int recollectionId, bool isAccepted )
    {
        // A RecollectionId of 0 matches any recollection. Any other value must equal the context's
        // 5.
        Assert.Equal( isAccepted, TalkControllerFactory.CreateRecollectionOpeningConversationContext( 5 ).IsAccepted( recollectionId ) );
    }

    [Fact]
    public void BoardGameContextMatchesCountAndResult()
    {
        // As the assertions read, the fourth argument marks the opponent lost and the fifth the
        // opponent won; both false means a draw. AfterBoardGameConversation matches only the count
        // 2.
        var won = TalkControllerFactory.CreateAfterBoardGameConversationContext( 0, 1, 2, true, false );
        var draw = TalkControllerFactory.CreateAfterBoardGameConversationContext( 0, 1, 2, false, false );

        Assert.True( Accepts( won, ConditionType.AfterBoardGameConversation, 2 ) );
        Assert.False( Accepts( won, ConditionType.AfterBoardGameConversation, 3 ) );
        Assert.True( Accepts( won, ConditionType.OpponentLost ) );
        Assert.False( Accepts( won, ConditionType.OpponentWon ) );
        Assert.False( Accepts( won, ConditionType.Drawn ) );
        Assert.True( Accepts( draw, ConditionType.Drawn ) );
        Assert.False( Accepts( draw, ConditionType.OpponentLost ) );
        Assert.False( Accepts( won, ConditionType.ComesFromTitle ) );
    }

    [Fact]
    public void CoffeeContextsMatchCountAndResult()
    {
        var won = TalkControllerFactory.CreateAfterCoffeeConversationContext( 0, 1, 2, true );
        var lost = TalkControllerFactory.CreateAfterCoffeeConversationContext( 0, 1, 2, false );
        // The result contexts also answer AfterCoffeeConversation with the count, but they grant
        // only the Result variants of won and lost. The plain contexts grant only the non-Result
        // ones.
        var wonResult = TalkControllerFactory.CreateAfterCoffeeResultConversationContext( 0, 1, 2, true );
        var lostResult = TalkControllerFactory.CreateAfterCoffeeResultConversationContext( 0, 1, 2, false );

        Assert.True( Accepts( won, ConditionType.AfterCoffeeConversation, 2 ) );
        Assert.False( Accepts( won, ConditionType.AfterCoffeeConversation, 3 ) );
        Assert.True( Accepts( won, ConditionType.AfterCoffeeWon ) );
        Assert.False( Accepts( won, ConditionType.AfterCoffeeLost ) );
        Assert.True( Accepts( lost, ConditionType.AfterCoffeeLost ) );
        Assert.False( Accepts( won, ConditionType.AfterCoffeeResult ) );

        Assert.True( Accepts( wonResult, ConditionType.AfterCoffeeConversation, 2 ) );
        Assert.True( Accepts( wonResult, ConditionType.AfterCoffeeWonResult ) );
        Assert.False( Accepts( wonResult, ConditionType.AfterCoffeeLostResult ) );
        Assert.True( Accepts( lostResult, ConditionType.AfterCoffeeLostResult ) );
        Assert.False( Accepts( lostResult, ConditionType.AfterCoffeeWon ) );
    }

    [Fact]
    public void PresentContextAnswersFromThePreviousRecollection()
    {
        // The recollection id 3 and person 1 match only when it was cleared. RecollectionFailed
        // holds only when it was not cleared, and ClearRepeated needs both cleared and repeated.
        // The percentage is granted up to the context's 60 and refused at 61.
        var cleared = TalkControllerFactory.CreatePresentConversationContext( 3, 1, true, false, 60 );
        var repeated = TalkControllerFactory.CreatePresentConversationContext( 3, 1, true, true, 60 );
        var failed = TalkControllerFactory.CreatePresentConversationContext( 3, 1, false, true, 60 );

        Assert.True( Accepts( cleared, ConditionType.AfterRecollectionIdCleared, 3 ) );
        Assert.False( Accepts( cleared, ConditionType.AfterRecollectionIdCleared, 4 ) );
        Assert.False( Accepts( failed, ConditionType.AfterRecollectionIdCleared, 3 ) );
        Assert.True( Accepts( cleared, ConditionType.AfterRecollectionPersonCleared, 1 ) );
        Assert.False( Accepts( cleared, ConditionType.AfterRecollectionPersonCleared, 2 ) );
        Assert.False( Accepts( failed, ConditionType.AfterRecollectionPersonCleared, 1 ) );
        Assert.True( Accepts( failed, ConditionType.RecollectionFailed ) );
        Assert.False( Accepts( cleared, ConditionType.RecollectionFailed ) );
        Assert.True( Accepts( repeated, ConditionType.RecollectionClearRepeated ) );
        Assert.False( Accepts( cleared, ConditionType.RecollectionClearRepeated ) );
        Assert.False( Accepts( failed, ConditionType.RecollectionClearRepeated ) );
        Assert.True( Accepts( cleared, ConditionType.RecollectionUnlockedPercentage, 60 ) );
        Assert.False( Accepts( cleared, ConditionType.RecollectionUnlockedPercentage, 61 ) );
    }

    private sealed class SilenceContext : TopicConditionContextBase
    {
        public SilenceContext() : base( 0 )
        {
        }

        public override void RefreshTrigger()
        {
        }

        /// <summary>
        /// Accepts every AfterLatestTopic element whatever its argument, and only that type, so no
        /// other scene condition can hold here. Rows with no elements still pass.
        /// </summary>
        protected override bool IsAcceptedImpl( ITopicConditionElement element ) => element.Type == ConditionType.AfterLatestTopic;
    }

    [Fact]
    public void AfterLatestTopicWaitsForSecondsOfSilence()
    {
        var controller = TalkControllerFactory.CreateController( Args( new SilenceContext(), Condition( "1" ), Condition( "2", Element( ConditionType.AfterLatestTopic, 3 ) ) ) );

        // The context grants AfterLatestTopic regardless of its three-second argument, so the wait
        // comes from the controller. With topic 1 finished by the third frame, six frames show
        // only it, and topic 2 first plays on the seventh.
        Assert.Equal( "1", Step( controller, 6 ) );
        Assert.Equal( "1 2", Step( controller, 1 ) );
    }
}
