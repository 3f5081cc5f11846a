// Replacement for the HeavisideCreations framework's state contract, written from its callers.
using System;

using HeavisideCreations.Time;

using UniRx;

namespace HeavisideCreations.StateMachine
{
    public interface IState : IPausable, IDisposable
    {
        bool IsFinished { get; }
        void Update( float deltaSeconds );
    }

    /// <summary>
    /// State whose Update does nothing while it is paused.
    /// </summary>
    public abstract class PausableStateBase : IState
    {
        private readonly ReactiveProperty<bool> m_IsPausing = new ReactiveProperty<bool>( false );

        protected CompositeDisposable Disposables { get; } = new CompositeDisposable();

        public bool IsFinished { get; protected set; }

        public IReadOnlyReactiveProperty<bool> IsPausing => m_IsPausing;

        public void Pause() => m_IsPausing.Value = true;

        public void Resume() => m_IsPausing.Value = false;

        public void Update( float deltaSeconds )
        {
            if ( !m_IsPausing.Value )
            {
                UpdateImpl( deltaSeconds );
            }
        }

        protected abstract void UpdateImpl( float deltaSeconds );

        /// <summary>
        /// Disposing also completes the pause state, so nothing follows it any more.
        /// </summary>
        public virtual void Dispose()
        {
            Disposables.Dispose();
            m_IsPausing.Dispose();
        }
    }
}
