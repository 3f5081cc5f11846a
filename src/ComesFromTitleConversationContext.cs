/*
 * Context for conversations entered from the title screen. It accepts ComesFromTitle plus whatever
 * the base accepts, and because it is built with recollection id 0, it passes only recollection
 * checks for ids of zero or below.
 */
using System;

using UniRx;

namespace Fensalix.Talk.Controller
{
    internal class ComesFromTitleConversationContext : ConversationContextBase
    {
        public ComesFromTitleConversationContext() : base( 0 )
        {
        }

        protected override bool IsAcceptedImpl( ITopicConditionElement element )
        {
            if ( base.IsAcceptedImpl( element ) ) return true;

            if ( element.Type == ConditionType.ComesFromTitle ) return true;

            return false;
        }
    }
}
