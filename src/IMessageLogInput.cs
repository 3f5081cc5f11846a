using System;

using UniRx;

namespace Fensalix.Talk.View {
    /// <summary>
    /// Input component of the message log screen.
    /// </summary>
    public interface IMessageLogInput {
        IObservable<Unit> Cancelled { get; }
    }
}
