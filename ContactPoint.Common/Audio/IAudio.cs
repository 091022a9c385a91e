/*
 * The audio service the core exposes; it declares no members.
 */
namespace ContactPoint.Common.Audio
{
    public interface IAudio
    {
    }
}
