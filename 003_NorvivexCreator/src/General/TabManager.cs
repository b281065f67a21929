/*
 * Declares an internal class whose only member is an empty constructor.
 */
namespace Norvivex.Creator.General
{
    class TabManager
    {
        public TabManager()
        {
        }
    }
}
