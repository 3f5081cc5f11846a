// Plain stand-in for the engine-side talk view: it keeps and prints each command it is given, and
// needs waiting until a message's WaitSeconds have passed in the host's per-frame Update.
using System;
using System.Collections.Generic;

using Fensalix.Character;
using Fensalix.Talk.Model;
using Fensalix.Talk.View;

using UniRx;

namespace Stubs
{
    public sealed class TalkViewStub : ITalkView
    {
        private readonly ReactiveProperty<bool> m_IsPausing = new ReactiveProperty<bool>( false );
        private float m_WaitSeconds;

        public List<ITalkCommand> PlayedCommands { get; } = new List<ITalkCommand>();

        public bool CanOpenSmartPhone { get; set; }

        public bool NeedsWait => m_WaitSeconds > 0.0f;

        public IReadOnlyReactiveProperty<bool> IsPausing => m_IsPausing;

        public void Pause() => m_IsPausing.Value = true;

        public void Resume() => m_IsPausing.Value = false;

        public void InitializeView( IControllableCharacterCollection characterCollection, IReadOnlyDictionary<string, IChoiceMaster> choiceMasterDictionary )
        {
        }

        public void SetSkipEnabled( bool isSkipEnabled )
        {
        }

        public void PlayCommand( ITalkCommand command, bool isImmediate )
        {
            PlayedCommands.Add( command );
            var message = command as IMessageCommand;
            Console.WriteLine( $"play {message?.MessageId ?? command.GetType().Name}{( command.IsParallel ? " (parallel)" : "" )}" );
            if ( message != null && !isImmediate )
            {
                m_WaitSeconds = Math.Max( m_WaitSeconds, message.WaitSeconds );
            }
        }

        /// <summary>
        /// The host calls this once a frame; no time passes while paused.
        /// </summary>
        public void Update( float deltaSeconds )
        {
            if ( !m_IsPausing.Value )
            {
                m_WaitSeconds -= deltaSeconds;
            }
        }
    }
}
