/*
 * Declares a contract for producers returning one T per call.
 */
namespace ObjectFiller.FillerPlugins
{
    public interface IRandomizerPlugin<T>
    {
        T GetValue();
    }
}
