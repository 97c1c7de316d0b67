/*
 * Declares an empty helper class in CybeRex.Utils with no members.
 */
namespace CybeRex.Utils
{
    class JSonUtil
    {
    }
}
