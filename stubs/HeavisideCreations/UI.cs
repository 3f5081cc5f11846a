// Replacement for the HeavisideCreations framework's key help and menu contracts, written from their callers.
using System;
using System.Collections.Generic;
using System.Threading;

using Cysharp.Threading.Tasks;

using HeavisideCreations.Input;

using UniRx;

namespace HeavisideCreations.UI.KeyHelp
{
    /// <summary>
    /// One key help entry: the message shown beside the keys.
    /// </summary>
    public sealed class KeyHelpViewModel
    {
        public string MessageId { get; }
        public IReadOnlyList<DeviceKey.Data> Keys { get; }

        public KeyHelpViewModel( string messageId, IReadOnlyList<DeviceKey.Data> keys )
        {
            MessageId = messageId;
            Keys = keys;
        }
    }

    public static class KeyHelpViewModelFactory
    {
        public static KeyHelpViewModel Create( string messageId, params DeviceKey.Data[] keys )
        {
            return new KeyHelpViewModel( messageId, keys );
        }
    }

    public interface IKeyHelpListView
    {
        void ShowKeyHelpListParams( params KeyHelpViewModel[] keyHelps );
    }
}

namespace HeavisideCreations.UI.Menu
{
    public interface IMenuPresenter : IDisposable
    {
        IObservable<int> Decided { get; }
        IObservable<Unit> Cancelled { get; }
        IReadOnlyReactiveProperty<int> FocusingIndex { get; }

        UniTask Enter( int initialFocusIndex, bool isInitialEnabled = true, IReadOnlyDictionary<string, object> args = null, CancellationToken cancellationToken = default( CancellationToken ) );
        UniTask Exit( CancellationToken cancellationToken = default( CancellationToken ) );
        void Focus( int focusIndex );
        void SetEnabled( bool isEnabled );
    }
}
