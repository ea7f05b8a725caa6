/*
 * Declares an empty interface accepted by Filler.SetInterfaceMocker.
 */
namespace ObjectFiller
{
    public interface IInterfaceMocker
    {
    }
}
