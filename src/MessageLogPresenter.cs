/*
 * Presents the message log as a screen that can only be cancelled. Cancel events from the view's
 * input are forwarded to Cancelled. Entering shows key help that depends on whether the log can
 * scroll. Decided never emits and Exit completes immediately, so callers learn that the log closed
 * only through Cancelled. MessageLogPresenterFactory builds the presenter from components found on
 * a single view GameObject.
 */
using System;

using Fensalix.Talk.View;

using Cysharp.Threading.Tasks;

using HeavisideCreations.UI.KeyHelp;
using HeavisideCreations.UI.Menu;

using UniRx;

using UnityEngine;

namespace Fensalix.Talk.Controller
{
    internal sealed class MessageLogPresenter : IMessageLogPresenter
    {
        private readonly IMessageLogView m_View;
        private readonly IKeyHelpListView m_KeyHelpListView;
        /// <summary>
        /// Never emits, so no index is ever reported as chosen.
        /// </summary>
        public IObservable<int> Decided => Observable.Never<int>();

        public IObservable<Unit> Cancelled => m_Cancelled;

        /// <summary>
        /// Starts at -1, and nothing in this class changes it.
        /// </summary>
        public IReadOnlyReactiveProperty<int> FocusingIndex { get; } = new ReactiveProperty<int>( -1 );

        /// <summary>
        /// Input cancel events are re-emitted through this subject and exposed as Cancelled.
        /// </summary>
        private Subject<Unit> m_Cancelled = new Subject<Unit>();

        private CompositeDisposable m_Disposables = new CompositeDisposable();

        public MessageLogPresenter( IMessageLogView view,
                                    IMessageLogInput input,
                                    IKeyHelpListView keyHelpListView )
        {
            m_View = view;
            m_KeyHelpListView = keyHelpListView;

            // The subscription is held in m_Disposables, so it ends when the presenter is
            // disposed.
            input.Cancelled.Subscribe( m_Cancelled ).AddTo( m_Disposables );
        }

        public void Dispose()
        {
            m_Cancelled.Dispose();
            m_Disposables.Dispose();
        }

        public UniTask Enter( int initialFocusIndex, bool isInitialEnabled = true, System.Collections.Generic.IReadOnlyDictionary<string, object> args = null, System.Threading.CancellationToken cancellationToken = default( System.Threading.CancellationToken ) )
        {
            // Key help is chosen again on every entry, based on the view's IsScrollable at that
            // moment.
            ShowKeyHelp();
            return UniTask.CompletedTask;
        }

        public UniTask Exit( System.Threading.CancellationToken cancellationToken = default( System.Threading.CancellationToken ) )
        {
            return UniTask.CompletedTask;
        }

        public void Focus( int focusIndex )
        {
        }

        public void SetEnabled( bool isEnabled )
        {
        }

        private void ShowKeyHelp()
        {
            // A scrollable log shows a scroll hint for cursor up and down before the cancel hint.
            // Otherwise only the cancel hint is shown.
            if (m_View.IsScrollable)
            {
                m_KeyHelpListView.ShowKeyHelpListParams(
                    KeyHelpViewModelFactory.Create( "MID_HELP_SCROLL", HeavisideCreations.Input.DeviceKey.Data.CURSOR_UP, HeavisideCreations.Input.DeviceKey.Data.CURSOR_DOWN ),
                    KeyHelpViewModelFactory.Create( "MID_HELP_MENU_CANCEL", HeavisideCreations.Input.DeviceKey.Data.CANCEL ) );
            }
            else
            {
                m_KeyHelpListView.ShowKeyHelpListParams( KeyHelpViewModelFactory.Create( "MID_HELP_MENU_CANCEL", HeavisideCreations.Input.DeviceKey.Data.CANCEL ) );
            }
        }
    }

    public static class MessageLogPresenterFactory
    {
        public static IMessageLogPresenter Create( GameObject viewObject, IKeyHelpListView keyHelpListView )
        {
            // The view and the input are both looked up on the same GameObject. If the input
            // component is absent, GetComponent returns null and the constructor then fails when
            // it subscribes to Cancelled.
            var view = viewObject.GetComponent<IMessageLogView>();
            var input = viewObject.GetComponent<IMessageLogInput>();

            return new MessageLogPresenter( view, input, keyHelpListView );
        }
    }
}
