/*
 * Context for the opening conversation of one recollection. It accepts RecollectionOpening plus
 * whatever the base accepts. Recollection checks pass for its own id or for ids of zero or below.
 */
using System;

using UniRx;

namespace Fensalix.Talk.Controller
{
    internal class RecollectionOpeningConversationContext : ConversationContextBase
    {
        public RecollectionOpeningConversationContext( int recollectionId ) : base( recollectionId )
        {
        }

        protected override bool IsAcceptedImpl( ITopicConditionElement element )
        {
            if ( base.IsAcceptedImpl( element ) ) return true;

            if ( element.Type == ConditionType.RecollectionOpening ) return true;

            return false;
        }
    }
}
