/*
 * Empty class holding no state, with only a default constructor.
 */
namespace Welralio.classes
{
    public class BlocoG
    {
        public BlocoG()
        {
        }
    }
}
