/*
 * The victory screen, told apart from the others only by its type.
 */
namespace Constraction
{
    public class ScreenVictory : GUIScreen
    {
    }
}
