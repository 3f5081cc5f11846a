/*
 * Compares two condition elements by value. They are equal when their types match and their
 * argument lists have the same length and the same values in the same order.
 */
using System.Linq;

namespace Fensalix.Talk.Controller
{
    public static class ITopicConditionElementExtensions
    {
        public static bool IsEqual( this ITopicConditionElement element, ITopicConditionElement other )
        {
            if ( element.Type != other.Type || element.ArgList.Count != other.ArgList.Count ) return false;
            for ( int index = 0; index < element.ArgList.Count; ++index )
            {
                if ( element.ArgList[index] != other.ArgList[index] ) return false;
            }
            return true;
        }
    }
}
