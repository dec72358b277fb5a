/*
 * A three-state enum; None is 0, so it is the default value.
 */
namespace Game.UI;

public enum SellButtonState
{
	None,
	Available,
	Full
}
