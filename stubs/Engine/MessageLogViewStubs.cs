// Plain stand-ins for the engine-side message log screen: its view and input components, and the
// key help list view, which keeps what it was asked to show.
using System;
using System.Collections.Generic;

using Fensalix.Talk.View;

using HeavisideCreations.UI.KeyHelp;

using UniRx;

namespace Stubs
{
    public sealed class MessageLogViewStub : IMessageLogView
    {
        public bool IsScrollable { get; set; }
    }

    public sealed class MessageLogInputStub : IMessageLogInput
    {
        private readonly Subject<Unit> m_Cancelled = new Subject<Unit>();

        public IObservable<Unit> Cancelled => m_Cancelled;

        public void Cancel() => m_Cancelled.OnNext( Unit.Default );
    }

    public sealed class KeyHelpListViewStub : IKeyHelpListView
    {
        public IReadOnlyList<KeyHelpViewModel> Shown { get; private set; } = new KeyHelpViewModel[0];

        public void ShowKeyHelpListParams( params KeyHelpViewModel[] keyHelps ) => Shown = keyHelps;
    }
}
