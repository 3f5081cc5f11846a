// Replacement for the HeavisideCreations framework's pause contract, written from its callers.
using System;

using UniRx;

namespace HeavisideCreations.Time
{
    /// <summary>
    /// The read-only side of a pause state, which others can follow.
    /// </summary>
    public interface IReadOnlyPausable
    {
        IReadOnlyReactiveProperty<bool> IsPausing { get; }
    }

    public interface IPausable : IReadOnlyPausable
    {
        void Pause();
        void Resume();
    }

    public static class PausableExtensions
    {
        /// <summary>
        /// Makes the pausable follow the pauser's pause state until the returned IDisposable is
        /// disposed or the pauser's state completes.
        /// </summary>
        public static IDisposable Subscribe( this IReadOnlyPausable pauser, IPausable pausable )
        {
            return pauser.IsPausing.Subscribe( isPausing =>
            {
                if ( isPausing )
                {
                    pausable.Pause();
                }
                else
                {
                    pausable.Resume();
                }
            } );
        }
    }
}
