/*
 * Declares a single parameterless Exit method for platform code to implement.
 */
namespace QuraanWordsAna.DependencyServices
{
    public interface IExitAppInterface
    {
        void Exit();
    }
}
