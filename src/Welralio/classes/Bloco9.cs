/*
 * Empty class with only a parameterless constructor and no state.
 */
namespace Welralio.classes
{
    public class Bloco9
    {
        public Bloco9()
        {
        }
    }
}
