/*
 * Defines an empty public class with no fields or logic.
 */
namespace Norvivex.Creator.CustomControlPanels
{
    public class Model_ParameterSet
    {
        public Model_ParameterSet()
        {
        }
    }
}
