/*
 * A two-state enum; Empty is 0, so it is the default value.
 */
namespace Game.UI;

public enum BuyButtonState
{
	Empty,
	Available
}
