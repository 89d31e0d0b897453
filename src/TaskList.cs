/*
 * Declares an empty generic class holding only a parameterless constructor.
 */
namespace DorleDex
{
    public class TaskList<T>
    {

        public TaskList()
        {
        }
    }
}
