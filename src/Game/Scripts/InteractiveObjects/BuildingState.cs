/*
 * A two-valued enum; Close is 0, so it is the default value.
 */
namespace Game.Scripts.InteractiveObjects
{
    public enum BuildingState
    {
        Close,
        Open
    }
}
