/*
 * Holds an empty Program class whose constructor does nothing.
 */
namespace ConsoleApplication1
{
    class Program
    {

        public Program()
        {
        }

    }

}
